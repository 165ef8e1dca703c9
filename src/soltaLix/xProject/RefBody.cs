/*
 * Sets up each car by the loaded level. Level 3 turns on the low beams. Level 4 activates refChild
 * and, for the local car, mounts MnCamera on this car with its own camera points. SetSensor
 * switches the parking sensor object and the matching UI.
 */
namespace soltaLix.xProject {
    using UnityEngine;

    public class RefBody : MonoBehaviour {
        public bool isMine;
        public xDictionary.ByteTransform keyValueCamera;
        public GameObject refChild;
        public SensorPark sensorPark;

        [Space]
        public int idConsole;
        public RCC_CarControllerV3 controller;

        [Space]
        public int passengerCapacity = 1;

        private void Start() {
            Init();
        }

        private void Init() {
            SetInGarage();
            SetInSpace();
        }

        public void SetSensor(bool value) {
            sensorPark.gameObject.SetActive(value);
            MnControlUI.ins.SetSensor(value);
        }

        private void SetInGarage() {
            // Level 3 is the level that ButtonDemoLevel loads.
            if (MnLoader.loadedLevel != 3)
                return;

            controller.lowBeamHeadLightsOn = true;
        }

        private void SetInSpace() {
            if (MnLoader.loadedLevel != 4)
                return;

            refChild.SetActive(true);
            SetCamera();
        }

        private void SetCamera() {
            // SetAvatar sets isMine right after the car is spawned, before Unity runs Start, so
            // the flag is already set when this check runs.
            if (!isMine)
                return;

            // Resetting after reparenting puts the camera rig exactly at the car's origin.
            MnCamera.ins.transform.SetParent(transform);
            ExtTransform.Reset(MnCamera.ins.transform);

            // Each entry replaces the camera point in slot key_; slots without an entry keep their
            // earlier transform.
            for (byte i = 0; i < keyValueCamera.array.Length; i++)
                MnCamera.ins.point[keyValueCamera.array[i].key_] = keyValueCamera.array[i].value_;

            // Setup runs last so that the saved index snaps to the replaced points.
            MnCamera.ins.Setup();
        }
    }
}
