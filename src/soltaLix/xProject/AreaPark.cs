namespace soltaLix.xProject {
    using UnityEngine;
    using soltaLix;
    using soltaLix.xKeyValue;

    public class AreaPark : MonoBehaviour {
        [System.NonSerialized]
        public int countTrigger;
        public GameObject refIndicator;
        public SpriteRenderer spriteArea;
        public Color[] colorArea;
        [System.NonSerialized]
        public RefBody refBody;

        /// <summary>
        /// Counts triggerPark colliders inside the area. At 4 or more the area turns colorArea[1]
        /// and parking can complete.
        /// </summary>
        private void OnTriggerEnter(Collider collider) {
            if (collider.gameObject.name != "triggerPark")
                return;

            countTrigger++;

            if (countTrigger > 0) {
                SetSensor(collider, true);

                if (countTrigger >= 4)
                    spriteArea.color = colorArea[1];
            }
        }

        private void OnTriggerExit(Collider collider) {
            if (collider.gameObject.name != "triggerPark")
                return;

            countTrigger--;

            if (countTrigger < 4)
                spriteArea.color = colorArea[0];

            // Clamping to 0 absorbs exits with no matching enter.
            if (countTrigger <= 0) {
                countTrigger = 0;
                SetSensor(collider, false);
            }
        }

        /// <summary>
        /// The car counts as parked with 4 triggers inside and speed under 0.1. The check then
        /// stops until the next enter re-enables it.
        /// </summary>
        private void FixedUpdate() {
            if (countTrigger < 4)
                return;
            if (Mathf.Abs(refBody.controller.speed) >= 0.1f)
                return;

            MnAvatar.ins.refBody.SetSensor(false);
            enabled = false;
        }

        /// <summary>
        /// No trigger counted, the mark shown and the first colour. The engine sends no exits to an
        /// area turned off with a car inside, so AreaWait calls this when the destination is turned
        /// on again. The enabled state is left as it is.
        /// </summary>
        public void Empty() {
            countTrigger = 0;
            refIndicator.SetActive(true);
            spriteArea.color = colorArea[0];
        }

        private void SetSensor(Collider collider, bool value) {
            enabled = value;
            refIndicator.SetActive(!value);
            // refBody comes from the collider that entered or left.
            refBody = collider.transform.GetComponentInParent<RefBody>();
            refBody.SetSensor(value);
        }
    }
}
