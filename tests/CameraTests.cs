using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using soltaLix;
using soltaLix.Tools;
using soltaLix.Tween;
using soltaLix.xProject;
using soltaLix.xProject.Button;
using Xunit;

namespace Game.Tests
{
    public class CameraTests : World
    {
        private static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
        {
            Assert.True((expected - actual).magnitude < within, "expected " + expected + ", got " + actual);
        }

        /// <summary>A component on an inactive object at a position: set its fields, then SetActive(true) wakes it.</summary>
        private static T Asleep<T>(Vector3 position = default(Vector3), float yaw = 0) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            go.transform.position = position;
            go.transform.eulerAngles = new Vector3(0, yaw, 0);
            return go.AddComponent<T>();
        }

        private static T At<T>(Vector3 position, float yaw = 0) where T : Component
        {
            T t = Asleep<T>(position, yaw);
            t.gameObject.SetActive(true);
            return t;
        }

        private static Camera MainCamera(Vector3 position)
        {
            Camera main = At<Camera>(position);
            main.tag = "MainCamera";
            return main;
        }

        [Fact]
        public void CameraButtonStepsThroughTheSavedViews()
        {
            PlayScene.Build();
            MnCamera cameras = MnCamera.ins;
            cameras.refPoint = new[] { new GameObject(), new GameObject() };
            cameras.Setup();
            Assert.Same(cameras.point[0], cameras.pivotCamera.parent);
            ButtonCamera button = Make<ButtonCamera>();
            button.OnPointerClick(new PointerEventData(null));
            Assert.Same(cameras.point[1], cameras.pivotCamera.parent);
            Assert.Equal(1, OnStringByte.dictionary.dictionary["CameraOnSnap"].Get());
            Assert.True(cameras.refPoint[1].activeSelf && !cameras.refPoint[0].activeSelf);
            button.OnPointerClick(new PointerEventData(null));
            Assert.Same(cameras.point[0], cameras.pivotCamera.parent);
            cameras.Change(-1);

            Restart();
            PlayScene.Build();
            MnCamera.ins.Setup();
            Assert.Same(MnCamera.ins.point[1], MnCamera.ins.pivotCamera.parent);
        }

        [Fact]
        public void CustomCameraSetsTheFirstViewsDistance()
        {
            PlayScene.Build();
            RccCamera rcc = Asleep<RccCamera>();
            MnCamera.ins.point[0] = rcc.transform;
            CameraCustom custom = Make<CameraCustom>();
            custom.distance = 7;
            Host.Frame();
            Assert.Equal(new Vector2(7, 2.5f), new Vector2(rcc.distance, rcc.height));
        }

        /// <summary>The garage (level 3) turns the low beams on; space (level 4) shows the car's extra parts and gives the camera the car's own view points.</summary>
        [Theory]
        [InlineData(3)]
        [InlineData(4)]
        public void CarSetsItselfUpForTheLevel(int level)
        {
            PlayScene scene = PlayScene.Build();
            MnLoader.loadedLevel = level;
            RefBody prefab = scene.database.db[0].asset[0].GetComponent<RefBody>();
            prefab.keyValueCamera.array = new[] { new soltaLix.xKeyValue.ByteTransform(0, prefab.refChild.transform) };
            Host.Frame();
            scene.SpawnCar();
            Host.Frame();
            RefBody body = MnAvatar.ins.refBody;
            Assert.Equal(level == 3, body.controller.lowBeamHeadLightsOn);
            Assert.Equal(level == 4, body.refChild.activeSelf);
            Assert.Equal(level == 4, MnCamera.ins.transform.parent == body.transform);
            Assert.Equal(level == 4, MnCamera.ins.pivotCamera.parent == body.refChild.transform);
        }

        /// <summary>Each follow camera settles behind a car driving at 10 m/s and widens its view with the speed.</summary>
        [Fact]
        public void FollowCamerasSettleBehindAMovingCar()
        {
            Rigidbody car = Asleep<Rigidbody>();
            xTransformBody body = car.gameObject.AddComponent<xTransformBody>();
            body.target = car.transform;
            car.gameObject.SetActive(true);
            car.velocity = new Vector3(0, 0, 10);
            RccCamera rcc = Make<Camera>().gameObject.AddComponent<RccCamera>();
            rcc.target = car.transform;
            rcc.xRigid = body;
            rcc.cam = rcc.GetComponent<Camera>();
            rcc.pivot = new GameObject();
            FollowerCam follower = Make<Camera>().gameObject.AddComponent<FollowerCam>();
            follower.target = car;
            SmoothFollow smooth = Make<Camera>().gameObject.AddComponent<SmoothFollow>();
            smooth.target = car.transform;
            smooth.gameObject.AddComponent<CamFOV>();
            SmoothFreeCam free = Make<Camera>().gameObject.AddComponent<SmoothFreeCam>();
            free.target = car.transform;
            Host.Run(5);

            Near(car.position + new Vector3(0, 2, -6), rcc.transform.position, 0.05f);
            Near(car.position - follower.transform.forward * 10, follower.transform.position);
            Assert.Equal(3, follower.transform.eulerAngles.x, 1);
            Near(car.position + new Vector3(0, 5, -10), smooth.transform.position, 0.05f);
            Near(car.position - new Vector3(0, 0, 5), free.transform.position);
            Assert.Equal(new[] { 65.6f, 62, 67.2f, 67.2f }, new[] { rcc, follower, smooth, (Component)free }.Select(c => (float)System.Math.Round(c.GetComponent<Camera>().fieldOfView, 1)));
        }

