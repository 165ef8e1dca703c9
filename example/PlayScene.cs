/*
 * Builds a taxi play scene entirely in code and hands back the pieces a driver program needs.
 * Build runs first: it makes the asset catalogues and avatar prefab, one GameObject per manager
 * component, the UI panels, the camera rig, the mission finder with its pickup and destination
 * points, the GPS HUD, a message listener and the spawn point. Most objects are created inactive,
 * their fields are filled, and only then are they activated, so each component first wakes with
 * its references already set. SpawnCar must come after Build, because it uses the spawn point, the
 * destination areas and the avatar singleton that Build prepared.
 */
using System.Collections.Generic;
using UnityEngine;
using soltaLix;
using soltaLix.Asset;
using soltaLix.AssetClass;
using soltaLix.Builder;
using soltaLix.libAdvert;
using soltaLix.Msn.Listen;
using soltaLix.xInput;
using soltaLix.xProject;

namespace Example
{
    /// <summary>
    /// What the play scene holds, made in code with the fields set as the inspector would: the
    /// managers, the asset catalogues with their prefabs (blank art), the player's car prefab, the
    /// passenger groups and the mission points.
    /// </summary>
    public class PlayScene
    {
        /// <summary>
        /// Pairs makes one input entry per name here. MnInputUnity gets only the first three names,
        /// so "Gear" has no hardware axis listed.
        /// </summary>
        public static readonly string[] Actions = { "Horizontal", "Vertical", "Jump", "Gear" };

        /// <summary>
        /// The catalogue set from Catalogues. It is shared with MnAsset and serves as the source
        /// the BuilderPart keys "Body", "Wheel" and "Color" look up.
        /// </summary>
        public DBM1 database;
        public GameObject avatarPrefab;
        /// <summary>
        /// These panels are made inactive by Panel and are also handed to MnControlUI.
        /// </summary>
        public GameObject missionOffer, missionSuccess, sensorPanel;
        public SpawnClientAvatar spawn;
        public FindMission findMission;
        /// <summary>
        /// Both sets of points are deactivated in Build before FindMission receives them.
        /// </summary>
        public Transform[] passengerPoints, destinationPoints;
        /// <summary>
        /// Stays null until SpawnCar runs.
        /// </summary>
        public GameObject car;
        public UnityEngine.UI.Button offerAccept, offerDecline;
        public HudGPS hudGps;

