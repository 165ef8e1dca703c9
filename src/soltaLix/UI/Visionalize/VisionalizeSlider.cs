/*
 * Each frame writes the scaled input value to the Slider that Awake fetched; the Slider's min and
 * max bound it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.UI.Visionalize {
    public class VisionalizeSlider : VisionalizeBase {

        //=================
        Slider slider;

        //=================
        void Awake() { slider = GetComponent<Slider>(); }

        //=================
        void Update() {
            base.Update();
            slider.value = value;
        }

        //=================
    }

}
