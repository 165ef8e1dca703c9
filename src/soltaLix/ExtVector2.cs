/*
 * SwapXY turns (x, y) into (y, -x), a clockwise quarter turn: (1, 0) gives (0, -1).
 */
namespace soltaLix
{
    using UnityEngine;

	public static class ExtVector2
    {
        public static Vector2 SwapXY(this Vector2 target)
        {
            Vector2 final = Vector2.zero;
            final.x = target.y;
            final.y = -target.x;
            return final;
        }
    }
}
