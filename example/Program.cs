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
            return Host.Exceptions.Count == 0 ? 0 : 1;
        }
    }
}
