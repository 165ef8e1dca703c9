namespace soltaLix.xProject {
    using UnityEngine;
    using soltaLix;
    using soltaLix.xKeyValue;
    using UnityEngine.Events;

    public class AreaWait : MonoBehaviour {
        public UnityEvent onEnter;
        public UnityEvent onFinish;
        public float waitTime = 5;

        [Space]
        public GameObject refIndicator;
        public SpriteRenderer spriteArea;
        public Color[] colors;

        private float waitTimeStart;

        private void Awake() {
            waitTimeStart = waitTime;
        }

        /// <summary>
        /// Each time the area is turned on for a mission, it starts as an empty area does: the
        /// countdown starts again, its mark shows and it has its first colour. So does the park
        /// area beside it, which, turned off while parked (and so disabled), gets no OnDisable.
        /// </summary>
        private void OnEnable() {
            waitTime = waitTimeStart;
            refIndicator.SetActive(true);
            spriteArea.color = colors[0];

            AreaPark park = transform.parent.GetComponentInChildren<AreaPark>();
            if (park)
                park.Empty();
        }

        private void OnTriggerEnter(Collider other) {
            if (other.name == "triggerBody") {
                refIndicator.SetActive(false);
                spriteArea.color = colors[1];

                onEnter.Invoke();
            }
        }

        /// <summary>
        /// The countdown runs only while triggerBody stays. Leaving pauses it without resetting it.
        /// onFinish fires once each time the area is enabled.
        /// </summary>
        private void OnTriggerStay(Collider other) {
            StringString stringString = OnStringString.GetPair("InfoText");

            if (other.name == "triggerBody") {
                if (waitTime > 0) {
                    // F0 rounds the remaining seconds, so 4.6 shows as 5.
                    stringString.Set(MnLocalize.Get("WaitHere") + "\n" + waitTime.ToString("F0"));

                    waitTime -= Time.deltaTime;

                    if (waitTime <= 0) {
                        onFinish.Invoke();
                        stringString.Set(string.Empty);
                    }
                }
            }
        }

        private void OnTriggerExit(Collider other) {
            if (other.name == "triggerBody") {
                refIndicator.SetActive(true);
                spriteArea.color = colors[0];
            }
        }
    }
}
