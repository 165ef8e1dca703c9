/*
 * Exposes the target sprite renderer's color as a single-argument setter method.
 */
using UnityEngine;

namespace soltaLix
{
    public class xSpriteRenderer : MonoBehaviour
    {
        public SpriteRenderer target;

        public void SetColor(Color value) { target.color = value; }
    }
}
