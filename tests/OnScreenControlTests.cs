/*
 * Drives the on-screen controls by calling their pointer handlers directly with hand-made
 * PointerEventData, and drives the touch-driven movers by setting Input touches and running
 * frames. Sticks, the pointer drag and buttons are wired to InputTouch components through
 * persistent listeners, so their results are read back through MnInput or the touch values.
 * Positions are in screen pixels: the UI camera maps one pixel to one world unit. The overlay
 * cases pass no camera and expect the same numbers.
 */
using Example;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using soltaLix;
using soltaLix.OnEvent;
using soltaLix.UI.Touch;
using soltaLix.xInput;
using Xunit;

namespace Game.Tests
{
    /// <summary>The on-screen controls, called as the EventSystem would, wired to the touch input as in the inspector.</summary>
    public class OnScreenControlTests : World
    {
        /// <summary>
        /// Set by Scene. The overlay cases set it to null so Pointer sends no press camera.
        /// </summary>
        private Camera uiCamera;

        /// <summary>The play scene and a UI camera that maps a screen pixel to a world unit (canvas in Screen Space - Camera).</summary>
        private void Scene()
        {
            PlayScene.Build();
            uiCamera = new GameObject("UICamera").AddComponent<Camera>();
            uiCamera.orthographic = true;
            // An orthographic size of half the screen height, with the camera at the screen
            // centre, gives one world unit per pixel.
            uiCamera.orthographicSize = Screen.height / 2f;
            uiCamera.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -10);
        }

        private PointerEventData Pointer(float x, float y)
        {
            return new PointerEventData(EventSystem.current) { position = new Vector2(x, y), pressEventCamera = uiCamera };
        }

        private static InputTouch Touch(string key)
        {
            // Built inactive so the key is set before the component is enabled.
            GameObject go = new GameObject("InputTouch" + key);
            go.SetActive(false);
            InputTouch touch = go.AddComponent<InputTouch>();
            touch.key = key;
            go.SetActive(true);
            return touch;
        }

        private static void Wire(soltaLix.xEvent.EventFloat e, InputTouch touch)
        {
            // The listener is persistent, as the inspector would wire it, so each float the
            // control emits calls Set.
            e.AddPersistentListener((UnityAction<float>)touch.Set);
        }

