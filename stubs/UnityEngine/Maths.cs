// Stand-in for Unity's maths types (Mathf, vectors, Quaternion, Matrix4x4, Color, Rect, Bounds, Ray, Plane,
// Random, LayerMask). Part of the UnityEngine stand-in: there is no engine here, these are plain .NET
// implementations following Unity's documented semantics (left-handed, Y up, degrees in Euler APIs,
// ZXY Euler order, float precision).
using System;
using System.Globalization;

namespace UnityEngine
{
	public static partial class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Abs(float f) { return Math.Abs(f); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int Min(params int[] values)
		{
			if (values == null || values.Length == 0) return 0;
			int m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
			return m;
		}

		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}
		public static int Clamp(int value, int min, int max)
		{
			if (value < min) value = min;
			else if (value > max) value = max;
			return value;
		}
		public static float Clamp01(float value)
		{
			if (value < 0f) return 0f;
			if (value > 1f) return 1f;
			return value;
		}

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		// Critically damped spring (closed-form approximation of exp(-omega*dt)).

		public static float Repeat(float t, float length)
		{
			return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
		}

		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Log10(float f) { return (float)Math.Log10(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		// Unity rounds halves to even, like Math.Round.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		// Classic 2D gradient noise over a fixed permutation table, mapped to [0,1].

	}

	public partial struct Vector2 : IEquatable<Vector2>, IFormattable
	{
		public const float kEpsilon = 0.00001f;

		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }

		public void Set(float newX, float newY) { x = newX; y = newY; }

		public static bool operator ==(Vector2 lhs, Vector2 rhs)
		{
			float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y;
			return dx * dx + dy * dy < kEpsilon * kEpsilon;
		}
		public static bool operator !=(Vector2 lhs, Vector2 rhs) { return !(lhs == rhs); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

		public override bool Equals(object other) { return other is Vector2 && Equals((Vector2)other); }
		public bool Equals(Vector2 other) { return x == other.x && y == other.y; }
		public override int GetHashCode() { return HashCode.Combine(x, y); }

		public override string ToString() { return ToString("F1", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (string.IsNullOrEmpty(format)) format = "F1";
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			return "(" + x.ToString(format, formatProvider) + ", " + y.ToString(format, formatProvider) + ")";
		}
	}

	public partial struct Vector3 : IEquatable<Vector3>, IFormattable
	{
		public const float kEpsilon = 0.00001f;
		public const float kEpsilonNormalSqrt = 1e-15f;

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { return Normalize(this); } }

		public static Vector3 Normalize(Vector3 value)
		{
			float mag = value.magnitude;
			if (mag > kEpsilon) return value / mag;
			return zero;
		}
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Dot(Vector3 lhs, Vector3 rhs) { return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z; }
		public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
		{
			return new Vector3(
				lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.x * rhs.y - lhs.y * rhs.x);
		}
		public static float Distance(Vector3 a, Vector3 b)
		{
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		public static float Angle(Vector3 from, Vector3 to)
		{
			float denominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (denominator < kEpsilonNormalSqrt) return 0f;
			float dot = Mathf.Clamp(Dot(from, to) / denominator, -1f, 1f);
			return (float)Math.Acos(dot) * Mathf.Rad2Deg;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		// An axis perpendicular to the (unit) vector v.

		// Rotates the unit vector 'from' towards the unit vector 'to' (angle between them = 'angle' radians) by 'delta' radians.

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static bool operator ==(Vector3 lhs, Vector3 rhs)
		{
			float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y, dz = lhs.z - rhs.z;
			return dx * dx + dy * dy + dz * dz < kEpsilon * kEpsilon;
		}
		public static bool operator !=(Vector3 lhs, Vector3 rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Vector3 && Equals((Vector3)other); }
		public bool Equals(Vector3 other) { return x == other.x && y == other.y && z == other.z; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }

		public override string ToString() { return ToString("F1", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (string.IsNullOrEmpty(format)) format = "F1";
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			return "(" + x.ToString(format, formatProvider) + ", " + y.ToString(format, formatProvider) + ", " + z.ToString(format, formatProvider) + ")";
		}
	}

	public partial struct Vector4 : IEquatable<Vector4>, IFormattable
	{
		public const float kEpsilon = 0.00001f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static bool operator ==(Vector4 lhs, Vector4 rhs)
		{
			float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y, dz = lhs.z - rhs.z, dw = lhs.w - rhs.w;
			return dx * dx + dy * dy + dz * dz + dw * dw < kEpsilon * kEpsilon;
		}
		public static bool operator !=(Vector4 lhs, Vector4 rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Vector4 && Equals((Vector4)other); }
		public bool Equals(Vector4 other) { return x == other.x && y == other.y && z == other.z && w == other.w; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }

		public override string ToString() { return ToString("F1", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (string.IsNullOrEmpty(format)) format = "F1";
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			return "(" + x.ToString(format, formatProvider) + ", " + y.ToString(format, formatProvider) + ", "
				+ z.ToString(format, formatProvider) + ", " + w.ToString(format, formatProvider) + ")";
		}
	}

	public partial struct Quaternion : IEquatable<Quaternion>, IFormattable
	{
		public const float kEpsilon = 0.000001f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles
		{
			get { return ToEulerDegrees(this); }
			set { this = Euler(value); }
		}

		public static Quaternion Normalize(Quaternion q)
		{
			float mag = (float)Math.Sqrt(Dot(q, q));
			if (mag < Mathf.Epsilon) return identity;
			return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
		}

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		static bool IsEqualUsingDot(float dot) { return dot > 1f - kEpsilon; }

		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return IsEqualUsingDot(dot) ? 0f : (float)Math.Acos(dot) * 2f * Mathf.Rad2Deg;
		}

		// Unity applies Euler rotations in Z, X, Y order: q = qY * qX * qZ.
		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * (Math.PI / 360.0), hy = y * (Math.PI / 360.0), hz = z * (Math.PI / 360.0);
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		static float Wrap360(double degrees)
		{
			float a = (float)(degrees % 360.0);
			if (a < 0f) a += 360f;
			if (a >= 360f) a -= 360f;
			if (a == 0f) a = 0f; // no negative zero
			return a;
		}

		static Vector3 ToEulerDegrees(Quaternion q)
		{
			double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
			double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			if (n < 1e-20) return Vector3.zero;
			qx /= n; qy /= n; qz /= n; qw /= n;
			// rotation matrix entries needed for R = Ry * Rx * Rz
			double m12 = 2.0 * (qy * qz - qw * qx);
			double sinX = Math.Max(-1.0, Math.Min(1.0, -m12));
			double ex, ey, ez;
			if (Math.Abs(sinX) < 0.999999)
			{
				ex = Math.Asin(sinX);
				ey = Math.Atan2(2.0 * (qx * qz + qw * qy), 1.0 - 2.0 * (qx * qx + qy * qy));
				ez = Math.Atan2(2.0 * (qx * qy + qw * qz), 1.0 - 2.0 * (qx * qx + qz * qz));
			}
			else
			{
				// gimbal lock: put all the yaw into Y
				ex = sinX > 0 ? Math.PI * 0.5 : -Math.PI * 0.5;
				ey = Math.Atan2(-2.0 * (qx * qz - qw * qy), 1.0 - 2.0 * (qy * qy + qz * qz));
				ez = 0.0;
			}
			const double r2d = 180.0 / Math.PI;
			return new Vector3(Wrap360(ex * r2d), Wrap360(ey * r2d), Wrap360(ez * r2d));
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double ax = axis.x, ay = axis.y, az = axis.z;
			double mag = Math.Sqrt(ax * ax + ay * ay + az * az);
			if (mag < 1e-12) return identity;
			double half = angle * (Math.PI / 360.0);
			double s = Math.Sin(half) / mag;
			return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(half));
		}

		// Rotation whose columns are the given orthonormal axes.
		internal static Quaternion FromAxes(Vector3 right, Vector3 up, Vector3 forward)
		{
			double m00 = right.x, m10 = right.y, m20 = right.z;
			double m01 = up.x, m11 = up.y, m21 = up.z;
			double m02 = forward.x, m12 = forward.y, m22 = forward.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0.0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			// A zero forward returns identity silently here, while Unity also returns identity but
			// logs that the look rotation viewing vector is zero.
			if (forward.sqrMagnitude < 1e-12f) return identity;
			Vector3 f = Vector3.Normalize(forward);
			if (f.sqrMagnitude < 0.5f) f = forward / forward.magnitude;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-12f) return FromToRotation(Vector3.forward, f);
			r = r / r.magnitude;
			Vector3 u = Vector3.Cross(f, r);
			return FromAxes(r, u, f);
		}

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			float magA = fromDirection.magnitude, magB = toDirection.magnitude;
			if (magA < 1e-6f || magB < 1e-6f) return identity;
			Vector3 a = fromDirection / magA, b = toDirection / magB;
			float d = Vector3.Dot(a, b);
			if (d >= 1f - 1e-6f) return identity;
			if (d <= -1f + 1e-6f)
			{
				Vector3 axis = Vector3.Cross(a, Vector3.right);
				if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(a, Vector3.up);
				axis = axis.normalized;
				return new Quaternion(axis.x, axis.y, axis.z, 0f);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			float n = Dot(rotation, rotation);
			if (n < Mathf.Epsilon) return identity;
			return new Quaternion(-rotation.x / n, -rotation.y / n, -rotation.z / n, rotation.w / n);
		}

		public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			double ax = a.x, ay = a.y, az = a.z, aw = a.w;
			double bx = b.x, by = b.y, bz = b.z, bw = b.w;
			double dot = ax * bx + ay * by + az * bz + aw * bw;
			if (dot < 0.0) { bx = -bx; by = -by; bz = -bz; bw = -bw; dot = -dot; }
			double wa, wb;
			if (dot > 0.9995)
			{
				wa = 1.0 - t;
				wb = t;
			}
			else
			{
				double theta = Math.Acos(Math.Min(dot, 1.0));
				double sinTheta = Math.Sin(theta);
				wa = Math.Sin((1.0 - t) * theta) / sinTheta;
				wb = Math.Sin(t * theta) / sinTheta;
			}
			Quaternion r = new Quaternion((float)(ax * wa + bx * wb), (float)(ay * wa + by * wb), (float)(az * wa + bz * wb), (float)(aw * wa + bw * wb));
			return Normalize(r);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
		public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			float s = 1f - t;
			return Normalize(new Quaternion(a.x * s + b.x * t, a.y * s + b.y * t, a.z * s + b.z * t, a.w * s + b.w * t));
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			if (angle == 0f) return to;
			return SlerpUnclamped(from, to, Math.Min(1f, maxDegreesDelta / angle));
		}

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			// v' = v + w*t + q x t, with t = 2 * (q x v)
			float qx = rotation.x, qy = rotation.y, qz = rotation.z, qw = rotation.w;
			float tx = 2f * (qy * point.z - qz * point.y);
			float ty = 2f * (qz * point.x - qx * point.z);
			float tz = 2f * (qx * point.y - qy * point.x);
			return new Vector3(
				point.x + qw * tx + (qy * tz - qz * ty),
				point.y + qw * ty + (qz * tx - qx * tz),
				point.z + qw * tz + (qx * ty - qy * tx));
		}

		public static bool operator ==(Quaternion lhs, Quaternion rhs) { return IsEqualUsingDot(Dot(lhs, rhs)); }
		public static bool operator !=(Quaternion lhs, Quaternion rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Quaternion && Equals((Quaternion)other); }
		public bool Equals(Quaternion other) { return x == other.x && y == other.y && z == other.z && w == other.w; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }

		public override string ToString() { return ToString("F1", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (string.IsNullOrEmpty(format)) format = "F1";
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			return "(" + x.ToString(format, formatProvider) + ", " + y.ToString(format, formatProvider) + ", "
				+ z.ToString(format, formatProvider) + ", " + w.ToString(format, formatProvider) + ")";
		}
	}

	public partial struct Color : IEquatable<Color>, IFormattable
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

		public static Color operator *(Color a, float b) { return new Color(a.r * b, a.g * b, a.b * b, a.a * b); }
		public static Color operator /(Color a, float b) { return new Color(a.r / b, a.g / b, a.b / b, a.a / b); }

		public static bool operator ==(Color lhs, Color rhs) { return (Vector4)lhs == (Vector4)rhs; }
		public static bool operator !=(Color lhs, Color rhs) { return !(lhs == rhs); }

		public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }

