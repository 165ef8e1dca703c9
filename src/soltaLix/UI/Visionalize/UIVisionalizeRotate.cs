/*
 * Each frame sets the local Z rotation to the scaled input value in degrees, leaving X and Y as
 * they are.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.UI.Visionalize {
    public class UIVisionalizeRotate : UIVisionalize {

        //=================
        void Update() {
            base.Update();
            Vector3 rotation = transform.localEulerAngles;
            rotation.z = value;
            transform.localEulerAngles = rotation;
        }

        //=================
    }

}