        /// <summary>Builds the scene; the player's car is spawned by <see cref="SpawnCar"/>.</summary>
        public static PlayScene Build()
        {
            PlayScene scene = new PlayScene();
            // The database is built before any manager so it can be handed to MnAsset right after
            // that manager is made.
            scene.database = Catalogues();
            scene.avatarPrefab = AvatarPrefab();

            // Managers made active wake as soon as AddComponent runs, so they wake in the order
            // listed here.
            Manager<MnTime>();
            Manager<MnTick>();
            Manager<MnIdPlatform>();
            Manager<MnAsset>().database = scene.database;
            Manager<MnSave>();
            Manager<MnPlayer>();
            Manager<MnSocial>();
            Manager<MnAdvert>();
            // Created inactive so its pairs are filled before it wakes at SetActive(true). The
            // touch manager below follows the same pattern.
            MnInput input = Manager<MnInput>(false);
            input.stringFloat = Pairs();
            input.gameObject.SetActive(true);
            Manager<MnInputUnity>().array = new[] { "Horizontal", "Vertical", "Jump" };
            MnInputTouch touch = Manager<MnInputTouch>(false);
            touch.stringFloat = Pairs();
            touch.gameObject.SetActive(true);
            Manager<MnLocalize>();
            Manager<MnLoader>();
            // The loader's screen, the analytics it reports each loaded scene to, and the ads SDK
            // that MnAdvert shows through (its listener object must be named MnAppLovin).
            MnLoader.ins.refLoadingScreen = Child(MnLoader.ins.gameObject, "LoadingScreen", Vector3.zero);
            // The loading screen starts hidden.
            MnLoader.ins.refLoadingScreen.SetActive(false);
            Manager<MnAnalytics>();
            // Both the manager and its target child are set up while the manager object is
            // inactive. The manager is activated only after the target exists and has been hidden.
            soltaLix.Analytics.MnGoogleAnalytics analytics = Manager<soltaLix.Analytics.MnGoogleAnalytics>(false);
            analytics.target = Child(analytics.gameObject, "GoogleAnalytics", Vector3.zero).AddComponent<GoogleAnalyticsV3>();
            analytics.target.gameObject.SetActive(false);
            analytics.gameObject.SetActive(true);
            Manager<soltaLix.libAdvert.xAppLovin.MnAppLovin>();
            Manager<MnProject>();

            // MnControlUI stays inactive until every panel reference and both console pairs are
            // assigned.
            soltaLix.xProject.MnControlUI ui = Manager<soltaLix.xProject.MnControlUI>(false);
            scene.missionOffer = Panel("MissionOffer");
            scene.missionSuccess = Panel("MissionSuccess");
            scene.sensorPanel = Panel("Sensor");
            ui.refMissionOffer = scene.missionOffer;
            ui.refMissionSuccess = scene.missionSuccess;
            ui.refSensor = scene.sensorPanel;
            ui.refDemoStart = Panel("DemoStart");
            ui.consoleInner = new[] { Panel("ConsoleInner0"), Panel("ConsoleInner1") };
            ui.consoleOuter = new[] { Panel("ConsoleOuter0"), Panel("ConsoleOuter1") };
            ui.gameObject.SetActive(true);

            // Both components are disabled right after creation, so Unity sends them no Update
            // until something enables them.
            Manager<MnMission>().enabled = false;
            Manager<MnGPS>().enabled = false;

            // The camera snaps to its view points and tells CameraOnSnap, a key a label owns.
            OnStringByte snap = Manager<OnStringByte>(false);
            // The key is created with value 0 before the relay is activated.
            snap.keyValue = new soltaLix.xKeyValue.StringByte("CameraOnSnap", 0);
            snap.gameObject.SetActive(true);
            // The camera manager wakes only after its pivot, view points and arrays are set. The
            // two empty arrays give it zero entries rather than null.
            MnCamera camera = Manager<MnCamera>(false);
            camera.pivotCamera = new GameObject("PivotCamera").transform;
            Camera main = new GameObject("MainCamera").AddComponent<Camera>();
            main.tag = "MainCamera";
            // Passing false keeps the camera's local pose, so it sits exactly at the pivot. The
            // "MainCamera" tag makes it the camera that Camera.main finds.
            main.transform.SetParent(camera.pivotCamera, false);
            // The follow view sits 3 up and 8 behind the origin; the top view sits 20 up.
            camera.point = new[] { Point("ViewFollow", new Vector3(0, 3, -8)), Point("ViewTop", new Vector3(0, 20, 0)) };
            camera.unparent = new Transform[0];
            camera.refPoint = new GameObject[0];
            camera.gameObject.SetActive(true);

            MnAvatar avatar = Manager<MnAvatar>();
            avatar.enabled = false;

            scene.findMission = Manager<FindMission>(false);
            scene.findMission.passengerCam = Panel("PassengerCam").transform;
            // Returns an array of length 4 whose index 0 stays null; see PassengerGroups.
            scene.findMission.passengerGroup = PassengerGroups(4);
            scene.passengerPoints = new[] { Point("Pickup0", new Vector3(0, 0, 30)), Point("Pickup1", new Vector3(80, 0, 0)) };
            scene.destinationPoints = new[] { Point("Destination0", new Vector3(0, 0, 220)), Point("Destination1", new Vector3(-60, 0, 60)) };
            foreach (Transform t in scene.passengerPoints) t.gameObject.SetActive(false);
            foreach (Transform t in scene.destinationPoints) t.gameObject.SetActive(false);
            scene.findMission.passengerPoint = scene.passengerPoints;
            scene.findMission.destinationPoint = scene.destinationPoints;
            scene.findMission.gameObject.SetActive(true);
            // The destination points are still inactive here, so the areas built on them do not
            // wake yet.
            foreach (Transform t in scene.destinationPoints) Destination(t);

            // The offer panel's buttons answer the offer and close the panel.
            scene.offerAccept = OfferButton(scene, "Accept", true);
            scene.offerDecline = OfferButton(scene, "Decline", false);
            scene.hudGps = Manager<HudGPS>(false);
            scene.hudGps.uiGPS = Panel("GPS");
            // The distance text sits on the GPS panel itself. The two arrows are children placed
            // at its origin.
            scene.hudGps.textDistance = scene.hudGps.uiGPS.AddComponent<UnityEngine.UI.Text>();
            scene.hudGps.refArrow = Child(scene.hudGps.uiGPS, "Arrow", Vector3.zero).transform;
            scene.hudGps.refArrowBack = Child(scene.hudGps.uiGPS, "ArrowBack", Vector3.zero).transform;
            scene.hudGps.gameObject.SetActive(true);

            // A new search is asked for with a FindMission broadcast.
            MsnListen listen = Manager<MsnListen>(false);
            // Matches the event name that Program.Main broadcasts through Messenger.
            listen.key = "FindMission";
            listen.gameObject.SetActive(true);
            listen.eventUnity.eventClass.AddPersistentListener((UnityEngine.Events.UnityAction)scene.findMission.Call);

            // The spawn point has the avatar prefab but spawns nothing until SpawnCar calls it.
            scene.spawn = new GameObject("SpawnPoint").AddComponent<SpawnClientAvatar>();
            scene.spawn.prefab = scene.avatarPrefab;
            return scene;
        }

