/*
 * Static helpers for degree angles, in-place array arithmetic, wrapping, range mapping and
 * per-axis angle interpolation, mostly thin layers over Unity's Mathf. None of them keeps state,
 * except the velocity a caller passes through SmoothDampAngle.
 */
using System;
using UnityEngine;

namespace soltaLix.Math {
	public static class MathAngle {
		/// <summary>
		/// Tries the angle shifted by a full turn into min..max, and otherwise snaps to the bound
		/// nearer around the circle: in -30..30, 350 becomes -10, while 200 becomes -160 and snaps
		/// to -30 (130 away against 170).
		/// </summary>
		public static float ClampAngle(float angle, float min, float max) {
			if (min < 0 && max > 0 && (angle > max || angle < min)) {
				angle -= 360;
				if (angle > max || angle < min) {
					if (Mathf.Abs(Mathf.DeltaAngle(angle, min)) < Mathf.Abs(Mathf.DeltaAngle(angle, max))) return min; 
					else return max;
				}
			} else if (min > 0 && (angle > max || angle < min)) {
				// With a positive min the shift goes upward: in 10..50, -20 becomes 340 and then
				// snaps to 10.
				angle += 360;
				if (angle > max || angle < min) {
					if (Mathf.Abs(Mathf.DeltaAngle(angle, min)) < Mathf.Abs(Mathf.DeltaAngle(angle, max))) return min; 
					else return max;
				}
			}
			if (angle < min) return min;
			else if (angle > max) return max;
			else return angle;
		}
		
		/// <summary>Returns -180..+180</summary>
		public static float Angle180(Vector2 center, Vector2 target) {
			// Vector2.Angle is unsigned (0..180), so the sign comes from the y comparison: a
			// target straight below center gives -90.
			var angle = Vector2.Angle(Vector2.right, target - center);
			if (center.y > target.y) {
				angle = -angle;
			}
			return angle;
		}
		
		/// <summary>Returns 0..360</summary>
		public static float Angle360(Vector2 center, Vector2 target) {
			var angle = Vector2.Angle(Vector2.right, target - center);
			// Uses the same unsigned angle, but targets below center are reflected into the upper
			// half-turn, so straight below gives 270.
			if (center.y > target.y) {
				angle = 360f - angle;
			}
			return angle;
		}
	
		public static float DeltaAngle(float prevAngle, float curAngle) {
			// Wraps once into -180..180, so going from 350 to 10 gives +20 rather than -340.
			float angle = curAngle - prevAngle;
			if (angle > 180.0f) {
				angle -= 360;
			} else if (angle < -180.0f) {
				angle += 360;
			}
			return angle;
		}
	}

	public static class MathArray {
		public static void SumArray(ref byte[] target, byte[] source) {
			ExtArray.IncreaseLenght(ref target, source.Length-1, true);
			for (int i=0; i < source.Length; i++) {
				// Byte addition wraps past 255, so 200 plus 100 stores 44.
				target[i] += source[i];
			}
		}

		public static void AddToAll(this ushort[] target, int value, bool stayPositive) {
			if (target == null) return;
			for (int i=0; i < target.Length; i++) {
				// The sum is an int so negatives can be clamped; without stayPositive, 5 minus 10
				// casts to 65531, and sums above 65535 also wrap.
				int sum = target[i] + value;
				if (stayPositive && sum < 0) sum = 0;
				target[i] = (ushort)sum;
			}
		}

		public static void AddToAll(this byte[] target, int value, bool stayPositive) {
			if (target == null) return;
			for (int i=0; i < target.Length; i++) {
				int sum = target[i] + value;
				if (stayPositive && sum < 0) sum = 0;
				target[i] = (byte)sum;
			}
		}
	}

	public static class MathByte {
		public static byte Repeat(byte value, byte lenght) {
			return (byte)Mathf.Repeat(value, lenght);
		}
	}

	public static class MathInt {
		public static int Repeat(int value, int lenght) {
			// Mathf.Repeat wraps negatives upward, so -1 with length 5 gives 4; the cast truncates
			// the float result.
			return (int)Mathf.Repeat(value, lenght);
		}
	}

	public static class MathFloat {
		/// <summary>
		/// Maps value from minIn..maxIn onto minOut..maxOut, clamped to the out range: with 0..10
		/// in and 1..-1 out, 2.5 gives 0.5 and 12 gives -1. An empty in range gives minOut.
		/// </summary>
		public static float Normalize(float minOut, float maxOut, float minIn, float maxIn, float value) {
			return Mathf.Lerp(minOut, maxOut, Normalize01(minIn, maxIn, value));
		}

		/// <summary>
		/// Where value sits between min and max, clamped to 0..1: 0.45 in 0.3..0.6 gives 0.5.
		/// </summary>
		public static float Normalize01(float min, float max, float value) {
			return Mathf.InverseLerp(min, max, value);
		}
	}

	public static class MathVector2 {
		public static Vector2 Clamp(Vector2 value, float min=-1, float max=+1){
			// Each axis is clamped on its own, so the result lies in a square, not a circle.
			value.x = Mathf.Clamp(value.x, min, max);
			value.y = Mathf.Clamp(value.y, min, max);
			return value;
		}

		public static Vector2 LerpAngle(Vector2 from, Vector2 to, float t) {
			from.x = Mathf.LerpAngle(from.x, to.x, t);
			from.y = Mathf.LerpAngle(from.y, to.y, t);
			return from;
		}
		
		public static Vector2 SmoothDampAngle(Vector2 current, Vector2 target, ref Vector2 vel, float t) {
			// vel holds per-axis state that the caller must keep and pass back on every call.
			current.x = Mathf.SmoothDampAngle(current.x, target.x, ref vel.x, t);
			current.y = Mathf.SmoothDampAngle(current.y, target.y, ref vel.y, t);
			return current;
		}
	}

	public static class MathVector3 {
		public static Vector3 LerpAngle(Vector3 from, Vector3 to, float t) {
			from.x = Mathf.LerpAngle(from.x, to.x, t);
			from.y = Mathf.LerpAngle(from.y, to.y, t);
			from.z = Mathf.LerpAngle(from.z, to.z, t);
			return from;
		}
	}
}
