using System;
using System.IO;
using UnityEngine;
using soltaLix;
using soltaLix.xProject;

namespace Example
{
    /// <summary>
    /// The start: does what the play scene would do. It builds the scene, spawns the player's car
    /// from the saved body, drives it with input for some simulated seconds and runs a taxi mission.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            Host.printLog = false;
            string prefs = Path.Combine(Path.GetTempPath(), "taxi-example.prefs");
            Host.Reset(prefs);

            PlayScene scene = PlayScene.Build();
            Host.Frame();
            scene.SpawnCar();
            Host.Frame();
            RCC_CarControllerV3 car = MnAvatar.ins.controller;
            Console.WriteLine("Body: " + MnAvatar.ins.assetBody.assetName + " (id " + MnAvatar.ins.assetBody.id + "), cash $" + MnSave.ins.player.Cash);

            Input.SetAxis("Vertical", 1);
            Input.SetAxis("Gear", 1);
            soltaLix.xInput.MnInputTouch.Set("Gear", 1);
            Host.Run(5);
            Console.WriteLine("After 5 s of gas: speed " + car.speed.ToString("F1") + " km/h, distance " + MnProject.ins.distance.ToString("F2"));
            Input.SetAxis("Vertical", 0);
            Host.Run(1);

            Messenger.Broadcast("FindMission");
            Host.Run(0.5f);
            Console.WriteLine("Mission offer: " + OnStringString.GetPair("PassengerName").Get() + ", distance " + OnStringString.GetPair("PassengerDistance").Get() + ", fare " + OnStringString.GetPair("MissionCash").Get());
            bool done = RunMission(scene);
            if (!done) Console.WriteLine("The mission did not finish.");

            // The input demo: each source and the final "Jump" value as fill bars.
            ExampleInput demo = PlayScene.InputDemo();
            Host.Frame();
            Input.SetAxis("Jump", 1);
            soltaLix.xInput.MnInputTouch.Set("Jump", 0.3f);
            Input.gyro.rotationRateUnbiased = new Vector3(0, 0.4f, 0);
            float[] heard = new float[128];
            heard[1] = -0.6f;
            Microphone.Feed(heard);
            Host.Run(0.1f);
            Console.WriteLine("Input demo: microphone " + demo.valueMicrophone.fillAmount.ToString("F2") + ", gyro " + demo.valueGyro.fillAmount.ToString("F2") + ", hardware " + demo.valueHardware.fillAmount.ToString("F2") + ", touch " + demo.valueTouch.fillAmount.ToString("F2") + ", final " + demo.valueFinal.fillAmount.ToString("F2"));

            foreach (Exception e in Host.Exceptions) Console.WriteLine("Exception: " + e);
            return done && Host.Exceptions.Count == 0 ? 0 : 1;
        }

        /// <summary>
        /// Plays the offered mission to its end as the player would: accepts it, drives to the
        /// passengers and stops, waits while they board, drives to the destination and waits there
        /// until they are out and the mission is paid. Returns false when a step does not come.
        /// </summary>
        public static bool RunMission(PlayScene scene)
        {
            scene.offerAccept.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
            Host.Frame();
            FindMission mission = FindMission.ins;
            Console.WriteLine("Accepted: " + mission.passengerCount + " passenger(s), GPS " + scene.hudGps.textDistance.text);

            Vector3 group = Vector3.zero;
            foreach (Passenger p in mission.passengerWaiting.GetComponentsInChildren<Passenger>()) group += p.transform.position / mission.passengerCount;
            if (!DriveTo(group, 1.5f, 60)) return false;
            VehicleSeatGroup seats = scene.car.GetComponent<VehicleSeatGroup>();
            if (!Host.RunUntil(() => Seated(seats) == mission.passengerCount && MnAvatar.ins.controller.canControl, 20)) return false;
            Console.WriteLine("On board: " + Seated(seats) + ", GPS " + scene.hudGps.textDistance.text + " to the destination");

            if (!DriveTo(mission.randomDestinationPoint.position, 1f, 120)) return false;
            Console.WriteLine("At the destination: " + OnStringString.GetPair("InfoText").Get().Replace("\n", " "));
            if (!Host.RunUntil(() => scene.missionSuccess.activeSelf, 30)) return false;

            MnProject project = MnProject.ins;
            Console.WriteLine("Mission done: fare $" + project.missionCash + ", paid $" + project.missionCashNet + ", passenger stars " + project.passengerStar.ToString("F2")
                + ", player rating " + project.playerStar.ToString("F2") + ", saved cash $" + MnSave.ins.player.Cash);
            return true;
        }

        private static int Seated(VehicleSeatGroup seats)
        {
            int count = 0;
            foreach (VehicleSeat seat in seats.array) if (!seat.isEmpty) count++;
            return count;
        }

        /// <summary>
        /// Steers, gives gas and brakes with the input axes until the car stands within the given
        /// distance of the target.
        /// </summary>
        public static bool DriveTo(Vector3 target, float within, float maxSeconds)
        {
            Transform car = MnAvatar.ins.refBody.transform;
            bool arrived = Host.RunUntil(() =>
            {
                Vector3 local = car.InverseTransformPoint(target);
                local.y = 0;
                float distance = local.magnitude;
                float speed = MnAvatar.ins.controller.speed / 3.6f;
                if (distance < within && speed < 0.01f) return true;
                float angle = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
                // The car turns on a circle of about 7 m: a target beside it and closer is reached
                // by driving straight out first.
                float steer = Mathf.Abs(angle) > 45 && distance < 16 ? 0 : Mathf.Clamp(angle / 20, -1, 1);
                float limit = Mathf.Min(Mathf.Abs(angle) > 30 ? 6 : 12, Mathf.Sqrt(10 * Mathf.Max(0, distance - within * 0.5f)));
                bool brake = distance < within || speed > limit + 0.5f;
                Input.SetAxis("Horizontal", steer);
                Input.SetAxis("Vertical", brake || speed < limit ? 1 : 0);
                soltaLix.xInput.MnInputTouch.Set("Gear", brake ? -1 : 1);
                return false;
            }, maxSeconds);
            Input.SetAxis("Horizontal", 0);
            Input.SetAxis("Vertical", 0);
            return arrived;
        }
    }
}
