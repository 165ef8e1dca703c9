/*
 * Each physics step adds to the project's distance and records the highest controller speed.
 */
namespace soltaLix.xProject {
    using UnityEngine;

    public class MnMission : Singleton<MnMission> {
        private void FixedUpdate() {
            Distance();
            MaxSpeed();
        }

        private void MaxSpeed() {
            // Only a speed above the stored maximum replaces it.
            if (MnAvatar.ins.controller.speed <= MnProject.ins.speedMax)
                return;
            MnProject.ins.speedMax = MnAvatar.ins.controller.speed;
        }

        private void Distance() {
            // With speed 100 over one second of steps, distance grows by 1.0.
            MnProject.ins.distance += MnTime.deltaTime * MnAvatar.ins.controller.speed * 0.01f;
        }
    }
}
