/*
 * PyNxPz returns (y, -x, z), a quarter turn in x-y keeping z: (1, 0, 5) gives (0, -1, 5).
 */
namespace soltaLix
{
    using UnityEngine;

	public static class ExtVector3
    {
        public static Vector3 PyNxPz(this Vector3 target)
        {
            Vector3 final = Vector3.zero;
            final.x = target.y;
            final.y = -target.x;
            final.z = target.z;
            return final;
        }
    }
}
