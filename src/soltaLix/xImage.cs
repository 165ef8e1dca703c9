/*
 * Sets the target image's fill from a value scaled by fillMultiplier, so 0.5 times 2 gives 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix
{
    public class xImage : MonoBehaviour
    {
        public Image target;
        public float fillMultiplier = 1;
        public void Fill(float value) { target.fillAmount = value * fillMultiplier; }
    }
}
