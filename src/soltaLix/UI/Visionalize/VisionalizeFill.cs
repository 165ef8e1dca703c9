/*
 * Each frame copies the scaled input value into the fillAmount of the Image that Awake fetched
 * from this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.UI.Visionalize {
    public class VisionalizeFill : VisionalizeBase {

        //=================
        Image image;

        //=================
        void Awake() { image = GetComponent<Image>(); }

        //=================
        void Update() {
            base.Update();
            image.fillAmount = value;
        }

        //=================
    }

}