        [Theory]
        [InlineData(true, 320, 360, 0.6f, 0.8f)]    // (120, 160) onto the circle of 100
        [InlineData(false, 350, 250, 1f, 0.5f)]     // (150, 50) into the square of 100
        [InlineData(true, 320, 360, 0.6f, 0.8f, true)]
        [InlineData(false, 350, 250, 1f, 0.5f, true)]
        public void StickClampsItsKnobAndDrivesTheTouchAxes(bool circle, float x, float y, float horizontal, float vertical, bool overlay = false)
        {
            Scene();
            if (overlay) uiCamera = null;   // Screen Space - Overlay: no press camera
            InputTouch h = Touch("Horizontal"), v = Touch("Vertical");
            GameObject go = new GameObject("Stick");
            // Offsets are taken from the stick's centre at (200, 200), not from the press at (210,
            // 200).
            go.transform.position = new Vector3(200, 200, 0);
            Transform knob = new GameObject("Knob").transform;
            knob.SetParent(go.transform, false);
            MonoBehaviour stick;
            if (circle)
            {
                TouchCircle c = go.AddComponent<TouchCircle>();
                c.range = 100; c.knob = knob; Wire(c.onHorizontal, h); Wire(c.onVertical, v);
                stick = c;
            }
            else
            {
                TouchRect r = go.AddComponent<TouchRect>();
                r.range = 100; r.knob = knob; Wire(r.onHorizontal, h); Wire(r.onVertical, v);
                stick = r;
            }

            ((IPointerDownHandler)stick).OnPointerDown(Pointer(210, 200));
            ((IDragHandler)stick).OnDrag(Pointer(x, y));
            // Circle: (120, 160) has length 200, and scaling it to 100 gives (60, 80), so 0.6 and
            // 0.8. Rect: each axis is clamped alone, so (150, 50) becomes (100, 50), giving 1 and
            // 0.5. The knob sits at these values times the range.
            Host.Run(0.1f);

            Assert.Equal(horizontal, MnInput.KeyGetValue("Horizontal"), 4);
            Assert.Equal(vertical, MnInput.KeyGetValue("Vertical"), 4);
            AssertNear(new Vector3(horizontal * 100, vertical * 100, 0), knob.localPosition);

            ((IPointerUpHandler)stick).OnPointerUp(Pointer(x, y));
            // Releasing centres the knob and sets both touch values back to 0.
            Assert.Equal(Vector3.zero, knob.localPosition);
            Assert.Equal(0f, h.valueCurrent);
            Assert.Equal(0f, v.valueCurrent);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WheelTurnsWithTheDragAndEasesBackAfterRelease(bool overlay)
        {
            Scene();
            if (overlay) uiCamera = null;
            UIWheel wheel = Make<UIWheel>();
            wheel.canLerp = true;
            wheel.transform.position = new Vector3(640, 360, 0);
            int changes = 0;
            wheel.onChange.AddListener(() => changes++);

            // Pressing 100 px right of the centre and dragging to 100 px above it turns the wheel
            // 90° anticlockwise, with one onChange.
            wheel.OnPointerDown(Pointer(740, 360));
            wheel.OnDrag(Pointer(640, 460));
            Host.Frame();
            Assert.Equal(90f, wheel.angle, 3);
            Assert.Equal(90f, wheel.transform.localEulerAngles.z, 3);
            Assert.Equal(-0.25f, wheel.value, 4);   // 90 over -360..360, normalised from 1 to -1
            Assert.Equal(1, changes);

            wheel.OnPointerUp(Pointer(640, 460));
            Host.Frame();
            // After release, the first frame eases the angle 6% of the way back, so 90 becomes
            // 84.6. Within 3 s it reaches exactly 0.
            Assert.Equal(90f - 90f * 0.06f, wheel.angle, 3);
            Host.Run(3);
            Assert.Equal(0f, wheel.angle);
            Assert.Equal(0f, wheel.value);
        }

        [Theory]
        [InlineData(true, 330f, 30f)]
        [InlineData(false, -20f, 20f)]
        public void WheelWrapsOrClamps(bool canLoop, float clockwise, float thenAnticlockwise)
        {
            Scene();
            UIWheel wheel = Make<UIWheel>();
            wheel.canLoop = canLoop;
            wheel.min = -20;
            wheel.max = 20;
            wheel.transform.position = new Vector3(640, 360, 0);

            wheel.OnPointerDown(Pointer(740, 360));
            // The drag point lies 30° below the start direction, since 100 × tan 30° ≈ 57.735.
            wheel.OnDrag(Pointer(740, 360 - 57.735f));   // 30 degrees clockwise
            // With looping, −30 wraps to 330. Without it, the angle clamps to min −20. Turning 60°
            // back then gives 390, wrapped to 30, or a value clamped to max 20.
            Assert.Equal(clockwise, wheel.angle, 2);
            wheel.OnDrag(Pointer(740, 360 + 57.735f));   // 60 degrees back
            Assert.Equal(thenAnticlockwise, wheel.angle, 2);
        }

        [Fact]
        public void PointerDragSendsInvertedDeltasTimesTheMultipliers()
        {
            Scene();
            InputTouch h = Touch("Horizontal"), v = Touch("Vertical");
            OnPointerDrag_ drag = Make<OnPointerDrag_>();
            drag.multiplierX = 0.02f;
            drag.multiplierY = 0.1f;
            drag.eventFloatX.eventClass.AddPersistentListener((UnityAction<float>)h.Add);
            drag.eventFloatY.eventClass.AddPersistentListener((UnityAction<float>)v.Add);

            drag.OnPointerDown(Pointer(100, 100));
            // The press itself sends nothing.
            Assert.Equal(0f, h.valueCurrent);
            // Only positions are set, so the deltas come from successive points: (10, −5) and then
            // (−5, 0), summing to (5, −5). Inverted and multiplied, x = −5 × 0.02 = −0.1 and y = 5
            // × 0.1 = 0.5.
            drag.OnDrag(Pointer(110, 95));
            drag.OnDrag(Pointer(105, 95));

            Assert.Equal(-0.1f, h.valueCurrent, 5);
            Assert.Equal(0.5f, v.valueCurrent, 5);
        }

        [Fact]
        public void PointerDownAndUpPressAndReleaseAButton()
        {
            Scene();
            InputTouch jump = Touch("Jump");
            GameObject button = new GameObject("JumpButton");
            OnPointerDown_ down = button.AddComponent<OnPointerDown_>();
            OnPointerUp_ up = button.AddComponent<OnPointerUp_>();
            // The persistent calls carry fixed arguments: 1 on press and 0 on release.
            down.eventUnity.eventClass.AddPersistentListener(jump, "Set", 1f);
            up.eventUnity.eventClass.AddPersistentListener(jump, "Set", 0f);

            down.OnPointerDown(Pointer(10, 10));
            Host.Run(0.1f);
            Assert.Equal(1f, MnInput.KeyGetValue("Jump"));

            up.OnPointerUp(Pointer(10, 10));
            Host.Run(0.1f);
            Assert.Equal(0f, MnInput.KeyGetValue("Jump"));
        }

        [Fact]
        public void DragHandlePutsItsTargetAtThePointer()
        {
            DragHandle handle = Make<DragHandle>();
            handle.target = new GameObject("Target").transform;

            // No camera is involved, so the target takes the pointer's pixel position with z 0.
            handle.OnDrag(new PointerEventData(null) { position = new Vector2(300, 200) });

            Assert.Equal(new Vector3(300, 200, 0), handle.target.position);
        }

        private static Camera MainCamera()
        {
            Camera camera = new GameObject("MainCamera").AddComponent<Camera>();
            // The tag is what makes Camera.main return this camera.
            camera.tag = "MainCamera";
            return camera;
        }

        private static void TouchAt(TouchPhase phase, float x, float y)
        {
            // Replaces the touch list with this one touch, then runs a frame so the movers read
            // it.
            Input.SetTouches(new UnityEngine.Touch { phase = phase, position = new Vector2(x, y) });
            Host.Frame();
        }

        [Theory]
        [InlineData(10f, true)]
        [InlineData(30f, false)]   // beyond touchDistance
        public void ObjectMove3DDragsWhatTheTouchGrabsUntilRelease(float depth, bool grabbed)
        {
            Camera camera = MainCamera();
            GameObject box = new GameObject("Box");
            box.AddComponent<BoxCollider>().size = new Vector3(8, 8, 8);
            box.transform.position = new Vector3(0, 0, depth);
            Make<ObjectMove3D>();

            TouchAt(TouchPhase.Began, 700, 360);   // right of its centre
            TouchAt(TouchPhase.Moved, 760, 400);
            TouchAt(TouchPhase.Ended, 760, 400);
            TouchAt(TouchPhase.Moved, 900, 600);   // dropped: no longer follows

            // A grabbed box keeps its offset from the touch and moves by the world delta between
            // the two touch points at its own depth. After Ended, the later move is ignored.
            Vector3 moved = camera.ScreenToWorldPoint(new Vector3(760, 400, depth)) - camera.ScreenToWorldPoint(new Vector3(700, 360, depth));
            AssertNear(new Vector3(0, 0, depth) + (grabbed ? moved : Vector3.zero), box.transform.position);
        }

        [Fact]
        public void TouchInputCentresItsObjectUnderAMovingTouch()
        {
            Camera camera = MainCamera();
            GameObject go = new GameObject("Dragger");
            go.SetActive(false);
            TouchInput touch = go.AddComponent<TouchInput>();
            touch.touchTransform = new GameObject("Ball");
            touch.touchTransform.transform.position = new Vector3(0, 0, 8);
            go.SetActive(true);

            // A stationary touch leaves the ball in place. A moved touch puts it at the touch's
            // world point at the ball's depth of 8.
            TouchAt(TouchPhase.Stationary, 900, 600);
            Assert.Equal(new Vector3(0, 0, 8), touch.touchTransform.transform.position);
            TouchAt(TouchPhase.Moved, 900, 600);
            AssertNear(camera.ScreenToWorldPoint(new Vector3(900, 600, 8)), touch.touchTransform.transform.position);
        }

        private static void AssertNear(Vector3 expected, Vector3 actual)
        {
            // Checks the distance between the two vectors rather than each component, and prints
            // both on failure.
            Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + " got " + actual);
        }
    }
}