        /// <summary>Each leg eases from where the camera was to the next point at speed × the point's speed, and moves on within minDistance.</summary>
        [Fact]
        public void CamAnimationTravelsThroughTheTweenPoints()
        {
            Transform cam = new GameObject().transform;
            CamAnimation animation = Make<CamAnimation>();
            animation.cam = cam;
            animation.points = new[] { At<TweenPoint>(new Vector3(10, 0, 0)), At<TweenPoint>(new Vector3(10, 0, 10)) };
            animation.points[0].speed = 2;
            Host.Run(0.26f);
            Assert.InRange(cam.position.x, 4, 6);
            Assert.True(Host.RunUntil(() => cam.position.z > 0, 1));
            Assert.InRange(Time.time, 0.48f, 0.58f);
            Host.Run(0.5f);
            Assert.InRange(cam.position.z, 4, 6);
            Assert.True(Host.RunUntil(() => cam.position.z > 9.7f, 1) && Host.RunUntil(() => cam.position.z < 9, 1));
            Assert.InRange(Time.time, 1.5f, 1.66f);
        }

        [Fact]
        public void CamShakeShakesForTheGivenTimeThenRests()
        {
            CamShakeRandom shake = Make<CamShakeRandom>();
            shake.enabled = false;
            shake.ShakeTime(1);
            Host.Run(0.5f);
            Assert.True(shake.enabled);
            Assert.InRange(shake.transform.localPosition.magnitude, 1e-4f, 1);
            Host.Run(0.6f);
            Assert.False(shake.enabled);
            Assert.Equal(Vector3.zero, shake.transform.localPosition + shake.transform.localEulerAngles);
        }

        [Theory]
        [InlineData(0f, 6f)]
        [InlineData(90f, 2f)]
        [InlineData(180f, 6f)]
        public void CameraZoomFollowsTheHeading(float yaw, float z)
        {
            CameraZoom zoom = At<CameraZoom>(Vector3.zero, yaw);
            zoom.min = 2;
            zoom.max = 6;
            Host.Run(5);
            Assert.Equal(z, zoom.transform.localPosition.z, 2);
        }

        [Fact]
        public void RotateCamTurnsWithinItsLimits()
        {
            RotateCam rotate = Make<RotateCam>();
            rotate.min = new Vector2(-30, -45);
            rotate.max = new Vector2(30, 45);
            rotate.speed = 2;
            rotate.Rotate(new Vector3(5, 50, 0));
            Near(new Vector3(330, 10, 0), rotate.transform.localEulerAngles);
            rotate.Rotate(new Vector3(50, -10, 0));
            Near(new Vector3(350, 45, 0), rotate.transform.localEulerAngles);
        }

        /// <summary>A drag turns the target within its limits; while pressed it stops turning by itself.</summary>
        [Fact]
        public void DragTurnsTheRotateTarget()
        {
            RotateTarget target = Make<RotateTarget>();
            target.min = new Vector2(-30, -90);
            target.max = new Vector2(30, 90);
            target.autoSpeed = new Vector3(0, 1, 0);
            soltaLix.DragRotateObject drag = Make<soltaLix.DragRotateObject>();
            drag.target = target;
            Host.Run(1);
            Assert.InRange(target.transform.localEulerAngles.y, 5, 90);

            drag.SendMessage("OnPress", true);
            drag.SendMessage("OnDrag", new Vector2(0, 500));
            Host.Run(2);
            float yaw = target.transform.localEulerAngles.y;
            Host.Run(1);
            Assert.Equal(330, target.transform.localEulerAngles.x, 0);
            Assert.InRange(target.transform.localEulerAngles.y - yaw, -0.01f, 3);

            drag.SendMessage("OnPress", false);
            Host.Run(1);
            Assert.InRange(target.transform.localEulerAngles.y - yaw, 5, 90);
        }