        /// <summary>The input demo on top of the scene's MnInput setup: the microphone and gyro
        /// sources and ExampleInput with its five fill bars.</summary>
        public static ExampleInput InputDemo()
        {
            Manager<MnInputMicrophone>();
            Manager<MnInputGyro>();
            GameObject go = new GameObject("ExampleInput");
            // Kept inactive until all five bars are assigned, so ExampleInput first wakes with
            // them in place.
            go.SetActive(false);
            ExampleInput demo = go.AddComponent<ExampleInput>();
            demo.valueMicrophone = Bar("Microphone");
            demo.valueGyro = Bar("Gyro");
            demo.valueHardware = Bar("Hardware");
            demo.valueTouch = Bar("Touch");
            demo.valueFinal = Bar("Final");
            go.SetActive(true);
            return demo;
        }

        private static UnityEngine.UI.Image Bar(string name)
        {
            UnityEngine.UI.Image image = new GameObject(name).AddComponent<UnityEngine.UI.Image>();
            // A Filled image draws the fraction held in fillAmount, which is the value Program
            // reads back.
            image.type = UnityEngine.UI.Image.Type.Filled;
            return image;
        }

        /// <summary>Spawns the player's car from the saved current body, as the level start does.</summary>
        public GameObject SpawnCar()
        {
            // After the spawn, the car is taken from the avatar singleton's body. This relies on
            // the spawn having set MnAvatar.ins.refBody.
            spawn.Call();
            car = MnAvatar.ins.refBody.gameObject;
            // Waiting out the destination lets the passengers out of this car.
            foreach (Transform t in destinationPoints)
                t.GetComponentInChildren<AreaWait>(true).onFinish.AddPersistentListener((UnityEngine.Events.UnityAction)car.GetComponent<VehicleSeatGroup>().LeavePassengers);
            return car;
        }

        /// <summary>
        /// The object is named after the type, for example "MnInput". With active false, Awake and
        /// OnEnable wait until the caller activates the object.
        /// </summary>
        private static T Manager<T>(bool active = true) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(active);
            return go.AddComponent<T>();
        }

