// Stand-in for UnityEngine (engine): the math value types (Vector2, Vector3, Vector4, Quaternion, Mathf,
// Color, Rect, Ray, Random, LayerMask, AnimationCurve/Keyframe) with Unity's semantics for the members the
// project calls: Euler angles in degrees applied in Unity's Z, X, Y order, eulerAngles in 0..360, the
// integer Random.Range excluding its upper bound and the float one including it, ToString as "(x, y, z)".
using System;
using System.Globalization;

namespace UnityEngine {
	[Serializable]
	public struct Vector2 : IEquatable<Vector2> {
		public const float kEpsilon = 1E-05f;
		public const float kEpsilonNormalSqrt = 1E-15f;

		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public float sqrMagnitude { get { return x * x + y * y; } }

		public Vector2 normalized {
			get {
				Vector2 v = new Vector2(x, y);
				v.Normalize();
				return v;
			}
		}

		public void Normalize() {
			float mag = magnitude;
			if (mag > kEpsilon) this = this / mag;
			else this = zero;
		}

		public static float SqrMagnitude(Vector2 a) { return a.x * a.x + a.y * a.y; }
		public static float Dot(Vector2 lhs, Vector2 rhs) { return lhs.x * rhs.x + lhs.y * rhs.y; }

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) {
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static Vector2 ClampMagnitude(Vector2 vector, float maxLength) {
			float sqrMag = vector.sqrMagnitude;
			if (sqrMag > maxLength * maxLength) {
				float mag = (float)Math.Sqrt(sqrMag);
				return new Vector2(vector.x / mag * maxLength, vector.y / mag * maxLength);
			}
			return vector;
		}

		/// <summary>Unsigned angle in degrees, 0..180.</summary>
		public static float Angle(Vector2 from, Vector2 to) {
			float denominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (denominator < kEpsilonNormalSqrt) return 0f;
			float dot = Mathf.Clamp(Dot(from, to) / denominator, -1f, 1f);
			return (float)Math.Acos(dot) * Mathf.Rad2Deg;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

		public static bool operator ==(Vector2 lhs, Vector2 rhs) {
			float dx = lhs.x - rhs.x;
			float dy = lhs.y - rhs.y;
			return dx * dx + dy * dy < kEpsilon * kEpsilon;
		}
		public static bool operator !=(Vector2 lhs, Vector2 rhs) { return !(lhs == rhs); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

		public override bool Equals(object other) { return other is Vector2 && Equals((Vector2)other); }
		public bool Equals(Vector2 other) { return x == other.x && y == other.y; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }

		public override string ToString() {
			return "(" + MathFormat.Number(x, "F1") + ", " + MathFormat.Number(y, "F1") + ")";
		}
	}

	[Serializable]
	public struct Vector3 : IEquatable<Vector3> {
		public const float kEpsilon = 1E-05f;

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; this.z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float this[int index] {
			get {
				switch (index) {
					case 0: return x;
					case 1: return y;
					case 2: return z;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
			set {
				switch (index) {
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { return Normalize(this); } }

		public static Vector3 Normalize(Vector3 value) {
			float mag = Magnitude(value);
			if (mag > kEpsilon) return value / mag;
			return zero;
		}

		public static float Magnitude(Vector3 v) { return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z); }
		public static float Dot(Vector3 lhs, Vector3 rhs) { return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z; }

		public static Vector3 Cross(Vector3 lhs, Vector3 rhs) {
			return new Vector3(lhs.y * rhs.z - lhs.z * rhs.y, lhs.z * rhs.x - lhs.x * rhs.z, lhs.x * rhs.y - lhs.y * rhs.x);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) {
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>
		/// Turns the direction spherically and lerps the length, t clamped to 0..1.
		/// </summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			return SlerpUnclamped(a, b, Mathf.Clamp01(t));
		}

		public static Vector3 SlerpUnclamped(Vector3 a, Vector3 b, float t) {
			float lenA = a.magnitude;
			float lenB = b.magnitude;
			if (lenA < kEpsilon || lenB < kEpsilon) return LerpUnclamped(a, b, t);
			Vector3 na = a / lenA;
			Vector3 nb = b / lenB;
			double dot = Math.Max(-1.0, Math.Min(1.0, (double)Dot(na, nb)));
			double theta = Math.Acos(dot);
			float length = lenA + (lenB - lenA) * t;
			if (theta < 1e-6) return LerpUnclamped(na, nb, t).normalized * length;
			Vector3 ortho = nb - na * (float)dot;
			if (ortho.sqrMagnitude < 1e-12f) {
				// Opposite directions: any axis at right angles to a will do.
				ortho = Cross(na, right);
				if (ortho.sqrMagnitude < 1e-6f) ortho = Cross(na, up);
			}
			ortho = ortho.normalized;
			double angle = theta * t;
			Vector3 dir = na * (float)Math.Cos(angle) + ortho * (float)Math.Sin(angle);
			return dir * length;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 delta = target - current;
			float sqrDist = delta.sqrMagnitude;
			if (sqrDist == 0f || (maxDistanceDelta >= 0f && sqrDist <= maxDistanceDelta * maxDistanceDelta)) return target;
			float dist = (float)Math.Sqrt(sqrDist);
			return current + delta / dist * maxDistanceDelta;
		}

		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static bool operator ==(Vector3 lhs, Vector3 rhs) {
			float dx = lhs.x - rhs.x;
			float dy = lhs.y - rhs.y;
			float dz = lhs.z - rhs.z;
			return dx * dx + dy * dy + dz * dz < kEpsilon * kEpsilon;
		}
		public static bool operator !=(Vector3 lhs, Vector3 rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Vector3 && Equals((Vector3)other); }
		public bool Equals(Vector3 other) { return x == other.x && y == other.y && z == other.z; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }

		public override string ToString() {
			return "(" + MathFormat.Number(x, "F1") + ", " + MathFormat.Number(y, "F1")
				+ ", " + MathFormat.Number(z, "F1") + ")";
		}
	}

	[Serializable]
	public struct Vector4 : IEquatable<Vector4> {
		public const float kEpsilon = 1E-05f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static bool operator ==(Vector4 lhs, Vector4 rhs) {
			float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y, dz = lhs.z - rhs.z, dw = lhs.w - rhs.w;
			return dx * dx + dy * dy + dz * dz + dw * dw < kEpsilon * kEpsilon;
		}
		public static bool operator !=(Vector4 lhs, Vector4 rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Vector4 && Equals((Vector4)other); }
		public bool Equals(Vector4 other) { return x == other.x && y == other.y && z == other.z && w == other.w; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

		public override string ToString() {
			return "(" + MathFormat.Number(x, "F1") + ", " + MathFormat.Number(y, "F1") + ", "
				+ MathFormat.Number(z, "F1") + ", " + MathFormat.Number(w, "F1") + ")";
		}
	}

	/// <summary>
	/// Rotation as (x, y, z, w). Euler angles are degrees applied Z first, then X, then Y
	/// (rotation = yaw(Y) * pitch(X) * roll(Z)), as in Unity.
	/// </summary>
	[Serializable]
	public struct Quaternion : IEquatable<Quaternion> {
		public const float kEpsilon = 1E-06f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) {
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
			float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
			float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
			float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
			Vector3 res;
			res.x = (1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z;
			res.y = (xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z;
			res.z = (xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z;
			return res;
		}

		static bool IsEqualUsingDot(float dot) { return dot > 1f - kEpsilon; }

		public static bool operator ==(Quaternion lhs, Quaternion rhs) { return IsEqualUsingDot(Dot(lhs, rhs)); }
		public static bool operator !=(Quaternion lhs, Quaternion rhs) { return !(lhs == rhs); }

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		/// <summary>Angle in degrees between two rotations, 0..180.</summary>
		public static float Angle(Quaternion a, Quaternion b) {
			float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return IsEqualUsingDot(dot) ? 0f : (float)(Math.Acos(dot) * 2.0 * Mathf.Rad2Deg);
		}

		public static Quaternion Inverse(Quaternion rotation) {
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		public static Quaternion Normalize(Quaternion q) {
			float mag = (float)Math.Sqrt(Dot(q, q));
			if (mag < Mathf.Epsilon) return identity;
			return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
		}

		public static Quaternion Euler(float x, float y, float z) {
			double hx = x * Mathf.Deg2Rad * 0.5, hy = y * Mathf.Deg2Rad * 0.5, hz = z * Mathf.Deg2Rad * 0.5;
			double cx = Math.Cos(hx), sx = Math.Sin(hx);
			double cy = Math.Cos(hy), sy = Math.Sin(hy);
			double cz = Math.Cos(hz), sz = Math.Sin(hz);
			// qy * qx * qz
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		/// <summary>Euler angles in degrees, each in 0..360.</summary>
		public Vector3 eulerAngles {
			get { return MakePositive(ToEulerRad(this) * Mathf.Rad2Deg); }
			set { this = Euler(value); }
		}

		static Vector3 ToEulerRad(Quaternion q) {
			double n = (double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w;
			if (n < 1e-20) return Vector3.zero;
			double s = 2.0 / n;
			double x = q.x, y = q.y, z = q.z, w = q.w;
			double m00 = 1 - s * (y * y + z * z);
			double m02 = s * (x * z + w * y);
			double m10 = s * (x * y + w * z);
			double m11 = 1 - s * (x * x + z * z);
			double m12 = s * (y * z - w * x);
			double m20 = s * (x * z - w * y);
			double m22 = 1 - s * (x * x + y * y);
			double ex, ey, ez;
			if (m12 < 0.999999 && m12 > -0.999999) {
				ex = Math.Asin(-m12);
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			} else {
				// Looking straight up or down: roll folds into yaw.
				ex = m12 <= -0.999999 ? Math.PI * 0.5 : -Math.PI * 0.5;
				ey = Math.Atan2(-m20, m00);
				ez = 0;
			}
			return new Vector3((float)ex, (float)ey, (float)ez);
		}

		static Vector3 MakePositive(Vector3 euler) {
			const float negativeFlip = -0.0001f * Mathf.Rad2Deg;
			const float positiveFlip = 360f + negativeFlip;
			for (int i = 0; i < 3; i++) {
				if (euler[i] < negativeFlip) euler[i] += 360f;
				else if (euler[i] > positiveFlip) euler[i] -= 360f;
			}
			return euler;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			float mag = axis.magnitude;
			if (mag < Vector3.kEpsilon) return identity;
			axis /= mag;
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
			Vector3 from = fromDirection.normalized;
			Vector3 to = toDirection.normalized;
			if (from == Vector3.zero || to == Vector3.zero) return identity;
			float dot = Vector3.Dot(from, to);
			if (dot < -0.999999f) {
				Vector3 axis = Vector3.Cross(Vector3.right, from);
				if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, from);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(from, to);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + dot));
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			// A zero forward gives identity silently here; Unity also returns identity but logs
			// that the look rotation viewing vector is zero.
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-10f) return FromToRotation(Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		// Columns of the rotation matrix: the rotated right, up and forward axes.
		static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f) {
			double m00 = r.x, m10 = r.y, m20 = r.z;
			double m01 = u.x, m11 = u.y, m21 = u.z;
			double m02 = f.x, m12 = f.y, m22 = f.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0) {
				double s = Math.Sqrt(trace + 1.0) * 2;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			} else if (m00 > m11 && m00 > m22) {
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			} else if (m11 > m22) {
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			} else {
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			return Normalize(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
		}

		/// <summary>Normalized linear blend along the shorter way, t clamped to 0..1.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }

		public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t) {
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			Quaternion r = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			return Normalize(r);
		}

		public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t) {
			double dot = Dot(a, b);
			if (dot < 0) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			if (dot > 0.9995) return LerpUnclamped(a, b, t);
			double theta = Math.Acos(Math.Min(1.0, dot));
			double sinTheta = Math.Sin(theta);
			double wa = Math.Sin((1 - t) * theta) / sinTheta;
			double wb = Math.Sin(t * theta) / sinTheta;
			return Normalize(new Quaternion(
				(float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb),
				(float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb)));
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
			float angle = Angle(from, to);
			if (angle == 0f) return to;
			return SlerpUnclamped(from, to, Math.Min(1f, maxDegreesDelta / angle));
		}

		public override bool Equals(object other) { return other is Quaternion && Equals((Quaternion)other); }
		public bool Equals(Quaternion other) { return x == other.x && y == other.y && z == other.z && w == other.w; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

		public override string ToString() {
			return "(" + MathFormat.Number(x, "F1") + ", " + MathFormat.Number(y, "F1") + ", "
				+ MathFormat.Number(z, "F1") + ", " + MathFormat.Number(w, "F1") + ")";
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }

		public static float Min(float a, float b) { return a < b ? a : b; }

		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		/// <summary>1 for zero and positive values, -1 for negative ones.</summary>
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		// Rounding to a whole number goes to the even neighbour at .5, as System.Math.Round does.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static float Clamp(float value, float min, float max) {
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}

		public static int Clamp(int value, int min, int max) {
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}

		public static float Clamp01(float value) {
			if (value < 0f) return 0f;
			if (value > 1f) return 1f;
			return value;
		}

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }

		/// <summary>Lerp between angles in degrees, the shorter way round.</summary>
		public static float LerpAngle(float a, float b, float t) {
			float delta = Repeat(b - a, 360f);
			if (delta > 180f) delta -= 360f;
			return a + delta * Clamp01(t);
		}

		public static float InverseLerp(float a, float b, float value) {
			if (a != b) return Clamp01((value - a) / (b - a));
			return 0f;
		}

		/// <summary>Wraps t into 0..length; negatives wrap too.</summary>
		public static float Repeat(float t, float length) {
			return Clamp(t - Floor(t / length) * length, 0f, length);
		}

		/// <summary>Shortest difference from current to target in degrees, -180..180.</summary>
		public static float DeltaAngle(float current, float target) {
			float delta = Repeat(target - current, 360f);
			if (delta > 180f) delta -= 360f;
			return delta;
		}

		public static float MoveTowards(float current, float target, float maxDelta) {
			if (Abs(target - current) <= maxDelta) return target;
			return current + Sign(target - current) * maxDelta;
		}

		public static bool Approximately(float a, float b) {
			return Abs(b - a) < Max(1E-06f * Max(Abs(a), Abs(b)), Epsilon * 8f);
		}

		/// <summary>
		/// Critically damped spring towards target: reaches it in about smoothTime and never
		/// overshoots it.
		/// </summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime) {
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float originalTo = target;
			float maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (originalTo - current > 0f == output > originalTo) {
				output = originalTo;
				currentVelocity = (output - originalTo) / deltaTime;
			}
			return output;
		}

		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime) {
			target = current + DeltaAngle(current, target);
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
		}
	}

	[Serializable]
	public struct Color : IEquatable<Color> {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }

		public static Color operator *(Color a, float b) { return new Color(a.r * b, a.g * b, a.b * b, a.a * b); }
		public static Color operator /(Color a, float b) { return new Color(a.r / b, a.g / b, a.b / b, a.a / b); }

		public static bool operator ==(Color lhs, Color rhs) {
			float dr = lhs.r - rhs.r, dg = lhs.g - rhs.g, db = lhs.b - rhs.b, da = lhs.a - rhs.a;
			return dr * dr + dg * dg + db * db + da * da < Vector4.kEpsilon * Vector4.kEpsilon;
		}
		public static bool operator !=(Color lhs, Color rhs) { return !(lhs == rhs); }

		/// <summary>Channel-wise blend, t clamped to 0..1.</summary>
		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		/// <summary>Hue, saturation and value, each in 0..1 (alpha is ignored).</summary>
		public static void RGBToHSV(Color rgbColor, out float H, out float S, out float V) {
			if (rgbColor.b > rgbColor.g && rgbColor.b > rgbColor.r) RGBToHSVHelper(4f, rgbColor.b, rgbColor.r, rgbColor.g, out H, out S, out V);
			else if (rgbColor.g > rgbColor.r) RGBToHSVHelper(2f, rgbColor.g, rgbColor.b, rgbColor.r, out H, out S, out V);
			else RGBToHSVHelper(0f, rgbColor.r, rgbColor.g, rgbColor.b, out H, out S, out V);
		}

		// The dominant channel picks the 120-degree sector (offset in sixths of the circle).
		static void RGBToHSVHelper(float offset, float dominant, float colorOne, float colorTwo, out float H, out float S, out float V) {
			V = dominant;
			if (V != 0f) {
				float small = colorOne > colorTwo ? colorTwo : colorOne;
				float diff = V - small;
				if (diff != 0f) {
					S = diff / V;
					H = offset + (colorOne - colorTwo) / diff;
				} else {
					S = 0f;
					H = offset + (colorOne - colorTwo);
				}
				H /= 6f;
				if (H < 0f) H += 1f;
			} else {
				S = 0f;
				H = 0f;
			}
		}

		/// <summary>Opaque color from hue, saturation and value in 0..1; without hdr the channels are clamped to 0..1.</summary>
		public static Color HSVToRGB(float H, float S, float V, bool hdr) {
			Color result = white;
			if (S == 0f) {
				result.r = V;
				result.g = V;
				result.b = V;
			} else if (V == 0f) {
				result.r = 0f;
				result.g = 0f;
				result.b = 0f;
			} else {
				float h6 = H * 6f;
				int sector = (int)Math.Floor(h6);
				float f = h6 - sector;
				float p = V * (1f - S);
				float q = V * (1f - S * f);
				float t = V * (1f - S * (1f - f));
				switch (sector) {
					case -1: result.r = V; result.g = p; result.b = q; break;
					case 0: result.r = V; result.g = t; result.b = p; break;
					case 1: result.r = q; result.g = V; result.b = p; break;
					case 2: result.r = p; result.g = V; result.b = t; break;
					case 3: result.r = p; result.g = q; result.b = V; break;
					case 4: result.r = t; result.g = p; result.b = V; break;
					case 5: result.r = V; result.g = p; result.b = q; break;
					case 6: result.r = V; result.g = t; result.b = p; break;
				}
				if (!hdr) {
					result.r = Mathf.Clamp01(result.r);
					result.g = Mathf.Clamp01(result.g);
					result.b = Mathf.Clamp01(result.b);
				}
			}
			return result;
		}

		public override bool Equals(object other) { return other is Color && Equals((Color)other); }
		public bool Equals(Color other) { return r == other.r && g == other.g && b == other.b && a == other.a; }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }

		public override string ToString() {
			return "RGBA(" + MathFormat.Number(r, "F3") + ", " + MathFormat.Number(g, "F3") + ", "
				+ MathFormat.Number(b, "F3") + ", " + MathFormat.Number(a, "F3") + ")";
		}
	}

	[Serializable]
	public struct Rect : IEquatable<Rect> {
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
		public float xMax { get { return m_XMin + m_Width; } }
		public float yMax { get { return m_YMin + m_Height; } }

		public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
		public bool Equals(Rect other) { return m_XMin == other.m_XMin && m_YMin == other.m_YMin && m_Width == other.m_Width && m_Height == other.m_Height; }
		public override int GetHashCode() { return m_XMin.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_YMin.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1); }

		public override string ToString() {
			return "(x:" + MathFormat.Number(x, "F2") + ", y:" + MathFormat.Number(y, "F2")
				+ ", width:" + MathFormat.Number(width, "F2") + ", height:" + MathFormat.Number(height, "F2") + ")";
		}
	}

	public struct Ray {
		Vector3 m_Origin;
		Vector3 m_Direction;

		/// <summary>The direction is stored normalized.</summary>
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public override string ToString() { return "Origin: " + m_Origin.ToString() + ", Dir: " + m_Direction.ToString(); }
	}

	/// <summary>
	/// Unity's global random generator over a System.Random. The start seed is fixed (0) so runs
	/// repeat; InitState reseeds it.
	/// </summary>
	public static class Random {
		/// <summary>
		/// Values come from System.Random, so a given seed yields different numbers than in Unity,
		/// which uses its own xorshift generator and seeds it afresh at startup, so runs there do
		/// not repeat as they do here from the fixed seed 0.
		/// </summary>
		static System.Random generator = new System.Random(0);

		public static void InitState(int seed) { generator = new System.Random(seed); }

		/// <summary>0..1, both ends included.</summary>
		public static float value { get { return generator.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

		/// <summary>min..max, both ends included.</summary>
		public static float Range(float minInclusive, float maxInclusive) {
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		/// <summary>min..max-1; returns min when both are equal; with max below min gives max+1..min.</summary>
		public static int Range(int minInclusive, int maxExclusive) {
			if (minInclusive == maxExclusive) return minInclusive;
			if (minInclusive < maxExclusive) return minInclusive + (int)(generator.NextInt64((long)maxExclusive - minInclusive));
			return minInclusive - (int)(generator.NextInt64((long)minInclusive - maxExclusive));
		}

		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f) return p;
				}
			}
		}
	}

	/// <summary>
	/// A bit mask of layers (bit n for layer n).
	/// </summary>
	[Serializable]
	public struct LayerMask {
		int m_Mask;

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask mask; mask.m_Mask = intVal; return mask; }
	}

