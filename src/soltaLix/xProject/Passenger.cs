namespace soltaLix.xProject {
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// One passenger of a taxi mission, spawned in FindMission's passenger group. Once the offer
    /// is accepted and the car stands still beside it, the passenger walks to the nearest free
    /// seat and rides; LeaveCar (VehicleSeatGroup.LeavePassengers, at the destination) lets it out
    /// to walk to the destination point. While anyone walks in or out the car is locked, and the
    /// last one to arrive finishes the mission.
    /// </summary>
    public class Passenger : MonoBehaviour {
        public float speedWalk = 1.5f;
        /// <summary>
        /// The car counts as stopped below this speed (km/h, as the car controller reports it).
        /// </summary>
        public float speedStop = 1f;

        private VehicleSeatGroup seatGroup;
        private VehicleSeat seat;
        private Transform parentHome;
        private bool isDelivered;

        /// <summary>
        /// Needs a trigger collider on this object. The car is "there" when that trigger touches
        /// the seat group's xcollider, or any collider under the seat group when none is set.
        /// </summary>
        private void OnTriggerStay(Collider other) {
            if (seat != null || isDelivered)
                return;
            // True from the accepted offer until the mission ends.
            if (!OnStringBool.GetPair("PassengerWaiting").Get())
                return;

            VehicleSeatGroup group = other.GetComponentInParent<VehicleSeatGroup>();
            if (group == null)
                return;
            if (group.xcollider != null && other.gameObject != group.xcollider.gameObject)
                return;
            if (Mathf.Abs(group.carController.speed) >= speedStop)
                return;

            VehicleSeat free = group.GetSeat(transform);
            if (free == null)
                return;

            EnterCar(group, free);
        }

        /// <summary>
        /// The seat is taken and the car locked at once, before any walking, so passengers
        /// arriving in the same step pick other seats.
        /// </summary>
        private void EnterCar(VehicleSeatGroup group, VehicleSeat value) {
            seatGroup = group;
            seat = value;
            seat.passenger = this;
            seatGroup.AddCountWaiting(1);
            FindMission.ins.TakePassenger();
            SetDoor(seat, true);

            StartCoroutine(WalkIn());
        }

        private IEnumerator WalkIn() {
            yield return WalkTo(seat.targetStand);

            // Parented to the seat, the passenger rides with the car.
            parentHome = transform.parent;
            transform.SetParent(seat.targetSeat);
            transform.Reset(false);
            seat.isEmpty = false;
            SetDoor(seat, false);

            seatGroup.AddCountWaiting(-1);
            // On board: the GPS now leads to the destination.
            MnGPS.ins.transformTarget = FindMission.ins.randomDestinationPoint;
        }

        /// <summary>
        /// Only a seated passenger gets out; one still walking in is left alone. The car is
        /// locked at once, so when LeavePassengers lets several out, none can finish the mission
        /// before all are out.
        /// </summary>
        public void LeaveCar() {
            if (seat == null || seat.isEmpty)
                return;

            VehicleSeatGroup group = seatGroup;
            VehicleSeat value = seat;
            isDelivered = true;
            group.AddCountWaiting(1);

            SetDoor(value, true);
            // Back in its group, so FindMission removes it with the group when the mission ends.
            transform.SetParent(parentHome, true);
            transform.position = value.targetStand.position;
            value.passenger = null;
            value.isEmpty = true;
            seat = null;
            seatGroup = null;

            StartCoroutine(WalkOut(group, value));
        }

        private IEnumerator WalkOut(VehicleSeatGroup group, VehicleSeat value) {
            // One frame at least, so every passenger let out by the same call is counted first.
            yield return null;
            // The last enabled AreaDestination names where passengers go.
            if (AreaDestination.s_PointDestination != null)
                yield return WalkTo(AreaDestination.s_PointDestination);

            SetDoor(value, false);
            group.AddCountWaiting(-1);
            group.TryFinishMission();
        }

        /// <summary>
        /// Ends close enough to the target, then stands on it: a stand point on a car at rest
        /// may still move by float rounding each frame.
        /// </summary>
        private IEnumerator WalkTo(Transform target) {
            while (Vector3.Distance(transform.position, target.position) > 0.01f) {
                transform.position = Vector3.MoveTowards(transform.position, target.position, speedWalk * Time.deltaTime);
                yield return null;
            }
            transform.position = target.position;
        }

        /// <summary>
        /// The door stays open while the passenger walks in or out.
        /// </summary>
        private void SetDoor(VehicleSeat value, bool isOpen) {
            if (value.tweenDoor != null)
                value.tweenDoor.SetActive(isOpen);
        }
    }
}
