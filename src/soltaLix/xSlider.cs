/*
 * AddValue moves the target slider by a relative amount instead of setting it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix
{
    public class xSlider : MonoBehaviour
    {
        public Slider target;
        public void AddValue(float value) { target.value += value; }
    }
}
