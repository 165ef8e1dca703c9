/*
 * Turns a UI element into a draggable dial. Pointer down caches the pivot's screen point and the
 * starting pointer angle. Each drag adds the angle change since the last event, then wraps or
 * clamps the total. ApplyAngle rotates the pivot, derives value from min and max, and raises
 * onChange. With canLerp set, Update eases a released dial back to defValue.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using soltaLix.Math;

public class UIWheel : MonoBehaviour , IPointerDownHandler, IPointerUpHandler , IDragHandler {
	public Transform pivot;
	public bool canLoop;
	public bool canLerp;
	public float defValue;
	public float min = -360f;
	public float max = 360f;
	public float angle;
	public float value;
	public bool isPressed;

	//Input
	float prevAngle;
	Vector2 pivotPos;

	public UnityEvent onChange;

	void Awake() {
		if (!pivot) {
			pivot = transform;
		}
	}

	void Update() {
		if (angle != defValue) {
			if (canLerp && !isPressed) {
				// Once within 1 degree of defValue, the else branch snaps the angle exactly,
				// ending the easing.
				if (!canLoop && Mathf.Abs(angle - defValue) > 1f) {
					angle = Mathf.Lerp(angle, defValue, Time.deltaTime * 3f);
				} else if (canLoop && Mathf.Abs(MathAngle.DeltaAngle(angle, defValue)) > 1f) {
					angle = Mathf.LerpAngle(angle, defValue, Time.deltaTime * 3f);
				} else {
					angle = defValue;
				}
				ApplyAngle(angle);
			}
		}
	}

	public void OnPointerDown(PointerEventData pointer) {
		isPressed = true;

		// The pivot's screen point is cached once per press, and every drag angle is measured
		// around it. A Screen Space Overlay canvas has no press camera; there the world point is the
		// screen point.
		pivotPos = pointer.pressEventCamera ? pointer.pressEventCamera.WorldToScreenPoint(pivot.position) : pivot.position;

		prevAngle = MathAngle.Angle360(pivotPos, pointer.position);
	}

	public void OnPointerUp(PointerEventData pointer) {
		isPressed = false;
	}

	public void OnDrag(PointerEventData pointer) {
		float newAngle = MathAngle.Angle360(pivotPos, pointer.position);

		// Adding per-event deltas rather than using the absolute angle lets a non-looping dial run
		// past one turn up to min and max.
		angle += MathAngle.DeltaAngle(prevAngle, newAngle);
		prevAngle = newAngle;

		if (canLoop) {
			// Wraps into 0..360 for small overshoots: -10 becomes 350 % 360 = 350, and 370 becomes
			// 730 % 360 = 10.
			angle += 360f;
			angle %= 360f;
		} else {
			angle = Mathf.Clamp(angle, min, max);
		}
			

		ApplyAngle(angle);
	}


	public void ApplyAngle(float _angle) {
		SetAngle(_angle);

		value = MathFloat.Normalize(1f, -1f, min, max, _angle);

		onChange.Invoke();
	}

	void SetAngle(float _angle) {
		Vector3 temp = pivot.localEulerAngles;
		// Also stores the angle, so calls to ApplyAngle from outside keep the field in step.
		angle = _angle;
		temp.z = _angle;
		pivot.localEulerAngles = temp;
	}
}
