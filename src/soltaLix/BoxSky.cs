/*
 * Keeps a second camera aligned with a target camera every frame and slowly spins a set of layer
 * pivots about their y axis. The spin speed is picked randomly once at start, and each layer
 * scales it by its own factor.
 */
namespace soltaLix {
    using UnityEngine;
    public class BoxSky : Singleton<BoxSky> {
        [Header("Input")]
        public Camera cameraTarget;
        public Camera cam;
        private float valueRotation;
        public float maxRotation = 1f;
        private Vector3 vectorRotation;
        [Header("Layer")]
        public Layer[] layer;
        public BoxSky() {
        }

        void Start() {
            // The speed can be negative, so the spin direction also varies from run to run.
            this.valueRotation = Random.Range(-this.maxRotation, this.maxRotation);
        }

        void Update() {
            this.Sync();
            this.BoxRotation();
        }

        void Sync() {
            this.cam.transform.localRotation = this.cameraTarget.transform.rotation;
            this.cam.fieldOfView = this.cameraTarget.fieldOfView;
        }

        void BoxRotation() {
            // With a speed of zero, no pivot is ever turned.
            if (this.valueRotation == 0)
                return;
            // For example, a speed of 0.5 with MnTime.deltaTime of 0.02 adds 0.01 degrees of y
            // rotation this frame.
            this.vectorRotation.y = this.valueRotation * MnTime.deltaTime;
            for (int i = 0; i < this.layer.Length; i++) {
                // A layer with rotation 2 turns twice as far as the shared step, and a layer with
                // 0 stays still.
                this.layer[i].pivot.localEulerAngles += this.vectorRotation * this.layer[i].rotation;
            }
        }

        [System.Serializable]
        public class Layer {
            public Transform pivot;
            public float rotation = 1f;
            public Layer() {
            }
        }
    }
}