        private static GameObject Panel(string name)
        {
            // A root-level object that starts inactive and has no components.
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        private static Transform Point(string name, Vector3 position)
        {
            // The point has no parent, so its world position is the position given.
            Transform t = new GameObject(name).transform;
            t.position = position;
            return t;
        }

        /// <summary>
        /// Registers two listeners in order: first the accept flag goes to
        /// FindMission.OnButtonMissionOffer (true for Accept, false for Decline), then the offer
        /// panel is hidden.
        /// </summary>
        private static UnityEngine.UI.Button OfferButton(PlayScene scene, string name, bool accept)
        {
            UnityEngine.UI.Button button = Child(scene.missionOffer, name, Vector3.zero).AddComponent<UnityEngine.UI.Button>();
            button.onClick.AddPersistentListener(scene.findMission, "OnButtonMissionOffer", accept);
            button.onClick.AddPersistentListener(scene.missionOffer, "SetActive", false);
            return button;
        }

        /// <summary>A destination: a parking area and a wait area on the point, and where the passengers walk to.</summary>
        private static void Destination(Transform point)
        {
            AreaPark park = Area(point, "AreaPark").AddComponent<AreaPark>();
            // The Find call depends on Area having made a child named "Indicator", and
            // GetComponent depends on the SpriteRenderer Area added.
            park.refIndicator = park.transform.Find("Indicator").gameObject;
            park.spriteArea = park.GetComponent<SpriteRenderer>();
            park.colorArea = new[] { Color.white, Color.green };
            AreaWait wait = Area(point, "AreaWait").AddComponent<AreaWait>();
            wait.refIndicator = wait.transform.Find("Indicator").gameObject;
            wait.spriteArea = wait.GetComponent<SpriteRenderer>();
            // Both areas now refer to the same colour array, so changing an element changes both.
            wait.colors = park.colorArea;
            // The AreaDestination sits on the point itself, and the passengers' walk target is 5
            // units along the point's local x.
            point.gameObject.AddComponent<AreaDestination>().pointDestination = Child(point.gameObject, "Sidewalk", new Vector3(5, 0, 0)).transform;
        }

        /// <summary>A trigger of 8 by 8 on the point, with its painted sprite and an indicator above.</summary>
        private static GameObject Area(Transform point, string name)
        {
            GameObject area = Child(point.gameObject, name, Vector3.zero);
            BoxCollider box = area.AddComponent<BoxCollider>();
            box.isTrigger = true;
            // The trigger box is 8 wide, 3 tall and 8 deep, centred on the point; its indicator
            // sits 3 above.
            box.size = new Vector3(8, 3, 8);
            area.AddComponent<SpriteRenderer>();
            Child(area, "Indicator", new Vector3(0, 3, 0));
            return area;
        }

        private static soltaLix.xDictionary.StringFloat Pairs()
        {
            // Each call returns a new set of pairs, so MnInput and MnInputTouch never share
            // entries. Only key_ is set on each entry.
            soltaLix.xDictionary.StringFloat pairs = new soltaLix.xDictionary.StringFloat();
            List<soltaLix.xKeyValue.StringFloat> list = new List<soltaLix.xKeyValue.StringFloat>();
            foreach (string action in Actions) list.Add(new soltaLix.xKeyValue.StringFloat { key_ = action });
            pairs.array = list.ToArray();
            return pairs;
        }

        // ---- assets -----------------------------------------------------------------------------

        /// <summary>The catalogues of MnAsset: bodies first (SvAsset sizes its save from them), then wheels and colours.</summary>
        public static DBM1 Catalogues()
        {
            // The "Body", "Wheel" and "Color" keys must match the BuilderPart keys set in Body and
            // AvatarPrefab.
            DBM1 database = ScriptableObject.CreateInstance<DBM1>();
            database.key = "Vehicles";
            database.db = new[]
            {
                Catalogue("Body", Body(0, "Taxi", 0, 0), Body(1, "Sedan", 2000, 1), Body(2, "Limo", 9000, 3)),
                Catalogue("Wheel", Asset<AssetWheel>(0, "Steel", 0), Asset<AssetWheel>(1, "Alloy", 300)),
                Catalogue("Color", Colour(0, Color.white, 0), Colour(1, Color.red, 100), Colour(2, Color.black, 100), Colour(3, Color.yellow, 0)),
            };
            return database;
        }

        private static DBM0 Catalogue(string key, params AssetBaseM[] assets)
        {
            DBM0 db = ScriptableObject.CreateInstance<DBM0>();
            db.key = key;
            // The params list becomes the asset array in argument order. In every call here, ids
            // run 0, 1, 2 in that same order.
            db.asset = assets;
            return db;
        }

        private static T Asset<T>(byte id, string assetName, int price) where T : AssetMainM
        {
            // The prefab is named after the type and id, so Asset<AssetWheel>(1, "Alloy", 300)
            // yields "AssetWheel1", and its sprite is named "Alloy".
            T asset = Host.Prefab(typeof(T).Name + id).AddComponent<T>();
            asset.id = id;
            asset.assetName = assetName;
            asset.price = price;
            asset.sprite = Blank(assetName);
            return asset;
        }

        private static AssetColor Colour(byte id, Color color, int price)
        {
            // The display name comes from the id, so Colour(1, Color.red, 100) is named "Color1".
            AssetColor asset = Asset<AssetColor>(id, "Color" + id, price);
            asset.color = color;
            return asset;
        }

        public static Sprite Blank(string name)
        {
            // A 4 by 4 texture is shown whole, with the pivot at its centre.
            Texture2D texture = new Texture2D(4, 4);
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        /// <summary>A body prefab: the car with its controller, seats, GPS arrow, park sensor and the builders of its wheels and colour.</summary>
        private static AssetBody Body(byte id, string assetName, int price, byte tier)
        {
            AssetBody body = Asset<AssetBody>(id, assetName, price);
            body.tier = tier;
            // The empty performance table and gear list give zero entries rather than null.
            body.infoPerformance = new soltaLix.xDictionary.StringFloat { array = new soltaLix.xKeyValue.StringFloat[0] };
            body.gearInfos = new soltaLix.Vehicle.GearInfo[0];
            GameObject go = body.gameObject;
            // Every component and child of the body is added inside this Host.Building scope.
            using (Host.Building())
            {
                Rigidbody rigidbody = go.AddComponent<Rigidbody>();
                rigidbody.mass = 1200;
                go.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4.5f);
                RCC_CarControllerV3 controller = go.AddComponent<RCC_CarControllerV3>();
                controller.maxspeed = 160;
                controller.engineTorque = 2000;

                RefBody refBody = go.AddComponent<RefBody>();
                refBody.controller = controller;
                refBody.passengerCapacity = 4;
                refBody.keyValueCamera = new soltaLix.xDictionary.ByteTransform { array = new soltaLix.xKeyValue.ByteTransform[0] };
                refBody.refChild = Child(go, "RefChild", Vector3.zero);
                // The reference child starts hidden.
                refBody.refChild.SetActive(false);
                GameObject sensor = Child(go, "SensorPark", Vector3.zero);
                refBody.sensorPark = sensor.AddComponent<SensorPark>();
                refBody.sensorPark.audioSource = sensor.AddComponent<AudioSource>();
                // Front and back probes sit 2.3 ahead of and 2.3 behind the sensor's origin. The
                // whole sensor starts inactive.
                refBody.sensorPark.front = new[] { Child(sensor, "Front", new Vector3(0, 0, 2.3f)).transform };
                refBody.sensorPark.back = new[] { Child(sensor, "Back", new Vector3(0, 0, -2.3f)).transform };
                // The back sensor looks backwards; the rays see the default layers.
                refBody.sensorPark.back[0].localEulerAngles = new Vector3(0, 180, 0);
                refBody.sensorPark.mask = Physics.DefaultRaycastLayers;
                sensor.SetActive(false);

                VehicleSeatGroup seats = go.AddComponent<VehicleSeatGroup>();
                seats.carController = controller;
                // Three seats are placed at local z = 1, 0 and -1. Their stand points alternate
                // sides: seat 0 at x 1.5, seat 1 at x -1.5 and mirrored, seat 2 at x 1.5.
                seats.array = new VehicleSeat[3];
                for (int i = 0; i < seats.array.Length; i++)
                {
                    GameObject seatObject = Child(go, "Seat" + i, new Vector3(0, 0, 1 - i));
                    VehicleSeat seat = seatObject.AddComponent<VehicleSeat>();
                    seat.targetSeat = seatObject.transform;
                    seat.targetStand = Child(go, "Stand" + i, new Vector3(i % 2 == 0 ? 1.5f : -1.5f, 0, 1 - i)).transform;
                    // Each door child sits at the body origin and starts inactive.
                    seat.tweenDoor = Child(go, "Door" + i, Vector3.zero);
                    seat.tweenDoor.SetActive(false);
                    seat.mirror = i % 2 == 1;
                    seats.array[i] = seat;
                }

                Child(go, "triggerBody", Vector3.zero).AddComponent<TriggerBody>();
                // Finds the child created on the line above by its name, since no other child of
                // the body is called "triggerBody".
                go.transform.Find("triggerBody").gameObject.AddComponent<BoxCollider>().isTrigger = true;
                Child(go, "ArrowGps", new Vector3(0, 2, 0)).AddComponent<ArrowGps>();
                // Four small trigger cubes, 0.2 on each side, mark the corners at x ±1 and z ±2.
                // All of them share the name "triggerPark".
                foreach (Vector3 corner in new[] { new Vector3(1, 0, 2), new Vector3(-1, 0, 2), new Vector3(1, 0, -2), new Vector3(-1, 0, -2) })
                {
                    BoxCollider park = Child(go, "triggerPark", corner).AddComponent<BoxCollider>();
                    park.isTrigger = true;
                    park.size = new Vector3(0.2f, 0.2f, 0.2f);
                }
                // These keys select the "Wheel" and "Color" catalogues.
                Child(go, "Wheels", Vector3.zero).AddComponent<BuilderPart>().key = "Wheel";
                Child(go, "Paint", Vector3.zero).AddComponent<BuilderPart>().key = "Color";
            }
            return body;
        }

        private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
        {
            GameObject go = new GameObject(name);
            // Passing false keeps the new local pose, so the child ends exactly at localPosition
            // under its parent.
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = localPosition;
            return go;
        }

        /// <summary>The player's car prefab: the data that says what to build, and the body builder.</summary>
        public static GameObject AvatarPrefab()
        {
            GameObject prefab = Host.Prefab("Avatar");
            using (Host.Building())
            {
                BuilderData data = prefab.AddComponent<BuilderData>();
                // The builder data starts with an empty key table, and the "Body" part picks its
                // entry from the body catalogue.
                data.stringByte = new soltaLix.xDictionary.StringByte { array = new soltaLix.xKeyValue.StringByte[0] };
                Child(prefab, "Body", Vector3.zero).AddComponent<BuilderPart>().key = "Body";
            }
            return prefab;
        }

        /// <summary>Passenger groups by count: group n holds n passengers and the pickup indicator.</summary>
        private static Transform[] PassengerGroups(int capacity)
        {
            Transform[] groups = new Transform[capacity];
            // The loop starts at 1, so index 0 stays null. With capacity 4, groups 1, 2 and 3 hold
            // 1, 2 and 3 passengers.
            for (int n = 1; n < capacity; n++)
            {
                GameObject group = Host.Prefab("Passengers" + n);
                // Hidden until the offer is accepted.
                group.SetActive(false);
                using (Host.Building())
                {
                    Child(group, "Indicator", new Vector3(0, 3, 0));
                    for (int i = 0; i < n; i++)
                    {
                        // Passengers stand 1 unit apart along x. Each has a sphere trigger of
                        // radius 3, four candidate names and one face sprite named after its
                        // index.
                        GameObject person = Child(group, "Passenger" + i, new Vector3(i, 0, 0));
                        person.AddComponent<SphereCollider>().isTrigger = true;
                        person.GetComponent<SphereCollider>().radius = 3;
                        person.AddComponent<Passenger>();
                        InfoPassenger info = person.AddComponent<InfoPassenger>();
                        info.arrayName = new[] { "Passenger1", "Passenger2", "Passenger3", "Passenger4" };
                        info.arraySprite = new[] { Blank("Face" + i) };
                    }
                }
                groups[n] = group.transform;
            }
            return groups;
        }
    }
}
