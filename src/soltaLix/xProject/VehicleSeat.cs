/*
 * Holds one vehicle seat's door tween, stand and seat targets, mirror flag and occupant; a seat
 * starts empty.
 */
using UnityEngine;

namespace soltaLix.xProject
{
    public class VehicleSeat : MonoBehaviour
    {
        public GameObject tweenDoor;
        public Transform targetStand;
        public Transform targetSeat;
        public bool mirror;
        public Passenger passenger;
        public bool isEmpty = true;
    }
}