		public override bool Equals(object other) { return other is Color && Equals((Color)other); }
		public bool Equals(Color other) { return r == other.r && g == other.g && b == other.b && a == other.a; }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }

		public override string ToString() { return ToString("F3", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (string.IsNullOrEmpty(format)) format = "F3";
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			return "RGBA(" + r.ToString(format, formatProvider) + ", " + g.ToString(format, formatProvider) + ", "
				+ b.ToString(format, formatProvider) + ", " + a.ToString(format, formatProvider) + ")";
		}
	}

	public partial struct Color32 : IEquatable<Color32>, IFormattable
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }

		public static implicit operator Color32(Color c) { return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a)); }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

		public override bool Equals(object other) { return other is Color32 && Equals((Color32)other); }
		public bool Equals(Color32 other) { return r == other.r && g == other.g && b == other.b && a == other.a; }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }

		public override string ToString() { return ToString(null, CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			return "RGBA(" + r.ToString(format, formatProvider) + ", " + g.ToString(format, formatProvider) + ", "
				+ b.ToString(format, formatProvider) + ", " + a.ToString(format, formatProvider) + ")";
		}
	}

	public static partial class ColorUtility
	{
		static readonly System.Collections.Generic.Dictionary<string, uint> s_Named =
			new System.Collections.Generic.Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase)
			{
				{ "red", 0xFF0000FFu },
				{ "cyan", 0x00FFFFFFu },
				{ "blue", 0x0000FFFFu },
				{ "darkblue", 0x0000A0FFu },
				{ "lightblue", 0xADD8E6FFu },
				{ "purple", 0x800080FFu },
				{ "yellow", 0xFFFF00FFu },
				{ "lime", 0x00FF00FFu },
				{ "fuchsia", 0xFF00FFFFu },
				{ "white", 0xFFFFFFFFu },
				{ "silver", 0xC0C0C0FFu },
				{ "grey", 0x808080FFu },
				{ "gray", 0x808080FFu },
				{ "black", 0x000000FFu },
				{ "orange", 0xFFA500FFu },
				{ "brown", 0xA52A2AFFu },
				{ "maroon", 0x800000FFu },
				{ "green", 0x008000FFu },
				{ "olive", 0x808000FFu },
				{ "navy", 0x000080FFu },
				{ "teal", 0x008080FFu },
				{ "aqua", 0x00FFFFFFu },
				{ "magenta", 0xFF00FFFFu },
			};

		static int HexDigit(char c)
		{
			if (c >= '0' && c <= '9') return c - '0';
			if (c >= 'a' && c <= 'f') return c - 'a' + 10;
			if (c >= 'A' && c <= 'F') return c - 'A' + 10;
			return -1;
		}

		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = new Color(1f, 1f, 1f, 1f);
			if (string.IsNullOrEmpty(htmlString)) return false;
			string s = htmlString.Trim();
			uint rgba;
			if (s.Length > 0 && s[0] == '#')
			{
				string hex = s.Substring(1);
				int[] d = new int[hex.Length];
				for (int i = 0; i < hex.Length; i++)
				{
					d[i] = HexDigit(hex[i]);
					if (d[i] < 0) return false;
				}
				switch (hex.Length)
				{
					case 3:
						rgba = (uint)((d[0] * 17) << 24 | (d[1] * 17) << 16 | (d[2] * 17) << 8 | 0xFF);
						break;
					case 4:
						rgba = (uint)((d[0] * 17) << 24 | (d[1] * 17) << 16 | (d[2] * 17) << 8 | (d[3] * 17));
						break;
					case 6:
						rgba = 0xFFu;
						for (int i = 0; i < 6; i++) rgba |= (uint)d[i] << (28 - 4 * i);
						break;
					case 8:
						rgba = 0u;
						for (int i = 0; i < 8; i++) rgba |= (uint)d[i] << (28 - 4 * i);
						break;
					default:
						return false;
				}
			}
			else if (!s_Named.TryGetValue(s, out rgba))
			{
				return false;
			}
			color = new Color32((byte)(rgba >> 24), (byte)(rgba >> 16), (byte)(rgba >> 8), (byte)rgba);
			return true;
		}

		public static string ToHtmlStringRGB(Color color)
		{
			Color32 c = color;
			return c.r.ToString("X2", CultureInfo.InvariantCulture) + c.g.ToString("X2", CultureInfo.InvariantCulture) + c.b.ToString("X2", CultureInfo.InvariantCulture);
		}
	}

	public partial struct Rect : IEquatable<Rect>, IFormattable
	{
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		public float xMin
		{
			get { return m_XMin; }
			set { float oldXMax = xMax; m_XMin = value; m_Width = oldXMax - m_XMin; }
		}
		public float yMin
		{
			get { return m_YMin; }
			set { float oldYMax = yMax; m_YMin = value; m_Height = oldYMax - m_YMin; }
		}
		public float xMax { get { return m_Width + m_XMin; } set { m_Width = value - m_XMin; } }
		public float yMax { get { return m_Height + m_YMin; } set { m_Height = value - m_YMin; } }

		public static bool operator ==(Rect lhs, Rect rhs)
		{
			return lhs.m_XMin == rhs.m_XMin && lhs.m_YMin == rhs.m_YMin && lhs.m_Width == rhs.m_Width && lhs.m_Height == rhs.m_Height;
		}
		public static bool operator !=(Rect lhs, Rect rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
		public bool Equals(Rect other) { return m_XMin.Equals(other.m_XMin) && m_YMin.Equals(other.m_YMin) && m_Width.Equals(other.m_Width) && m_Height.Equals(other.m_Height); }
		public override int GetHashCode() { return HashCode.Combine(m_XMin, m_YMin, m_Width, m_Height); }

		public override string ToString() { return ToString("F2", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (string.IsNullOrEmpty(format)) format = "F2";
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			return "(x:" + m_XMin.ToString(format, formatProvider) + ", y:" + m_YMin.ToString(format, formatProvider)
				+ ", width:" + m_Width.ToString(format, formatProvider) + ", height:" + m_Height.ToString(format, formatProvider) + ")";
		}
	}

	public partial struct Ray : IFormattable
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public override string ToString() { return ToString("F2", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return "Origin: " + m_Origin.ToString(format, formatProvider) + ", Dir: " + m_Direction.ToString(format, formatProvider);
		}
	}

	public static partial class Random
	{
		/// <summary>
		/// The lock lets any thread draw numbers in this stub, while Unity's Random may be called
		/// only from the main thread and throws elsewhere.
		/// </summary>
		static readonly object s_Lock = new object();
		static int s_Seed = Environment.TickCount;
		static global::System.Random s_Rng = new global::System.Random(s_Seed);

		static double NextDouble()
		{
			lock (s_Lock) return s_Rng.NextDouble();
		}

		// [0,1] inclusive
		public static float value
		{
			get
			{
				lock (s_Lock) return (float)(s_Rng.Next() / (double)(int.MaxValue - 1));
			}
		}

		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		// max is exclusive; with min > max the result lies in (max, min].
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive == maxExclusive) return minInclusive;
			lock (s_Lock)
			{
				if (minInclusive < maxExclusive) return s_Rng.Next(minInclusive, maxExclusive);
				return (int)(minInclusive - (long)s_Rng.Next(0, (int)Math.Min(int.MaxValue, (long)minInclusive - maxExclusive)));
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				double z = 2.0 * NextDouble() - 1.0;
				double phi = 2.0 * Math.PI * NextDouble();
				double r = Math.Sqrt(Math.Max(0.0, 1.0 - z * z));
				return new Vector3((float)(r * Math.Cos(phi)), (float)(r * Math.Sin(phi)), (float)z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				double radius = Math.Pow(NextDouble(), 1.0 / 3.0);
				return onUnitSphere * (float)radius;
			}
		}

		// uniformly distributed rotation

	}

	public partial struct LayerMask
	{
		int m_Mask;

		// Layer names; index is the layer number. Built-in names follow Unity, the rest can be set by the host.

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public override string ToString() { return m_Mask.ToString(CultureInfo.InvariantCulture); }
	}
}
