/*
 * Checks the areas, sensors and traffic parts the car meets, the Teleporter, AiVehicle and the
 * GPS. Most tests use PlaySceneWorld helpers: Scene places the car, Put moves it, Make creates
 * objects and Text reads a UI text. They then advance time with Host.Run or Host.Frame and inspect
 * component state. Several theories map inputs to results through simple geometry; the worked
 * numbers sit beside them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using soltaLix;
using soltaLix.xProject;
using Xunit;

namespace Game.Tests
{
    /// <summary>The areas and sensors the car meets on its way, and the GPS.</summary>
    public class AreaTests : PlaySceneWorld
    {
        [Fact]
        public void CarParksAndWaitsAtTheDestination()
        {
            Scene(Vector3.zero);
            Transform point = scene.destinationPoints[0];
            point.gameObject.SetActive(true);
            AreaPark park = point.GetComponentInChildren<AreaPark>();
            AreaWait wait = point.GetComponentInChildren<AreaWait>();
            GameObject sensor = MnAvatar.ins.refBody.sensorPark.gameObject;
            int finished = 0;
            wait.onFinish.AddListener(() => finished++);
            // 4.4 short of the point along z, the car is inside both the park and the wait area
            // (countTrigger 2), with the sensor on and the wait shown as 5.
            Put(point.position - new Vector3(0, 0, 4.4f));
            Assert.True(park.countTrigger == 2 && park.spriteArea.color == Color.white);
            Assert.True(scene.sensorPanel.activeSelf && sensor.activeSelf && !park.refIndicator.activeSelf);
            Assert.Equal("Wait here\n5", Text("InfoText"));
            Assert.True(wait.spriteArea.color == Color.green && !wait.refIndicator.activeSelf);

            // Here the park area turns green but stays enabled. Only the following Put, without
            // the extra argument, completes the park and switches the sensors off.
            Put(point.position, 1);
            Assert.True(park.spriteArea.color == Color.green && park.enabled && sensor.activeSelf);
            Put(point.position);
            Assert.False(park.enabled || scene.sensorPanel.activeSelf || sensor.activeSelf);
            Host.Run(2);

            // 20 along z puts the car outside both areas, so the indicators come back and the wait
            // timer must hold still.
            Put(point.position + new Vector3(0, 0, 20));
            Assert.True(park.countTrigger == 0 && park.refIndicator.activeSelf && park.spriteArea.color == Color.white);
            float left = wait.waitTime;
            Host.Run(3);
            Assert.True(wait.waitTime == left && wait.spriteArea.color == Color.white && wait.refIndicator.activeSelf);

            Put(point.position);
            // The 2 s spent at the point before leaving plus 3.2 s after returning cover the 5 s
            // shown, because the timer did not run while the car was away.
            Host.Run(3.2f);
            Assert.Equal("1 ", finished + " " + Text("InfoText"));
            // A further second does not finish the wait a second time.
            Host.Run(1);
            Assert.Equal(1, finished);
        }

        /// <summary>Rays of 5 from the bumpers: 2.5 and nearer is 0 and the alarm pitch, 5 and farther (no hit) is 1.</summary>
        [Theory]
        [InlineData(1, 3.75f, 0.5f, 1f, 1f)]
        [InlineData(1, 2f, 0f, 1f, 1.2f)]
        [InlineData(-1, 3.75f, 1f, 0.5f, 1f)]
        [InlineData(1, 9f, 1f, 1f, 1f)]
        public void ParkSensorMeasuresFrontAndBack(int side, float distance, float front, float back, float pitch)
        {
            Scene(Vector3.zero);
            MnAvatar.ins.refBody.SetSensor(true);
            SensorUI ui = Make<SensorUI>();
            ui.color = new[] { Color.red, Color.green };
            ui.image = new[] { Make<Image>(), Make<Image>() };
            // Side 1 puts the box ahead of the car and -1 behind it. For 3.75 the ratio is (3.75 -
            // 2.5) / 2.5 = 0.5; 2 gives 0 and the alarm pitch 1.2; 9 is beyond the ray and gives
            // 1.
            Make<BoxCollider>().transform.position = new Vector3(0, 0, side * (2.8f + distance));
            Host.Run(0.04f);
            SensorPark s = MnAvatar.ins.refBody.sensorPark;
            Assert.Equal(new Vector3(front, back, pitch), new Vector3(s.ratioFront, s.ratioBack, s.audioSource.pitch));
            // Image 0 is the front, image 1 the back; each colour is red lerped toward green by
            // its ratio.
            Assert.Equal(Color.Lerp(Color.red, Color.green, front), ui.image[0].color);
            Assert.Equal(Color.Lerp(Color.red, Color.green, back), ui.image[1].color);
        }

        /// <summary>A red light counts for the player's car crossing it against its direction (the forwards' dot -0.25 or less).</summary>
        [Theory]
        [InlineData(105f, true, 1)]
        [InlineData(100f, true, 0)]
        [InlineData(180f, false, 0)]
        public void RedLightCountsWhenDrivenAgainst(float yaw, bool mine, int counted)
        {
            Scene(Vector3.zero);
            MnAvatar.ins.refBody.isMine = mine;
            BoxCollider red = Make<BoxCollider>("triggerLightRed");
            red.isTrigger = true;
            // The car faces z, so the dot of the forwards is cos(yaw). cos 105° ≈ -0.259 counts;
            // cos 100° ≈ -0.174 does not. In the 180 row the dot is -1, but the car is not the
            // player's, so nothing counts.
            red.transform.eulerAngles = new Vector3(0, yaw, 0);
            Put(Vector3.zero);
            Assert.Equal(counted, MnProject.ins.redLight);
        }

        [Fact]
        public void TrafficLightsTakeTurns()
        {
            TrafficLightGroup group = Make<TrafficLightGroup>();
            group.refs = new[] { new GameObject(), new GameObject(), new GameObject() };
            string lit = "";
            // The increment clause records the on/off pattern after each AllowNext. The first call
            // lights the second light and the third call wraps back to the first.
            for (int i = 0; i < 3; i++, lit += string.Concat(group.refs.Select(r => r.activeSelf ? 1 : 0)) + " ") group.AllowNext();
            Assert.Equal("010 001 100 ", lit);
        }

        /// <summary>With no names or tags anything goes through; otherwise a listed name or tag.</summary>
        [Theory]
        [InlineData("", "", "Untagged", true)]
        [InlineData("Wheel", "Player", "Untagged", false)]
        [InlineData("Body", "Player", "Untagged", true)]
        [InlineData("Wheel", "Player", "Player", true)]
        public void TeleporterMovesTheParentOfAMatchingCollider(string name, string tag, string partTag, bool moves)
        {
            Teleporter t = Make<BoxCollider>().gameObject.AddComponent<Teleporter>();
            t.GetComponent<BoxCollider>().isTrigger = true;
            // Here an empty-string row means an empty list.
            t.otherNames = name == "" ? new string[0] : new[] { name };
            t.otherTags = tag == "" ? new string[0] : new[] { tag };
            (t.pointTeleport = new GameObject().transform).position = new Vector3(100, 0, 0);
            t.pointTeleport.eulerAngles = new Vector3(0, 90, 0);
            Rigidbody car = Make<Rigidbody>();
            // The collider part is always named "Body". Row 2 lists only "Wheel" and "Player"
            // against an untagged part and so does not move; rows 3 and 4 match by name and by
            // tag.
            BoxCollider part = Make<BoxCollider>("Body");
            part.tag = partTag;
            part.transform.SetParent(car.transform);
            Host.Frame();
            // The Rigidbody parent, not the part, takes the teleport point's position and
            // rotation.
            Assert.Equal(moves ? t.pointTeleport.position : Vector3.zero, car.position);
            Assert.Equal(moves ? t.pointTeleport.rotation : Quaternion.identity, car.rotation);
        }

        [Fact]
        public void AiVehicleEasesToItsSpeedAndIsPushedOnACollision()
        {
            AiVehicle ai = Make<AiVehicle>();
            ai.ax = new[] { new GameObject().transform };
            ai.axRotationMultiplier = 10;
            // The two calls net a speed ratio of 0.5.
            ai.AddSpeedRatio(1);
            ai.AddSpeedRatio(-0.5f);
            Host.Run(3);
            float z = ai.transform.position.z;
            Host.Run(0.5f);
            // After 3 s of easing, 2.5 in 0.5 s is a steady 5 per second.
            Assert.Equal(2.5f, ai.transform.position.z - z, 2);
            Assert.NotEqual(Quaternion.identity, ai.ax[0].localRotation);
            z = ai.transform.position.z;
            ai.Collided();
            // A collision pushes the vehicle forward by 2 or 3 along z.
            Assert.Contains(ai.transform.position.z - z, new[] { 2f, 3f });
        }
    }

    public class GpsTests : PlaySceneWorld
    {
        /// <summary>The arrow turns by quarters: ahead 0, right 270, behind 180 (the back arrow), left 90; the distance shows rounded up to tens.</summary>
        [Theory]
        [InlineData(0f, 10f, 0f, "10 M")]
        [InlineData(10f, 0f, 270f, "10 M")]
        [InlineData(0f, -10f, 180f, "10 M")]
        [InlineData(-10f, 1f, 90f, "20 M")]
        public void GpsPointsFromTheCarToTheTarget(float x, float z, float arrow, string text)
        {
            // The car stands at (5,0,5), so the inline x and z are the target's offset from it.
            Scene(new Vector3(5, 0, 5));
            HudGPS hud = scene.hudGps;
            Assert.False(hud.uiGPS.activeSelf);
            (MnGPS.ins.transformTarget = new GameObject().transform).position = new Vector3(5 + x, 2, 5 + z);
            Host.Frame();
            // Row (-10,1) is √101 ≈ 10.05 away and rounds up to "20 M"; exactly 10 stays "10 M".
            Assert.True(hud.uiGPS.activeSelf && MnGPS.ins.eulerGps90.z == arrow);
            Assert.Equal(arrow, hud.refArrow.localEulerAngles.z, 3);
            Assert.Equal(arrow == 180, hud.refArrowBack.gameObject.activeSelf && !hud.refArrow.gameObject.activeSelf);
            Assert.Equal(text, hud.textDistance.text);
        }

        [Fact]
        public void OnlyThePlayersCarLeadsTheGps()
        {
            Scene(Vector3.zero);
            ArrowGps mine = scene.car.GetComponentInChildren<ArrowGps>();
            // A second car built from the first catalogue asset must not take over the GPS.
            GameObject other = Object.Instantiate(scene.database.db[0].asset[0].gameObject);
            Host.Frame();
            Assert.False(other.GetComponentInChildren<ArrowGps>().enabled);
            Assert.True(MnGPS.ins.transformCurrent == mine.transform && MnGPS.ins.enabled && mine.enabled);
        }
    }
}
