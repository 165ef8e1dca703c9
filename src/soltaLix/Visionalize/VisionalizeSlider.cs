/*
 * Writes the smoothed axis value to a Slider on the same GameObject each frame. The Slider clamps
 * it to its own minimum and maximum.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Visionalize {
    /// <summary>
    /// UI Slider Visionalize.
    /// </summary>
    public class VisionalizeSlider : Visionalize {
        private Slider slider;

        private void Awake() {
            slider = GetComponent<Slider>();
        }

        private void Update() {
            Work();
        }

        private void Work() {
            GetAxis(nameAxis);
            slider.value = valueSmooth;
        }
    }
}