	[Serializable]
	public struct Keyframe {
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	/// <summary>
	/// Keys sorted by time, evaluated as cubic Hermite segments from the keys' tangents (an infinite
	/// tangent holds the value, as a stepped key does); outside the keys the end values hold.
	/// </summary>
	[Serializable]
	public class AnimationCurve {
		[SerializeField] Keyframe[] m_Keys;

		public AnimationCurve() { m_Keys = new Keyframe[0]; }
		public AnimationCurve(params Keyframe[] keys) {
			// Stable sort by time.
			Keyframe[] sorted = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
			int[] order = new int[sorted.Length];
			for (int i = 0; i < order.Length; i++) order[i] = i;
			Array.Sort(order, (p, q) => sorted[p].time != sorted[q].time ? sorted[p].time.CompareTo(sorted[q].time) : p.CompareTo(q));
			m_Keys = new Keyframe[sorted.Length];
			for (int i = 0; i < order.Length; i++) m_Keys[i] = sorted[order[i]];
		}

		/// <summary>A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).</summary>
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
			float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}

		public float Evaluate(float time) {
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			if (n == 1 || time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 0;
			while (i < n - 2 && time >= m_Keys[i + 1].time) i++;
			Keyframe k0 = m_Keys[i];
			Keyframe k1 = m_Keys[i + 1];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float t = (time - k0.time) / dt;
			float t2 = t * t;
			float t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}
	}

	// Numbers print as Unity's Mono runtime prints them: invariant digits, a float first taken to
	// 7 significant digits and then rounded half away from zero (1.25 gives "1.3"), and no minus
	// sign on a value that rounds to zero ("0.0", not "-0.0").
	static class MathFormat {
		public static string Number(float value, string format) {
			int digits;
			if (format != null && format.Length > 1 && (format[0] == 'F' || format[0] == 'f') && int.TryParse(format.Substring(1), out digits)
				&& !float.IsNaN(value) && !float.IsInfinity(value) && Math.Abs(value) < 1e27f) {
				decimal d = Math.Round((decimal)value, Math.Min(digits, 28), MidpointRounding.AwayFromZero);
				if (d == 0m) d = 0m;
				string text = d.ToString(format, CultureInfo.InvariantCulture);
				if (text[0] == '-' && text.Trim('-', '0', '.') == string.Empty) text = text.Substring(1);
				return text;
			}
			return value.ToString(format, CultureInfo.InvariantCulture);
		}
	}
}
