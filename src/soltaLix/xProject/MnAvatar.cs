/*
 * Links local input to the player's car. SetAvatar finds the car's AssetBody, RefBody and
 * RCC_CarControllerV3 and marks the body as mine. It subscribes to crashes and enables both this
 * component and MnMission. Input reads controller, so SetAvatar has to run before FixedUpdate is
 * active. Each physics step smooths the input axes toward the MnInput values and writes them to
 * the controller. A crash is broadcast and counted in MnProject.
 */
namespace soltaLix.xProject {
    using UnityEngine;
    using soltaLix.AssetClass;

    public class MnAvatar : Singleton<MnAvatar> {
        [System.NonSerialized]
        public RCC_CarControllerV3 controller;
        [System.NonSerialized]
        public AssetBody assetBody;
        [System.NonSerialized]
        public RefBody refBody;
        [System.NonSerialized]
        public float horizontal;
        [System.NonSerialized]
        public float vertical;
        [System.NonSerialized]
        public float jump;
        [System.NonSerialized]
        public float gear;
        public float lerpInput = 10;
        private float lerpRatio;
        [System.NonSerialized]
        public bool isActive;

        private void OnEnable() {
        }

        private void Start() {
        }

        private void OnDestroy() {
            // Removes the crash handler so the destroyed singleton is not called later; the check
            // covers the case where no car was ever set.
            if (controller) controller.onCrash -= OnCrash;
        }

        private void FixedUpdate() {
            Input();
        }

        private void Input() {
            // With lerpInput 10 and a step of 0.02 the ratio is 0.2, so each step closes 20% of
            // the gap; Lerp clamps ratios above 1.
            lerpRatio = lerpInput * MnTime.fixedDeltaTime;

            horizontal = Mathf.Lerp(horizontal, MnInput.KeyGetValue("Horizontal"), lerpRatio);
            vertical = Mathf.Lerp(vertical, MnInput.KeyGetValue("Vertical"), lerpRatio);
            jump = Mathf.Lerp(jump, MnInput.KeyGetValue("Jump"), lerpRatio);
            // Gear is not smoothed; only its sign is used below.
            gear = MnInput.KeyGetValue("Gear");

            controller.steerInput = horizontal;
            controller.handbrakeInput = jump;

            // A positive gear sends vertical to gas, a negative gear sends it to brake, and zero
            // releases both.
            if (gear > 0) {
                controller.gasInput = vertical;
                controller.brakeInput = 0;
            }
            else if (gear < 0) {
                controller.gasInput = 0;
                controller.brakeInput = vertical;
            }
            else {
                controller.gasInput = 0;
                controller.brakeInput = 0;
            }
        }

        public void SetAvatar(GameObject value) {
            // Passing true also finds components on inactive children.
            assetBody = value.GetComponentInChildren<AssetBody>(true);
            refBody = value.GetComponentInChildren<RefBody>(true);
            refBody.isMine = true;

            controller = value.GetComponentInChildren<RCC_CarControllerV3>(true);
            controller.onCrash += OnCrash;

            enabled = true;

            MnControlUI.ins.SetConsole(refBody.idConsole);
            MnMission.ins.enabled = true;
        }

        /// <summary>
        /// Broadcasts "OnCrash" through Messenger and raises the project's crash counter.
        /// </summary>
        private void OnCrash() {
            Messenger.Broadcast("OnCrash");
            MnProject.ins.crash++;
        }
    }
}