        [Fact]
        public void BoxSkyFollowsTheCameraAndTurnsItsLayers()
        {
            Camera main = MainCamera(Vector3.zero);
            main.transform.eulerAngles = new Vector3(10, 20, 0);
            main.fieldOfView = 45;
            BoxSky sky = Make<BoxSky>();
            sky.cameraTarget = main;
            sky.cam = Make<Camera>();
            sky.maxRotation = 10;
            sky.layer = new[] { new BoxSky.Layer { pivot = new GameObject().transform }, new BoxSky.Layer { pivot = new GameObject().transform, rotation = 2 } };
            Host.Run(1);
            Assert.True(Quaternion.Angle(main.transform.rotation, sky.cam.transform.localRotation) < 0.01f && sky.cam.fieldOfView == 45);
            float turn = Mathf.DeltaAngle(0, sky.layer[0].pivot.localEulerAngles.y);
            Assert.True(turn != 0 && Mathf.Abs(turn * 2 - Mathf.DeltaAngle(0, sky.layer[1].pivot.localEulerAngles.y)) < 0.01f);
        }

        [Fact]
        public void LookersFaceTheirTargetOrTheCamera()
        {
            Camera main = MainCamera(new Vector3(0, 5, -10));
            LookAt look = Make<LookAt>();
            look.target = At<Transform>(new Vector3(10, 0, 0));
            Component[] facing = { At<LookAtCam>(new Vector3(3, 0, 3)), At<TransformBillboard>(new Vector3(-3, 1, 0)) };
            Host.Frame();
            Near(Vector3.right, look.transform.forward);
            foreach (Component c in facing) Near((main.transform.position - c.transform.position).normalized, c.transform.forward);
        }

        /// <summary>The flare fades (3 a second) toward a brightness set by how much it faces the camera, and hides behind an obstacle between them.</summary>
        [Theory]
        [InlineData(0f, 0f, 0.6f, 1f, true)]
        [InlineData(60f, 5f, 0.5f, 0.5f, false)]
        [InlineData(180f, 15f, 0f, 0f, true)]
        public void FlareFadesByAngleAndHidesBehindObstacles(float yaw, float wall, float soon, float later, bool visible)
        {
            MainCamera(new Vector3(0, 0, 10));
            if (wall > 0) At<BoxCollider>(new Vector3(0, 0, wall));
            FlareAngle angle = Asleep<FlareAngle>(Vector3.zero, yaw);
            angle.flare = angle.gameObject.AddComponent<LensFlare>();
            angle.gameObject.SetActive(true);
            FlareCollision flare = Make<FlareCollision>();
            flare.sprites = new GameObject();
            flare.sprites.SetActive(!visible);
            flare.mask = Physics.DefaultRaycastLayers;
            Host.Run(0.2f);
            Assert.Equal(soon, angle.flare.brightness, 2);
            Assert.Equal(visible, flare.sprites.activeSelf);
            Host.Run(1);
            Assert.Equal(later, angle.flare.brightness, 2);
        }

        [Theory]
        [InlineData(0f, 0f, true)]
        [InlineData(20f, 0f, false)]
        [InlineData(0f, 20f, false)]
        public void ViewportColliderIsOnOnlyInView(float x, float y, bool enabled)
        {
            BoxCollider box = Asleep<BoxCollider>(new Vector3(x, y, 10));
            box.transform.SetParent(Make<Camera>().transform);
            box.gameObject.AddComponent<ViewportCollider>();
            box.gameObject.SetActive(true);
            Host.Frame();
            Assert.Equal(enabled, box.enabled);
        }

        /// <summary>The label goes where the UI camera sees what the main camera sees of its object.</summary>
        [Fact]
        public void FloatingLabelFollowsItsObject()
        {
            MainCamera(Vector3.zero);
            MnFloatingUI ui = Make<MnFloatingUI>();
            ui.UICamera = At<Camera>(new Vector3(100, 0, 0));
            FloatingElementWorld world = Asleep<FloatingElementWorld>(new Vector3(2, 1, 10));
            (world.pair = Host.Prefab("Label")).AddComponent<FloatingElementUI>();
            world.gameObject.SetActive(true);
            GameObject pair = world.pair;
            Host.Frame();
            Assert.Same(ui.transform, pair.transform.parent);
            Near(world.transform.position + new Vector3(100, 0, 0), pair.transform.position);
            world.transform.position = new Vector3(-3, 2, 20);
            Host.Frame();
            Near(world.transform.position + new Vector3(100, 0, 0), pair.transform.position);

            Object.Destroy(world.gameObject);
            Host.Run(0.04f);
            Assert.True(pair == null);
        }
    }
}
