/*
 * Sets up a passenger mission. Call hides the previous markers and looks for a pickup point 10 to
 * 50 units from the player's vehicle. On success it picks a destination, spawns a passenger group
 * at the pickup, and 0.2 seconds later shows the offer with distance, reward, name and portrait.
 * Accepting points the GPS at the passenger. Declining destroys it, hides both markers and
 * broadcasts FindMission, as a failed search also does.
 */
using UnityEngine;
using soltaLix;
using soltaLix.Math;
using soltaLix.xProject;

namespace soltaLix.xProject
{
    public class FindMission : Singleton<FindMission>
    {
        public Transform passengerCam;
        public Transform randomPassengerPoint;
        public float distanceToPassenger;
        public Transform randomDestinationPoint;
        public float distanceToDestination;
        public Transform[] passengerGroup;
        public Transform[] passengerPoint;
        public Transform[] destinationPoint;
        public int passengerCount;
        public Transform passengerWaiting;

        void Start()
        {
            // The PassengerWaiting flag starts off until an offer is accepted.
            OnStringBool.GetPair("PassengerWaiting").Set(false);
        }

        public void Call()
        {
            if (randomPassengerPoint)
            {
                randomPassengerPoint.gameObject.SetActive(false);
            }

            if (randomDestinationPoint)
            {
                randomDestinationPoint.gameObject.SetActive(false);
            }

            FindPassengerPoint();
        }

        void FindPassengerPoint()
        {
            var random = Random.Range(0, passengerPoint.Length);

            distanceToPassenger = 0;
            randomPassengerPoint = null;

            // Tries up to 40 points, stepping cyclically from a random start; with fewer than 40
            // points some are retested.
            for (int i = 0; i < 40; i++)
            {
                distanceToPassenger = Vector3.Distance(Singleton<MnAvatar>.ins.refBody.transform.position, passengerPoint[random].transform.position);

                if (distanceToPassenger > 10 && distanceToPassenger < 50)
                {
                    randomPassengerPoint = passengerPoint[random];

                    randomPassengerPoint.gameObject.SetActive(true);

                    PassengerFound();
                    break;
                }

                random = MathInt.Repeat(random + 1, passengerPoint.Length);
            }

            // Nothing fell in the 10 to 50 band, so FindMission is broadcast instead of offering a
            // mission.
            if (randomPassengerPoint == null)
            {
                Messenger.Broadcast("FindMission");
            }
        }

        void PassengerFound()
        {
            FindDestinationPoint();

            SpawnPassenger();

            Invoke("OnMissionOffer", 0.2f);
        }

        void FindDestinationPoint()
        {
            var random = Random.Range(0, destinationPoint.Length);

            distanceToDestination = 0;

            // Visits each destination once from a random start and stops at the first one over 150
            // units from the pickup; if none qualifies, the last one checked is used.
            for (int i = 0; i < destinationPoint.Length; i++)
            {
                distanceToDestination = Vector3.Distance(randomPassengerPoint.position, destinationPoint[random].transform.position);

                if (distanceToDestination > 150 || i == destinationPoint.Length - 1)
                {
                    break;
                }

                random = MathInt.Repeat(random + 1, destinationPoint.Length);
            }

            randomDestinationPoint = destinationPoint[random];

            randomDestinationPoint.gameObject.SetActive(true);
        }

        void SpawnPassenger()
        {
            // The integer Random.Range excludes its upper bound, so capacity 4 gives 1 to 3; the
            // count also indexes passengerGroup.
            passengerCount = Random.Range(1, Singleton<MnAvatar>.ins.refBody.passengerCapacity);

            // The group takes the destination marker's rotation and is then parented to the pickup
            // point.
            passengerWaiting = Instantiate(passengerGroup[passengerCount], randomPassengerPoint.position, randomDestinationPoint.rotation);

            passengerWaiting.transform.SetParent(randomPassengerPoint);

            passengerWaiting.transform.Reset();
        } // SpawnPassenger

        public void TakePassenger()
        {
            passengerWaiting.Find("Indicator").gameObject.SetActive(false);
        }

        public void MissionOnFinish()
        {
            Destroy(passengerWaiting.gameObject);
        }

        void OnMissionOffer()
        {
            passengerCam.gameObject.SetActive(true);
            passengerCam.transform.position = randomPassengerPoint.position;

            Singleton<MnControlUI>.ins.refMissionOffer.SetActive(true);

            Singleton<MnProject>.ins.NewMission();

            // Rounds up to a multiple of 10: 37 units gives ceil(3.7) = 4, shown as 40.
            int distanceRounded = Mathf.CeilToInt(distanceToPassenger * 0.1f) * 10;

            OnStringString.GetPair("PassengerDistance").Set(distanceRounded.ToString());

            // Example: random 10 plus 200 units times 0.2 gives 50, and tier 1 doubles it to 100.
            Singleton<MnProject>.ins.missionCash = Mathf.RoundToInt((Random.Range(0, 20) + distanceToDestination * 0.2f) * (Singleton<MnAvatar>.ins.assetBody.tier + 1));

            OnStringString.GetPair("MissionCash").Set("$" + Singleton<MnProject>.ins.missionCash.ToString());

            var infoPassenger = passengerWaiting.GetComponentInChildren<InfoPassenger>(true);

            OnStringString.GetPair("PassengerName").Set(infoPassenger.CurrentName);

            OnStringSprite.GetPair("PassengerSprite").Set(infoPassenger.CurrentSprite);
        } // OnMissionOffer

        public void OnButtonMissionOffer(bool value)
        {
            OnStringBool.GetPair("PassengerWaiting").Set(value);

            if (value)
            {
                passengerWaiting.gameObject.SetActive(true);

                Singleton<MnGPS>.ins.transformTarget = passengerWaiting.transform;
            }
            else
            {
                Destroy(passengerWaiting.gameObject);

                randomPassengerPoint.gameObject.SetActive(false);

                randomDestinationPoint.gameObject.SetActive(false);

                // Declining restarts the search through the same message that a failed search
                // sends.
                Messenger.Broadcast("FindMission");
            }

            // The preview camera placed over the pickup is hidden whichever way the offer is
            // answered.
            passengerCam.gameObject.SetActive(false);
        } // OnButtonMissionOffer
    }
}
