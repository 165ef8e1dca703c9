/*
 * Drives the example play scene through the mission flow (search, offer, accept or decline,
 * boarding, drop-off and pay) and separately checks the score arithmetic. PlaySceneWorld gives
 * both test classes the scene set-up, the placing of the car and the offer clicks. It also adds
 * shorthands: M for the FindMission singleton, the PassengerWaiting flag, and the string pairs
 * behind the UI texts. Time advances through Host.Run and Host.RunUntil between steps, since the
 * offer, boarding and exits happen only as frames pass. Two tests seed Random twice: once to learn
 * the draw the search will make, and again so the search makes the same draw.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using soltaLix;
using soltaLix.Msn.Listen;
using soltaLix.xProject;
using Xunit;

namespace Game.Tests
{
    /// <summary>A world holding the example's play scene with the player's car.</summary>
    public abstract class PlaySceneWorld : World
    {
        /// <summary>
        /// Set by Scene. It holds the car, the passenger and destination points, and the offer and
        /// result panels.
        /// </summary>
        protected PlayScene scene;
        protected static FindMission M { get { return FindMission.ins; } }
        protected static bool Waiting { get { return OnStringBool.GetPair("PassengerWaiting").Get(); } }
        protected static string Text(string key) { return OnStringString.GetPair(key).Get(); }

        protected void Scene(Vector3 car)
        {
            // One frame runs between Build and SpawnCar, and then Put places the car.
            scene = PlayScene.Build();
            Host.Frame();
            scene.SpawnCar();
            Put(car);
        }

        /// <summary>Puts the car there with a forward speed and runs two physics steps.</summary>
        protected void Put(Vector3 position, float speed = 0)
        {
            scene.car.transform.position = position;
            scene.car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
            Host.Run(0.04f);
        }

        protected void Offer(bool? accept = null)
        {
            // 0.3 s is enough for the offer to appear, since the first mission test sees it hidden
            // at 0.1 s and shown at 0.25 s. With no argument, the offer is left unanswered.
            Messenger.Broadcast("FindMission");
            Host.Run(0.3f);
            if (accept != null) Click(accept.Value);
        }

        protected void Click(bool accept)
        {
            (accept ? scene.offerAccept : scene.offerDecline).OnPointerClick(new PointerEventData(null));
        }
    }

    public class MissionTests : PlaySceneWorld
    {
        [Fact]
        public void SearchOffersTheNearPickupAndAcceptShowsIt()
        {
            // With the car at z −3.4, the first passenger point and the first destination are
            // chosen, and the offer waits for a later frame.
            Scene(new Vector3(0, 0, -3.4f));
            MnAvatar.ins.assetBody.tier = 2;
            Messenger.Broadcast("FindMission");
            Host.Run(0.1f);
            Transform group = M.passengerWaiting;
            Assert.False(scene.missionOffer.activeSelf || group.gameObject.activeSelf);
            Assert.Same(scene.passengerPoints[0], group.parent);
            Assert.Same(scene.destinationPoints[0], M.randomDestinationPoint);

            Host.Run(0.15f);
            // The fare is expected to be a multiple of 3 between 114 and 171.
            int fare = MnProject.ins.missionCash;
            Assert.True(scene.missionOffer.activeSelf && fare % 3 == 0);
            Assert.InRange(fare, (38 + 0) * 3, (38 + 19) * 3);
            // The distance text is expected to read "40", and the cash text is the fare with "$"
            // in front.
            Assert.Equal("40 $" + fare, Text("PassengerDistance") + " " + Text("MissionCash"));
            var info = group.GetComponentInChildren<InfoPassenger>(true);
            Assert.Contains(Text("PassengerName"), new[] { "Anna", "John", "Maria", "Peter" });
            Assert.Equal(info.CurrentName, Text("PassengerName"));
            Assert.Same(info.CurrentSprite, OnStringSprite.GetPair("PassengerSprite").Get());

            // Accepting shows the waiting group, sets the waiting flag and points the GPS at the
            // group, while the offer and the passenger camera close.
            Click(true);
            Assert.True(group.gameObject.activeSelf && Waiting && MnGPS.ins.transformTarget == group);
            Assert.False(scene.missionOffer.activeSelf || M.passengerCam.gameObject.activeSelf);
        }

        [Fact]
        public void DeclineClearsTheOfferAndSearchesAgain()
        {
            Scene(Vector3.zero);
            Offer();
            Transform first = M.passengerWaiting;
            Click(false);
            Assert.False(Waiting || scene.missionOffer.activeSelf);
            Host.Run(0.3f);
            // Comparing the first group with null works because Unity's == treats destroyed
            // objects as null. The new search then yields another group and offer.
            Assert.True(first == null && M.passengerWaiting != null && scene.missionOffer.activeSelf);
        }

        /// <summary>From a random start, 40 points at most, each 10 to 50 away (ends excluded); none found asks for a new search.</summary>
        [Theory]
        [InlineData(39, 30f, true)]
        [InlineData(40, 30f, false)]
        [InlineData(0, 10f, false)]
        [InlineData(0, 50f, false)]
        public void SearchTriesFortyPointsAtMost(int steps, float distance, bool found)
        {
            Scene(Vector3.zero);
            // Puts the scene's MsnListen to sleep so a renewed "FindMission" request is seen only
            // by the counter below.
            Object.FindObjectOfType<MsnListen>().SetAwake(false);
            int searches = 0;
            Messenger.AddListener("FindMission", () => searches++);
            // Integer Range(0, 41) excludes 41, so start is 0..40. Reseeding makes M.Call draw the
            // same start.
            Random.InitState(5);
            int start = Random.Range(0, 41);
            Random.InitState(5);
            M.passengerPoint = Enumerable.Range(0, 41).Select(i => new GameObject().transform).ToArray();
            // Only the point steps after start, wrapping past 40, sits at the test distance, and
            // the rest sit at 300. With the car at the origin, z is the distance. Step 39 is the
            // 40th try and is found, while step 40 would be the 41st. Distances 10 and 50 fail as
            // excluded ends, and a failed search is expected to request one new search.
            for (int i = 0; i < 41; i++) M.passengerPoint[i].position = new Vector3(0, 0, i == (start + steps) % 41 ? distance : 300);

            M.Call();
            Assert.Equal(found, M.randomPassengerPoint != null);
            Assert.Equal(found ? 0 : 1, searches);
        }

        [Fact]
        public void DestinationIsTheLastTriedWhenNoneIsFarther()
        {
            Scene(Vector3.zero);
            M.destinationPoint = Enumerable.Range(0, 3).Select(i => new GameObject().transform).ToArray();
            // Destinations sit at z 50, 70 and 90.
            for (int i = 0; i < 3; i++) M.destinationPoint[i].position = new Vector3(0, 0, 50 + 20 * i);
            Random.InitState(3);
            // This discarded draw keeps the sequence in step with M.Call, so start is where its
            // destination search begins.
            Random.Range(0, 2);
            int start = Random.Range(0, 3);
            Random.InitState(3);
            M.Call();
            // Trace: with start 1, the tries are 1, 2 and 0, and the chosen point is index 0, the
            // last tried. The distance is expected to be that point's z minus 30, to three
            // decimals.
            Assert.Same(M.destinationPoint[(start + 2) % 3], M.randomDestinationPoint);
            Assert.Equal(M.randomDestinationPoint.position.z - 30, M.distanceToDestination, 3);
        }

        /// <summary>A passenger boards only an accepted mission's car that stands still beside it, at the nearest seat.</summary>
        [Theory]
        [InlineData(true, 0f, true)]
        [InlineData(false, 0f, false)]
        [InlineData(true, 2f, false)]
        public void PassengerBoardsTheStoppedCar(bool accept, float speed, bool boards)
        {
            Scene(Vector3.zero);
            // The test expects seat 1 to be the nearer one for a car placed 2 units along x from
            // the passenger.
            MnAvatar.ins.refBody.passengerCapacity = 2;
            // Without acceptance no button is clicked. The group is shown by hand so a passenger
            // still stands there.
            Offer(accept ? true : null);
            M.passengerWaiting.gameObject.SetActive(true);
            Passenger passenger = M.passengerWaiting.GetComponentInChildren<Passenger>();
            Put(passenger.transform.position + new Vector3(2, 0, 0), speed);
            VehicleSeat nearest = scene.car.GetComponent<VehicleSeatGroup>().array[1];
            // Boarding needs both an accepted mission and a car at rest, so the 2 units/s case
            // fails. Once boarding starts, control is taken away and the pickup indicator hides.
            Assert.Equal(boards, nearest.passenger == passenger);
            Assert.Equal(!boards, MnAvatar.ins.controller.canControl);
            Assert.Equal(!boards, M.passengerWaiting.Find("Indicator").gameObject.activeSelf);
            if (!boards) return;

            // The passenger then takes up to 5 s to be parented to the seat. After that, control
            // returns and the GPS targets the destination.
            Assert.True(Host.RunUntil(() => !nearest.isEmpty, 5));
            Assert.True(passenger.transform.parent == nearest.targetSeat && MnAvatar.ins.controller.canControl);
            Assert.Same(M.randomDestinationPoint, MnGPS.ins.transformTarget);
        }

        /// <summary>At the destination the passengers get out; the mission ends when the last one has arrived.</summary>
        [Fact]
        public void MissionFinishesWhenTheLastPassengerIsOut()
        {
            // The SDK is set up so the preloaded interstitial can be checked at the end.
            AppLovin.SetSdkKey("key");
            AppLovin.InitializeSdk();
            Scene(Vector3.zero);
            M.passengerGroup[1] = M.passengerGroup[2] = M.passengerGroup[3];
            Offer(true);
            Transform group = M.passengerWaiting;
            Passenger[] passengers = group.GetComponentsInChildren<Passenger>();
            Put(group.position + new Vector3(2, 0, 0));
            // Waits up to 10 s until every passenger sits under an object whose name starts with
            // "Seat".
            Assert.True(Host.RunUntil(() => passengers.All(p => p.transform.parent.name.StartsWith("Seat")), 10));
            Transform sidewalk = M.randomDestinationPoint.Find("Sidewalk");
            Put(M.randomDestinationPoint.position);

            // The first arrival on the sidewalk neither shows success nor returns control. After
            // the last arrival, success still waits one more frame.
            Assert.True(Host.RunUntil(() => passengers.Any(p => p.transform.position == sidewalk.position), 10));
            Assert.False(scene.missionSuccess.activeSelf || MnAvatar.ins.controller.canControl);
            Assert.True(Host.RunUntil(() => passengers.All(p => p.transform.position == sidewalk.position), 10));
            Assert.False(scene.missionSuccess.activeSelf);
            Host.Frame();
            // That frame shows success, returns control, destroys the group, adds the fare to the
            // 5000 starting cash, and clears the waiting flag and the GPS target.
            Assert.True(scene.missionSuccess.activeSelf && MnAvatar.ins.controller.canControl && group == null);
            Assert.Equal(5000 + MnProject.ins.missionCash, MnSave.ins.player.Cash);
            Assert.False(Waiting || MnGPS.ins.transformTarget);
            Assert.True(AppLovin.HasPreloadedInterstitial());
        }

        [Fact]
        public void ExampleRunsMissionsFromOfferToPay()
        {
            Scene(Vector3.zero);
            M.destinationPoint = new[] { scene.destinationPoints[0] };
            Offer();
            Assert.True(Program.RunMission(scene));
            MnProject p = MnProject.ins;
            Assert.Equal(5000 + p.missionCash, MnSave.ins.player.Cash);
            // The formula has no crash or red-light terms, so the run is expected to have none.
            // Stars must match to four decimals.
            Assert.Equal(Mathf.Clamp(4 + p.distance * .01f + p.speedMax * .01f, 0, 5), p.passengerStar, 4);

            // The next mission to the same destination: its wait area counts down again. The next
            // offer turns it off with the car parked inside (no exits come); it comes back empty.
            long cash = MnSave.ins.player.Cash;
            scene.missionSuccess.SetActive(false);
            AreaPark park = M.randomDestinationPoint.GetComponentInChildren<AreaPark>();
            AreaWait wait = M.randomDestinationPoint.GetComponentInChildren<AreaWait>();
            scene.passengerPoints[1].position = new Vector3(0, 0, 190);
            M.destinationPoint = new[] { scene.destinationPoints[1] };
            Offer();
            Put(Vector3.zero);
            M.destinationPoint = new[] { scene.destinationPoints[0] };
            Offer();
            // After the re-offer for destination 0, the park area is back to zero triggers with
            // its indicator on and its first colour, and the wait area shows its first colour.
            Assert.True(park.countTrigger == 0 && park.refIndicator.activeSelf && park.spriteArea.color == park.colorArea[0]);
            Assert.True(wait.refIndicator.activeSelf && wait.spriteArea.color == wait.colors[0]);
            Assert.True(Program.RunMission(scene));
            // Running the second mission leaves the park count at 4.
            Assert.Equal(4, park.countTrigger);
            // Pay adds only this mission's fare to the cash saved before it.
            Assert.Equal(cash + p.missionCash, MnSave.ins.player.Cash);
        }
    }

    public class ScoreTests : PlaySceneWorld
    {
        /// <summary>Stars: 4 − crashes − 0.1 × red lights + 0.01 × (distance + top speed), 0..5; pay: fare − 10 a crash − 1 a red light, not below 0.</summary>
        [Theory]
        [InlineData(0, 0, 50f, 60f, 100, 5f, 100)]
        [InlineData(1, 3, 20f, 40f, 100, 3.3f, 87)]
        [InlineData(5, 2, 0f, 0f, 30, 0f, 0)]
        public void MissionPaysAndRates(int crash, int red, float distance, float speed, int fare, float stars, int pay)
        {
            // Traces: in case one, 4 + 1.1 = 5.1 clamps to 5 and pay is 100. In case two, 4 − 1 −
            // 0.3 + 0.6 = 3.3 and pay is 100 − 10 − 3 = 87. In case three, 4 − 5 − 0.2 = −1.2
            // clamps to 0, and 30 − 52 floors at 0.
            PlayScene.Build();
            Host.Frame();
            MnProject p = MnProject.ins;
            p.crash = crash; p.redLight = red; p.distance = distance; p.speedMax = speed; p.missionCash = fare;
            p.MissionOnFinish();
            Assert.Equal(stars, p.passengerStar, 4);
            // PlayerStar moves a tenth of the way from 3 toward the mission's stars, so 3.3 gives
            // 3.03.
            Assert.Equal(Mathf.Lerp(3, stars, .1f), PlayerPrefs.GetFloat("PlayerStar"), 4);
            // The local social platform records one score, the stars times 100, so 3.3 reports
            // 330.
            Assert.Equal(stars * 100, ((UnityEngine.SocialPlatforms.Local)Social.Active).reportedScores.Single().Value, 0);
            Assert.Equal(5000 + pay, MnSave.ins.player.Cash);
            Assert.Equal("$" + fare + " $" + pay, Text("TotalIncome") + " " + Text("TotalIncomeNet"));
        }

        [Fact]
        public void NewMissionFoldsIntoTheDayAndNewDayClearsIt()
        {
            PlayScene.Build();
            MnProject p = MnProject.ins;
            // The penalty is 2 crashes × 10 + 3 red lights × 1 = 23.
            p.crash = 2; p.redLight = 3; p.distance = 7; p.speedMax = 80; p.missionCash = 50;
            p.MissionOnFinish();
            // NewMission folds the counts, the penalty, the distance, the top speed and one
            // mission into the day totals. It zeroes the mission values and resets the stars to 4.
            p.NewMission();
            Assert.Equal(new[] { 2, 3, 23, 0 }, new[] { p.crashDay, p.redLightDay, p.cashPenaltyDay, p.crash + p.redLight + p.cashPenalty + p.missionCash });
            Assert.Equal(new[] { 7, 80, 1, 0, 0, 4f }, new[] { p.distanceDay, p.speedMaxDay, p.missionCountDay, p.distance, p.speedMax, p.passengerStar });
            // NewDay zeroes the day totals, including both income figures.
            p.NewDay();
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 0f }, new[] { p.crashDay, p.redLightDay, p.cashPenaltyDay, p.totalIncome, p.totalIncomeNet, p.distanceDay, p.speedMaxDay, p.missionCountDay });
        }
    }
}
