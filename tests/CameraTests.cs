/*
 * Checks camera components. Covered are MnCamera's saved views and per-level car setup, several
 * follow cameras, tweened camera paths, shake, zoom, rotation limits, a sky box, objects that face
 * a target, flares, viewport colliders and floating labels. Asleep creates an inactive object at a
 * position and yaw, so fields can be set before SetActive(true) wakes its component; At wakes it
 * at once. Cam adds a component beside a new Camera, and MainCamera tags a camera so that
 * Camera.main returns it. Results are compared with tolerances because the components ease over
 * time.
 */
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
            // Passes when the two vectors lie closer than within (0.01 by default) and prints both
            // otherwise.
            Assert.True((expected - actual).magnitude < within, expected + " != " + actual);
        }

        /// <summary>Set the fields, then SetActive(true) wakes it.</summary>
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

        private static T Cam<T>() where T : Component { return Make<Camera>().gameObject.AddComponent<T>(); }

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
            var cameras = MnCamera.ins;
            cameras.refPoint = new[] { new GameObject(), new GameObject() };
            // The saved view is 1, so Setup parents the pivot under point[1] and shows
            // refPoint[1].
            MnSave.ins.settings.Camera = 1;
            cameras.Setup();
            Assert.True(cameras.pivotCamera.parent == cameras.point[1] && cameras.refPoint[1].activeSelf);
            Make<ButtonCamera>().OnPointerClick(new PointerEventData(null));
            Assert.True(cameras.pivotCamera.parent == cameras.point[0] && cameras.refPoint[0].activeSelf && !cameras.refPoint[1].activeSelf);
            Assert.Equal(0, MnSave.ins.settings.Camera);
            // Stepping back from view 0 wraps to view 1.
            cameras.Change(-1);
            // The product is 1 only if both the stored CameraOnSnap value and the saved view are
            // 1.
            Assert.Equal(1, OnStringByte.dictionary.dictionary["CameraOnSnap"].Get() * MnSave.ins.settings.Camera);
            Assert.Same(cameras.point[1], cameras.pivotCamera.parent);
            var rcc = Asleep<RccCamera>();
            MnCamera.ins.point[0] = rcc.transform;
            // CameraCustom pushes its distance of 7 into the RccCamera now standing at point[0],
            // with height 2.5.
            Make<CameraCustom>().distance = 7;
            Host.Frame();
            Assert.Equal(new Vector2(7, 2.5f), new Vector2(rcc.distance, rcc.height));
        }

        [Theory]
        [InlineData(3)]
        [InlineData(4)]
        public void CarSetsItselfUpForGarageOrSpace(int level)
        {
            PlayScene scene = PlayScene.Build();
            MnLoader.loadedLevel = level;
            var prefab = scene.database.db[0].asset[0].GetComponent<RefBody>();
            // Set on the prefab so the car spawned from it carries the entry.
            prefab.keyValueCamera.array = new[] { new soltaLix.xKeyValue.ByteTransform(0, prefab.refChild.transform) };
            Host.Frame();
            scene.SpawnCar();
            Host.Frame();
            var body = MnAvatar.ins.refBody;
            Assert.Equal(level == 3, body.controller.lowBeamHeadLightsOn);
            // On level 4 the camera rig moves onto the car and the pivot sits under its child; on
            // level 3 only the low beams turn on.
            Assert.Equal(level == 4, body.refChild.activeSelf && MnCamera.ins.transform.parent == body.transform);
            Assert.Equal(level == 4, MnCamera.ins.pivotCamera.parent == body.refChild.transform);
        }

        [Fact]
        public void FollowCamerasSettleBehindACarAndWidenWithItsSpeed()
        {
            var car = Asleep<Rigidbody>();
            var body = car.gameObject.AddComponent<xTransformBody>();
            body.target = car.transform;
            car.gameObject.SetActive(true);
            car.velocity = new Vector3(0, 0, 10);
            var rcc = Cam<RccCamera>();
            rcc.target = car.transform; rcc.xRigid = body; rcc.cam = rcc.GetComponent<Camera>(); rcc.pivot = new GameObject();
            var follower = Cam<FollowerCam>();
            follower.target = car;
            var smooth = Cam<SmoothFollow>();
            smooth.target = car.transform;
            smooth.gameObject.AddComponent<CamFOV>();
            var free = Cam<SmoothFreeCam>();
            free.target = car.transform;
            Host.Run(5);

            Near(car.position + new Vector3(0, 2, -6), rcc.transform.position, 0.05f);
            // Euler(3,0,0) tilts forward downward, so the follower sits 10 behind, raised by about
            // 0.52.
            Near(car.position - Quaternion.Euler(3, 0, 0) * Vector3.forward * 10, follower.transform.position, 0.02f);
            Near(car.position + new Vector3(0, 5, -10), smooth.transform.position, 0.05f);
            Near(car.position - new Vector3(0, 0, 5), free.transform.position);
            // The fields of view are rounded to one decimal.
            Assert.Equal(new[] { 65.6f, 62, 67.2f, 67.2f }, new Component[] { rcc, follower, smooth, free }.Select(c => (float)System.Math.Round(c.GetComponent<Camera>().fieldOfView, 1)));
        }

        [Fact]
        public void CamAnimationEasesThroughTheTweenPointsAtTheirSpeeds()
        {
            var animation = Make<CamAnimation>();
            Transform cam = animation.cam = new GameObject().transform;
            animation.points = new[] { At<TweenPoint>(new Vector3(10, 0, 0)), At<TweenPoint>(new Vector3(10, 0, 10)) };
            // At speed 2 the first 10-unit leg takes about 0.5 s: x is near 5 at 0.26 s, and z
            // starts rising between 0.48 and 0.58 s.
            animation.points[0].speed = 2;
            Host.Run(0.26f);
            Assert.InRange(cam.position.x, 4, 6);
            Assert.True(Host.RunUntil(() => cam.position.z > 0, 1));
            Assert.InRange(Time.time, 0.48f, 0.58f);
            Host.Run(0.5f);
            // Half a second into the second leg at its default speed, z is near halfway along its
            // 10 units.
            Assert.InRange(cam.position.z, 4, 6);
        }

        [Fact]
        public void CamShakeShakesForTheGivenTimeThenRests()
        {
            var shake = Make<CamShakeRandom>();
            // ShakeTime must re-enable the component itself.
            shake.enabled = false;
            shake.ShakeTime(1);
            Host.Run(0.5f);
            Assert.True(shake.enabled);
            Assert.InRange(shake.transform.localPosition.magnitude, 1e-4f, 1);
            Host.Run(0.6f);
            Assert.False(shake.enabled);
            // When the shake ends, both position and angles return to exactly zero.
            Assert.Equal(Vector3.zero, shake.transform.localPosition + shake.transform.localEulerAngles);
        }

        [Theory]
        [InlineData(90f, 2f)]
        [InlineData(180f, 6f)]
        public void CameraZoomSitsFarAlongZAndNearSideways(float yaw, float z)
        {
            var zoom = At<CameraZoom>(Vector3.zero, yaw);
            zoom.min = 2;
            zoom.max = 6;
            Host.Run(5);
            // Facing sideways (yaw 90), the zoom sits at min 2; facing back along z (yaw 180), it
            // sits at max 6.
            Assert.Equal(z, zoom.transform.localPosition.z, 2);
        }

        [Fact]
        public void RotateCamAndDraggedRotateTargetTurnWithinTheirLimits()
        {
            var rotate = Make<RotateCam>();
            rotate.min = new Vector2(-30, -45); rotate.max = new Vector2(30, 45); rotate.speed = 2;
            // (5,50) at speed 2 turns pitch by -100, clamped to -30 (330), and yaw by 10.
            rotate.Rotate(new Vector3(5, 50, 0));
            Near(new Vector3(330, 10, 0), rotate.transform.localEulerAngles);
            // (50,-10) adds 20 to pitch (350) and 100 to yaw, clamped to 45.
            rotate.Rotate(new Vector3(50, -10, 0));
            Near(new Vector3(350, 45, 0), rotate.transform.localEulerAngles);

            var target = Make<RotateTarget>();
            target.min = new Vector2(-30, -90); target.max = new Vector2(30, 90); target.autoSpeed = new Vector3(0, 1, 0);
            Transform t = target.transform;
            var drag = Make<soltaLix.DragRotateObject>();
            drag.target = target;
            Host.Run(1);
            Assert.InRange(t.localEulerAngles.y, 5, 90);
            drag.SendMessage("OnPress", true);
            // While pressed, the drag drives pitch to its -30 limit, and the automatic yaw moves
            // at most 3 in a second.
            drag.SendMessage("OnDrag", new Vector2(0, 500));
            Host.Run(2);
            float yaw = t.localEulerAngles.y;
            Host.Run(1);
            Assert.Equal(330, t.localEulerAngles.x, 0);
            Assert.InRange(t.localEulerAngles.y - yaw, -0.01f, 3);
        }

        [Fact]
        public void BoxSkyFollowsTheCameraAndTurnsItsLayers()
        {
            Camera main = MainCamera(Vector3.zero);
            main.transform.eulerAngles = new Vector3(10, 20, 0);
            main.fieldOfView = 45;
            var sky = Make<BoxSky>();
            sky.cameraTarget = main; sky.cam = Make<Camera>(); sky.maxRotation = 10;
            sky.layer = new[] { new BoxSky.Layer { pivot = new GameObject().transform }, new BoxSky.Layer { pivot = new GameObject().transform, rotation = 2 } };
            Host.Run(1);
            Assert.True(Quaternion.Angle(main.transform.rotation, sky.cam.transform.localRotation) < 0.01f && sky.cam.fieldOfView == 45);
            float turn = Mathf.DeltaAngle(0, sky.layer[0].pivot.localEulerAngles.y);
            // Layer 1 with rotation 2 turns exactly twice as far as layer 0.
            Assert.True(turn != 0 && Mathf.Abs(turn * 2 - Mathf.DeltaAngle(0, sky.layer[1].pivot.localEulerAngles.y)) < 0.01f);
        }

        [Fact]
        public void LookersFaceTheirTargetOrTheCamera()
        {
            Camera main = MainCamera(new Vector3(0, 5, -10));
            var look = Make<LookAt>();
            look.target = At<Transform>(new Vector3(10, 0, 0));
            Component[] facing = { At<LookAtCam>(new Vector3(3, 0, 3)), At<TransformBillboard>(new Vector3(-3, 1, 0)) };
            Host.Frame();
            Near(Vector3.right, look.transform.forward);
            // Each facing object's forward points from itself toward the main camera.
            foreach (Component c in facing) Near((main.transform.position - c.transform.position).normalized, c.transform.forward);
        }

        [Theory]
        [InlineData(0f, 0f, 0.6f, 1f, true)]
        [InlineData(60f, 5f, 0.5f, 0.5f, false)]
        [InlineData(180f, 15f, 0f, 0f, true)]
        public void FlareFadesByAngleAndHidesBehindObstacles(float yaw, float wall, float soon, float later, bool visible)
        {
            MainCamera(new Vector3(0, 0, 10));
            if (wall > 0) At<BoxCollider>(new Vector3(0, 0, wall));
            var angle = Asleep<FlareAngle>(Vector3.zero, yaw);
            angle.flare = angle.gameObject.AddComponent<LensFlare>();
            angle.gameObject.SetActive(true);
            var flare = Make<FlareCollision>();
            (flare.sprites = new GameObject()).SetActive(!visible);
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
            // At depth 10 the default 60° view is about 10·tan 30° ≈ 5.8 high either side, so 20
            // sideways is out of view.
            var box = Asleep<BoxCollider>(new Vector3(x, y, 10));
            box.transform.SetParent(Make<Camera>().transform);
            box.gameObject.AddComponent<ViewportCollider>();
            box.gameObject.SetActive(true);
            Host.Frame();
            Assert.Equal(enabled, box.enabled);
        }

        [Fact]
        public void FloatingLabelFollowsItsObject()
        {
            MainCamera(Vector3.zero);
            var ui = Make<MnFloatingUI>();
            ui.UICamera = At<Camera>(new Vector3(100, 0, 0));
            var world = Asleep<FloatingElementWorld>(new Vector3(2, 1, 10));
            (world.pair = Host.Prefab("Label")).AddComponent<FloatingElementUI>();
            world.gameObject.SetActive(true);
            GameObject pair = world.pair;
            Host.Frame();
            Assert.Same(ui.transform, pair.transform.parent);
            world.transform.position = new Vector3(-3, 2, 20);
            Host.Frame();
            // The UI camera sits 100 along x from the main camera at the origin, so the label
            // keeps the same 100 offset from its object.
            Near(world.transform.position + new Vector3(100, 0, 0), pair.transform.position);
            Object.Destroy(world.gameObject);
            Host.Run(0.04f);
            // Unity's overloaded == reports the destroyed label as null.
            Assert.True(pair == null);
        }
    }
}
