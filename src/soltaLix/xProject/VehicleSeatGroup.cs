/*
 * Manages a car's passenger seats and the end of a mission. GetSeat returns the nearest seat that
 * is flagged empty and has no passenger, or null if there is none. countWaiting tracks pending
 * passengers: the car cannot be driven while it is nonzero, and a mission can only finish when it
 * is zero.
 */
namespace soltaLix.xProject {
    using UnityEngine;
    using soltaLix.libAdvert;

    public class VehicleSeatGroup : MonoBehaviour {
        public xCollider xcollider;
        public RCC_CarControllerV3 carController;

        public VehicleSeat[] array;
        private int countWaiting = 0;

        public VehicleSeat GetSeat(Transform target) {
            VehicleSeat vehicleSeat = null;
            // Because the comparison is strict, of two equally near seats the earlier one in array
            // wins.
            float min = float.PositiveInfinity;

            for (int i = 0; i < array.Length; i++) {
                if (array[i].isEmpty == false)
                    continue;
                if (array[i].passenger != null)
                    continue;

                float value = Vector3.Distance(array[i].targetStand.position, target.transform.position);
                if (min > value) {
                    min = value;
                    vehicleSeat = array[i];
                }
            }

            return vehicleSeat;
        }

        public void LeavePassengers() {
            for (int i = 0; i < array.Length; i++) {
                if (array[i].passenger == null)
                    continue;

                array[i].passenger.LeaveCar();
            }
        }

        public void TryFinishMission() {
            // Nothing happens while passengers are still pending.
            if (countWaiting != 0)
                return;

            MissionOnFinish();
            // The interstitial is attempted only after the mission has been marked finished.
            MnAdvert.ins.TryShowInterstitial();
        }

        public void MissionOnFinish() {
            MnProject.ins.MissionOnFinish();
            FindMission.ins.MissionOnFinish();

            // Shows the success panel, clears the "PassengerWaiting" flag and drops the GPS
            // target.
            MnControlUI.ins.refMissionSuccess.SetActive(true);

            OnStringBool.GetPair("PassengerWaiting").Set(false);
            MnGPS.ins.transformTarget = null;
        }

        public void AddCountWaiting(int value) {
            countWaiting += value;
            // AddCountWaiting(2) locks control; two later calls with -1 bring the count to 0 and
            // restore it.
            carController.canControl = countWaiting == 0;
        }
    }
}
