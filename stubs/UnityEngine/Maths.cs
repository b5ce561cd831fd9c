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
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Min(params float[] values)
		{
			if (values == null || values.Length == 0) return 0f;
			float m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
			return m;
		}
		public static int Min(params int[] values)
		{
			if (values == null || values.Length == 0) return 0;
			int m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
			return m;
		}

		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Max(params float[] values)
		{
			if (values == null || values.Length == 0) return 0f;
			float m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
			return m;
		}
		public static int Max(params int[] values)
		{
			if (values == null || values.Length == 0) return 0;
			int m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
			return m;
		}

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
		public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360f);
			if (delta > 180f) delta -= 360f;
			return a + delta * Clamp01(t);
		}
		public static float InverseLerp(float a, float b, float value)
		{
			if (a != b) return Clamp01((value - a) / (b - a));
			return 0f;
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta) return target;
			return current + Sign(target - current) * maxDelta;
		}
		public static float MoveTowardsAngle(float current, float target, float maxDelta)
		{
			float delta = DeltaAngle(current, target);
			if (-maxDelta < delta && delta < maxDelta) return target;
			target = current + delta;
			return MoveTowards(current, target, maxDelta);
		}
		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360f);
			if (delta > 180f) delta -= 360f;
			return delta;
		}

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
		}
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}
		// Critically damped spring (closed-form approximation of exp(-omega*dt)).
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float goal = target;
			float maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			float result = target + (change + temp) * decay;
			// never overshoot the goal
			if (goal - current > 0f == result > goal)
			{
				result = goal;
				currentVelocity = deltaTime > 0f ? (result - goal) / deltaTime : 0f;
			}
			return result;
		}
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
		{
			return SmoothDampAngle(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
		}
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
		{
			return SmoothDampAngle(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			target = current + DeltaAngle(current, target);
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, deltaTime);
		}

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}

		public static float Repeat(float t, float length)
		{
			return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
		}
		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Math.Abs(t - length);
		}

		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Exp(float power) { return (float)Math.Exp(power); }
		public static float Log(float f) { return (float)Math.Log(f); }
		public static float Log(float f, float p) { return (float)Math.Log(f, p); }
		public static float Log10(float f) { return (float)Math.Log10(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		// Unity rounds halves to even, like Math.Round.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(0.000001f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
		}

		public static bool IsPowerOfTwo(int value) { return (value & (value - 1)) == 0; }
		public static int NextPowerOfTwo(int value)
		{
			value -= 1;
			value |= value >> 16;
			value |= value >> 8;
			value |= value >> 4;
			value |= value >> 2;
			value |= value >> 1;
			return value + 1;
		}
		public static int ClosestPowerOfTwo(int value)
		{
			int next = NextPowerOfTwo(value);
			int prev = next >> 1;
			return value - prev < next - value ? prev : next;
		}

		public static float GammaToLinearSpace(float value)
		{
			if (value <= 0.04045f) return value / 12.92f;
			return (float)Math.Pow((value + 0.055) / 1.055, 2.4);
		}
		public static float LinearToGammaSpace(float value)
		{
			if (value <= 0f) return 0f;
			if (value <= 0.0031308f) return value * 12.92f;
			return (float)(1.055 * Math.Pow(value, 1.0 / 2.4) - 0.055);
		}

		// Classic 2D gradient noise over a fixed permutation table, mapped to [0,1].
		static readonly int[] s_Perm = BuildPermutation();

		static int[] BuildPermutation()
		{
			int[] p = new int[256];
			for (int i = 0; i < 256; i++) p[i] = i;
			uint s = 0x2545F491u;
			for (int i = 255; i > 0; i--)
			{
				s ^= s << 13; s ^= s >> 17; s ^= s << 5;
				int j = (int)(s % (uint)(i + 1));
				int tmp = p[i]; p[i] = p[j]; p[j] = tmp;
			}
			int[] perm = new int[512];
			for (int i = 0; i < 512; i++) perm[i] = p[i & 255];
			return perm;
		}

		static float NoiseFade(float t) { return t * t * t * (t * (t * 6f - 15f) + 10f); }

		static float NoiseGrad(int hash, float x, float y)
		{
			switch (hash & 7)
			{
				case 0: return x + y;
				case 1: return -x + y;
				case 2: return x - y;
				case 3: return -x - y;
				case 4: return x;
				case 5: return -x;
				case 6: return y;
				default: return -y;
			}
		}

		public static float PerlinNoise(float x, float y)
		{
			if (float.IsNaN(x) || float.IsNaN(y) || float.IsInfinity(x) || float.IsInfinity(y)) return 0f;
			double fx = Math.Floor(x), fy = Math.Floor(y);
			int xi = (int)(long)fx & 255;
			int yi = (int)(long)fy & 255;
			float xf = (float)(x - fx);
			float yf = (float)(y - fy);
			float u = NoiseFade(xf);
			float v = NoiseFade(yf);
			int aa = s_Perm[s_Perm[xi] + yi];
			int ab = s_Perm[s_Perm[xi] + yi + 1];
			int ba = s_Perm[s_Perm[xi + 1] + yi];
			int bb = s_Perm[s_Perm[xi + 1] + yi + 1];
			float x1 = LerpUnclamped(NoiseGrad(aa, xf, yf), NoiseGrad(ba, xf - 1f, yf), u);
			float x2 = LerpUnclamped(NoiseGrad(ab, xf, yf - 1f), NoiseGrad(bb, xf - 1f, yf - 1f), u);
			float n = LerpUnclamped(x1, x2, v);
			return Clamp01(0.5f + n * 0.5f);
		}
	}

	public partial struct Vector2 : IEquatable<Vector2>, IFormattable
	{
		public const float kEpsilon = 0.00001f;
		public const float kEpsilonNormalSqrt = 1e-15f;

		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					default: throw new IndexOutOfRangeException("Invalid Vector2 index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector2 index!");
				}
			}
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 down { get { return new Vector2(0f, -1f); } }
		public static Vector2 left { get { return new Vector2(-1f, 0f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }
		public static Vector2 positiveInfinity { get { return new Vector2(float.PositiveInfinity, float.PositiveInfinity); } }
		public static Vector2 negativeInfinity { get { return new Vector2(float.NegativeInfinity, float.NegativeInfinity); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public Vector2 normalized { get { Vector2 v = this; v.Normalize(); return v; } }

		public void Set(float newX, float newY) { x = newX; y = newY; }

		public void Normalize()
		{
			float mag = magnitude;
			if (mag > kEpsilon) this = this / mag;
			else this = zero;
		}

		public void Scale(Vector2 scale) { x *= scale.x; y *= scale.y; }

		public static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
		public static float Dot(Vector2 lhs, Vector2 rhs) { return lhs.x * rhs.x + lhs.y * rhs.y; }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static float SqrMagnitude(Vector2 a) { return a.x * a.x + a.y * a.y; }
		public static Vector2 Perpendicular(Vector2 inDirection) { return new Vector2(-inDirection.y, inDirection.x); }

		public static float Angle(Vector2 from, Vector2 to)
		{
			float denominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (denominator < kEpsilonNormalSqrt) return 0f;
			float dot = Mathf.Clamp(Dot(from, to) / denominator, -1f, 1f);
			return (float)Math.Acos(dot) * Mathf.Rad2Deg;
		}
		public static float SignedAngle(Vector2 from, Vector2 to)
		{
			float unsigned = Angle(from, to);
			float sign = Mathf.Sign(from.x * to.y - from.y * to.x);
			return unsigned * sign;
		}

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
		public static Vector2 LerpUnclamped(Vector2 a, Vector2 b, float t)
		{
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			Vector2 d = target - current;
			float sqDist = d.sqrMagnitude;
			if (sqDist == 0f || (maxDistanceDelta >= 0f && sqDist <= maxDistanceDelta * maxDistanceDelta)) return target;
			float dist = (float)Math.Sqrt(sqDist);
			return current + d / dist * maxDistanceDelta;
		}
		public static Vector2 ClampMagnitude(Vector2 vector, float maxLength)
		{
			float sq = vector.sqrMagnitude;
			if (sq > maxLength * maxLength)
			{
				float mag = (float)Math.Sqrt(sq);
				return vector / mag * maxLength;
			}
			return vector;
		}
		public static Vector2 Reflect(Vector2 inDirection, Vector2 inNormal)
		{
			float factor = -2f * Dot(inNormal, inDirection);
			return new Vector2(factor * inNormal.x + inDirection.x, factor * inNormal.y + inDirection.y);
		}
		public static Vector2 Min(Vector2 a, Vector2 b) { return new Vector2(Math.Min(a.x, b.x), Math.Min(a.y, b.y)); }
		public static Vector2 Max(Vector2 a, Vector2 b) { return new Vector2(Math.Max(a.x, b.x), Math.Max(a.y, b.y)); }

		public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Mathf.Infinity, Time.deltaTime);
		}
		public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime, float maxSpeed)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}
		public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			Vector3 vel = currentVelocity;
			Vector3 r = Vector3.SmoothDamp(current, target, ref vel, smoothTime, maxSpeed, deltaTime);
			currentVelocity = vel;
			return r;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
		public static Vector2 operator /(Vector2 a, Vector2 b) { return new Vector2(a.x / b.x, a.y / b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

		public static bool operator ==(Vector2 lhs, Vector2 rhs)
		{
			float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y;
			return dx * dx + dy * dy < kEpsilon * kEpsilon;
		}
		public static bool operator !=(Vector2 lhs, Vector2 rhs) { return !(lhs == rhs); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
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

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 positiveInfinity { get { return new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity); } }
		public static Vector3 negativeInfinity { get { return new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { return Normalize(this); } }

		public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
		public void Normalize() { this = Normalize(this); }
		public void Scale(Vector3 scale) { x *= scale.x; y *= scale.y; z *= scale.z; }

		public static Vector3 Normalize(Vector3 value)
		{
			float mag = value.magnitude;
			if (mag > kEpsilon) return value / mag;
			return zero;
		}
		public static float Magnitude(Vector3 vector) { return vector.magnitude; }
		public static float SqrMagnitude(Vector3 vector) { return vector.sqrMagnitude; }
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
		public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
		{
			float unsigned = Angle(from, to);
			Vector3 c = Cross(from, to);
			float sign = Mathf.Sign(axis.x * c.x + axis.y * c.y + axis.z * c.z);
			return unsigned * sign;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		// An axis perpendicular to the (unit) vector v.
		static Vector3 AnyPerpendicular(Vector3 v)
		{
			Vector3 axis = Cross(v, right);
			if (axis.sqrMagnitude < 1e-6f) axis = Cross(v, up);
			return Normalize(axis);
		}

		// Rotates the unit vector 'from' towards the unit vector 'to' (angle between them = 'angle' radians) by 'delta' radians.
		static Vector3 RotateUnit(Vector3 from, Vector3 to, float angle, float delta)
		{
			Vector3 axis = Cross(from, to);
			if (axis.sqrMagnitude < 1e-12f)
			{
				if (angle < Mathf.PI * 0.5f) return Normalize(LerpUnclamped(from, to, angle > 0f ? delta / angle : 1f));
				axis = AnyPerpendicular(from);
			}
			else axis = Normalize(axis);
			return Quaternion.AngleAxis(delta * Mathf.Rad2Deg, axis) * from;
		}

		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) { return SlerpUnclamped(a, b, Mathf.Clamp01(t)); }
		public static Vector3 SlerpUnclamped(Vector3 a, Vector3 b, float t)
		{
			float magA = a.magnitude, magB = b.magnitude;
			if (magA < kEpsilon || magB < kEpsilon) return LerpUnclamped(a, b, t);
			Vector3 dirA = a / magA, dirB = b / magB;
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(dirA, dirB), -1f, 1f));
			Vector3 dir = RotateUnit(dirA, dirB, angle, angle * t);
			return dir * (magA + (magB - magA) * t);
		}

		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float magA = current.magnitude, magB = target.magnitude;
			if (magA < kEpsilon || magB < kEpsilon) return MoveTowards(current, target, maxMagnitudeDelta);
			Vector3 dirA = current / magA, dirB = target / magB;
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(dirA, dirB), -1f, 1f));
			float delta = Math.Min(angle, maxRadiansDelta);
			if (delta < angle - Mathf.PI) delta = angle - Mathf.PI; // never rotate away past the opposite direction
			Vector3 dir = delta >= angle ? dirB : RotateUnit(dirA, dirB, angle, delta);
			return dir * Mathf.MoveTowards(magA, magB, maxMagnitudeDelta);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float sqDist = d.sqrMagnitude;
			if (sqDist == 0f || (maxDistanceDelta >= 0f && sqDist <= maxDistanceDelta * maxDistanceDelta)) return target;
			float dist = (float)Math.Sqrt(sqDist);
			return current + d / dist * maxDistanceDelta;
		}
		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
		{
			float sq = vector.sqrMagnitude;
			if (sq > maxLength * maxLength)
			{
				float mag = (float)Math.Sqrt(sq);
				return vector / mag * maxLength;
			}
			return vector;
		}
		public static Vector3 Project(Vector3 vector, Vector3 onNormal)
		{
			float sqrMag = Dot(onNormal, onNormal);
			if (sqrMag < Mathf.Epsilon) return zero;
			return onNormal * (Dot(vector, onNormal) / sqrMag);
		}
		public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
		{
			float sqrMag = Dot(planeNormal, planeNormal);
			if (sqrMag < Mathf.Epsilon) return vector;
			return vector - planeNormal * (Dot(vector, planeNormal) / sqrMag);
		}
		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal)
		{
			float factor = -2f * Dot(inNormal, inDirection);
			return new Vector3(factor * inNormal.x + inDirection.x, factor * inNormal.y + inDirection.y, factor * inNormal.z + inDirection.z);
		}
		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Mathf.Infinity, Time.deltaTime);
		}
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 change = current - target;
			Vector3 goal = target;
			change = ClampMagnitude(change, maxSpeed * smoothTime);
			target = current - change;
			Vector3 temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			Vector3 result = target + (change + temp) * decay;
			// never overshoot the goal
			if (Dot(goal - current, result - goal) > 0f)
			{
				result = goal;
				currentVelocity = zero;
			}
			return result;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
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
		public Vector4(float x, float y, float z) { this.x = x; this.y = y; this.z = z; w = 0f; }
		public Vector4(float x, float y) { this.x = x; this.y = y; z = 0f; w = 0f; }

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					case 3: return w;
					default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					case 3: w = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
				}
			}
		}

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }
		public static Vector4 one { get { return new Vector4(1f, 1f, 1f, 1f); } }
		public static Vector4 positiveInfinity { get { return new Vector4(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity); } }
		public static Vector4 negativeInfinity { get { return new Vector4(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity); } }

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public float sqrMagnitude { get { return Dot(this, this); } }
		public Vector4 normalized { get { return Normalize(this); } }

		public void Set(float newX, float newY, float newZ, float newW) { x = newX; y = newY; z = newZ; w = newW; }
		public void Normalize() { this = Normalize(this); }
		public void Scale(Vector4 scale) { x *= scale.x; y *= scale.y; z *= scale.z; w *= scale.w; }

		public static Vector4 Normalize(Vector4 a)
		{
			float mag = a.magnitude;
			if (mag > kEpsilon) return a / mag;
			return zero;
		}
		public static float Dot(Vector4 a, Vector4 b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static float Magnitude(Vector4 a) { return a.magnitude; }
		public static float SqrMagnitude(Vector4 a) { return a.sqrMagnitude; }
		public static float Distance(Vector4 a, Vector4 b) { return (a - b).magnitude; }
		public static Vector4 Scale(Vector4 a, Vector4 b) { return new Vector4(a.x * b.x, a.y * b.y, a.z * b.z, a.w * b.w); }
		public static Vector4 Project(Vector4 a, Vector4 b)
		{
			float sq = Dot(b, b);
			if (sq < Mathf.Epsilon) return zero;
			return b * (Dot(a, b) / sq);
		}
		public static Vector4 Lerp(Vector4 a, Vector4 b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
		public static Vector4 LerpUnclamped(Vector4 a, Vector4 b, float t)
		{
			return new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		}
		public static Vector4 MoveTowards(Vector4 current, Vector4 target, float maxDistanceDelta)
		{
			Vector4 d = target - current;
			float sqDist = d.sqrMagnitude;
			if (sqDist == 0f || (maxDistanceDelta >= 0f && sqDist <= maxDistanceDelta * maxDistanceDelta)) return target;
			float dist = (float)Math.Sqrt(sqDist);
			return current + d / dist * maxDistanceDelta;
		}
		public static Vector4 Min(Vector4 a, Vector4 b) { return new Vector4(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z), Math.Min(a.w, b.w)); }
		public static Vector4 Max(Vector4 a, Vector4 b) { return new Vector4(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z), Math.Max(a.w, b.w)); }

		public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }
		public static Vector4 operator -(Vector4 a, Vector4 b) { return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
		public static Vector4 operator -(Vector4 a) { return new Vector4(-a.x, -a.y, -a.z, -a.w); }
		public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
		public static Vector4 operator *(float d, Vector4 a) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
		public static Vector4 operator /(Vector4 a, float d) { return new Vector4(a.x / d, a.y / d, a.z / d, a.w / d); }

		public static bool operator ==(Vector4 lhs, Vector4 rhs)
		{
			float dx = lhs.x - rhs.x, dy = lhs.y - rhs.y, dz = lhs.z - rhs.z, dw = lhs.w - rhs.w;
			return dx * dx + dy * dy + dz * dz + dw * dw < kEpsilon * kEpsilon;
		}
		public static bool operator !=(Vector4 lhs, Vector4 rhs) { return !(lhs == rhs); }

		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0f); }
		public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector4(Vector2 v) { return new Vector4(v.x, v.y, 0f, 0f); }
		public static implicit operator Vector2(Vector4 v) { return new Vector2(v.x, v.y); }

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

	public partial struct Vector2Int : IEquatable<Vector2Int>, IFormattable
	{
		public int x;
		public int y;

		public Vector2Int(int x, int y) { this.x = x; this.y = y; }

		public int this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					default: throw new IndexOutOfRangeException("Invalid Vector2Int index addressed: " + index + "!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector2Int index addressed: " + index + "!");
				}
			}
		}

		public static Vector2Int zero { get { return new Vector2Int(0, 0); } }
		public static Vector2Int one { get { return new Vector2Int(1, 1); } }
		public static Vector2Int up { get { return new Vector2Int(0, 1); } }
		public static Vector2Int down { get { return new Vector2Int(0, -1); } }
		public static Vector2Int left { get { return new Vector2Int(-1, 0); } }
		public static Vector2Int right { get { return new Vector2Int(1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt((double)x * x + (double)y * y); } }
		public int sqrMagnitude { get { return x * x + y * y; } }

		public void Set(int newX, int newY) { x = newX; y = newY; }
		public void Scale(Vector2Int scale) { x *= scale.x; y *= scale.y; }
		public void Clamp(Vector2Int min, Vector2Int max)
		{
			x = Math.Min(max.x, Math.Max(min.x, x));
			y = Math.Min(max.y, Math.Max(min.y, y));
		}

		public static float Distance(Vector2Int a, Vector2Int b) { return (a - b).magnitude; }
		public static Vector2Int Min(Vector2Int a, Vector2Int b) { return new Vector2Int(Math.Min(a.x, b.x), Math.Min(a.y, b.y)); }
		public static Vector2Int Max(Vector2Int a, Vector2Int b) { return new Vector2Int(Math.Max(a.x, b.x), Math.Max(a.y, b.y)); }
		public static Vector2Int Scale(Vector2Int a, Vector2Int b) { return new Vector2Int(a.x * b.x, a.y * b.y); }
		public static Vector2Int FloorToInt(Vector2 v) { return new Vector2Int(Mathf.FloorToInt(v.x), Mathf.FloorToInt(v.y)); }
		public static Vector2Int CeilToInt(Vector2 v) { return new Vector2Int(Mathf.CeilToInt(v.x), Mathf.CeilToInt(v.y)); }
		public static Vector2Int RoundToInt(Vector2 v) { return new Vector2Int(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y)); }

		public static Vector2Int operator +(Vector2Int a, Vector2Int b) { return new Vector2Int(a.x + b.x, a.y + b.y); }
		public static Vector2Int operator -(Vector2Int a, Vector2Int b) { return new Vector2Int(a.x - b.x, a.y - b.y); }
		public static Vector2Int operator -(Vector2Int a) { return new Vector2Int(-a.x, -a.y); }
		public static Vector2Int operator *(Vector2Int a, Vector2Int b) { return new Vector2Int(a.x * b.x, a.y * b.y); }
		public static Vector2Int operator *(Vector2Int a, int b) { return new Vector2Int(a.x * b, a.y * b); }
		public static Vector2Int operator *(int a, Vector2Int b) { return new Vector2Int(a * b.x, a * b.y); }
		public static Vector2Int operator /(Vector2Int a, int b) { return new Vector2Int(a.x / b, a.y / b); }
		public static bool operator ==(Vector2Int lhs, Vector2Int rhs) { return lhs.x == rhs.x && lhs.y == rhs.y; }
		public static bool operator !=(Vector2Int lhs, Vector2Int rhs) { return !(lhs == rhs); }

		public static implicit operator Vector2(Vector2Int v) { return new Vector2(v.x, v.y); }
		public static explicit operator Vector3Int(Vector2Int v) { return new Vector3Int(v.x, v.y, 0); }

		public override bool Equals(object other) { return other is Vector2Int && Equals((Vector2Int)other); }
		public bool Equals(Vector2Int other) { return x == other.x && y == other.y; }
		public override int GetHashCode() { return HashCode.Combine(x, y); }

		public override string ToString() { return ToString(null, CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			return "(" + x.ToString(format, formatProvider) + ", " + y.ToString(format, formatProvider) + ")";
		}
	}

	public partial struct Vector3Int : IEquatable<Vector3Int>, IFormattable
	{
		public int x;
		public int y;
		public int z;

		public Vector3Int(int x, int y) { this.x = x; this.y = y; z = 0; }
		public Vector3Int(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }

		public int this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					default: throw new IndexOutOfRangeException("Invalid Vector3Int index addressed: " + index + "!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector3Int index addressed: " + index + "!");
				}
			}
		}

		public static Vector3Int zero { get { return new Vector3Int(0, 0, 0); } }
		public static Vector3Int one { get { return new Vector3Int(1, 1, 1); } }
		public static Vector3Int up { get { return new Vector3Int(0, 1, 0); } }
		public static Vector3Int down { get { return new Vector3Int(0, -1, 0); } }
		public static Vector3Int left { get { return new Vector3Int(-1, 0, 0); } }
		public static Vector3Int right { get { return new Vector3Int(1, 0, 0); } }
		public static Vector3Int forward { get { return new Vector3Int(0, 0, 1); } }
		public static Vector3Int back { get { return new Vector3Int(0, 0, -1); } }

		public float magnitude { get { return (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z); } }
		public int sqrMagnitude { get { return x * x + y * y + z * z; } }

		public void Set(int newX, int newY, int newZ) { x = newX; y = newY; z = newZ; }
		public void Scale(Vector3Int scale) { x *= scale.x; y *= scale.y; z *= scale.z; }
		public void Clamp(Vector3Int min, Vector3Int max)
		{
			x = Math.Min(max.x, Math.Max(min.x, x));
			y = Math.Min(max.y, Math.Max(min.y, y));
			z = Math.Min(max.z, Math.Max(min.z, z));
		}

		public static float Distance(Vector3Int a, Vector3Int b) { return (a - b).magnitude; }
		public static Vector3Int Min(Vector3Int a, Vector3Int b) { return new Vector3Int(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		public static Vector3Int Max(Vector3Int a, Vector3Int b) { return new Vector3Int(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
		public static Vector3Int Scale(Vector3Int a, Vector3Int b) { return new Vector3Int(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3Int FloorToInt(Vector3 v) { return new Vector3Int(Mathf.FloorToInt(v.x), Mathf.FloorToInt(v.y), Mathf.FloorToInt(v.z)); }
		public static Vector3Int CeilToInt(Vector3 v) { return new Vector3Int(Mathf.CeilToInt(v.x), Mathf.CeilToInt(v.y), Mathf.CeilToInt(v.z)); }
		public static Vector3Int RoundToInt(Vector3 v) { return new Vector3Int(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z)); }

		public static Vector3Int operator +(Vector3Int a, Vector3Int b) { return new Vector3Int(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3Int operator -(Vector3Int a, Vector3Int b) { return new Vector3Int(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3Int operator -(Vector3Int a) { return new Vector3Int(-a.x, -a.y, -a.z); }
		public static Vector3Int operator *(Vector3Int a, Vector3Int b) { return new Vector3Int(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3Int operator *(Vector3Int a, int b) { return new Vector3Int(a.x * b, a.y * b, a.z * b); }
		public static Vector3Int operator *(int a, Vector3Int b) { return new Vector3Int(a * b.x, a * b.y, a * b.z); }
		public static Vector3Int operator /(Vector3Int a, int b) { return new Vector3Int(a.x / b, a.y / b, a.z / b); }
		public static bool operator ==(Vector3Int lhs, Vector3Int rhs) { return lhs.x == rhs.x && lhs.y == rhs.y && lhs.z == rhs.z; }
		public static bool operator !=(Vector3Int lhs, Vector3Int rhs) { return !(lhs == rhs); }

		public static implicit operator Vector3(Vector3Int v) { return new Vector3(v.x, v.y, v.z); }
		public static explicit operator Vector2Int(Vector3Int v) { return new Vector2Int(v.x, v.y); }

		public override bool Equals(object other) { return other is Vector3Int && Equals((Vector3Int)other); }
		public bool Equals(Vector3Int other) { return x == other.x && y == other.y && z == other.z; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }

		public override string ToString() { return ToString(null, CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			return "(" + x.ToString(format, formatProvider) + ", " + y.ToString(format, formatProvider) + ", " + z.ToString(format, formatProvider) + ")";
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

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					case 3: return w;
					default: throw new IndexOutOfRangeException("Invalid Quaternion index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					case 3: w = value; break;
					default: throw new IndexOutOfRangeException("Invalid Quaternion index!");
				}
			}
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public void Set(float newX, float newY, float newZ, float newW) { x = newX; y = newY; z = newZ; w = newW; }

		public Vector3 eulerAngles
		{
			get { return ToEulerDegrees(this); }
			set { this = Euler(value); }
		}

		public Quaternion normalized { get { return Normalize(this); } }
		public void Normalize() { this = Normalize(this); }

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

		public void ToAngleAxis(out float angle, out Vector3 axis)
		{
			Quaternion q = Normalize(this);
			double qw = Math.Max(-1.0, Math.Min(1.0, (double)q.w));
			angle = (float)(2.0 * Math.Acos(qw) * (180.0 / Math.PI));
			double s = Math.Sqrt(1.0 - qw * qw);
			if (s < 1e-6) axis = new Vector3(1f, 0f, 0f);
			else axis = new Vector3((float)(q.x / s), (float)(q.y / s), (float)(q.z / s));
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
			if (forward.sqrMagnitude < 1e-12f) return identity;
			Vector3 f = Vector3.Normalize(forward);
			if (f.sqrMagnitude < 0.5f) f = forward / forward.magnitude;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-12f) return FromToRotation(Vector3.forward, f);
			r = r / r.magnitude;
			Vector3 u = Vector3.Cross(f, r);
			return FromAxes(r, u, f);
		}
		public void SetLookRotation(Vector3 view) { this = LookRotation(view); }
		public void SetLookRotation(Vector3 view, Vector3 up) { this = LookRotation(view, up); }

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
		public void SetFromToRotation(Vector3 fromDirection, Vector3 toDirection) { this = FromToRotation(fromDirection, toDirection); }

		public static Quaternion Inverse(Quaternion rotation)
		{
			float n = Dot(rotation, rotation);
			if (n < Mathf.Epsilon) return identity;
			return new Quaternion(-rotation.x / n, -rotation.y / n, -rotation.z / n, rotation.w / n);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return SlerpUnclamped(a, b, Mathf.Clamp01(t)); }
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

	public partial struct Matrix4x4 : IEquatable<Matrix4x4>, IFormattable
	{
		// mRC = row R, column C (column vectors: p' = M * p)
		public float m00, m10, m20, m30;
		public float m01, m11, m21, m31;
		public float m02, m12, m22, m32;
		public float m03, m13, m23, m33;

		public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3)
		{
			m00 = column0.x; m10 = column0.y; m20 = column0.z; m30 = column0.w;
			m01 = column1.x; m11 = column1.y; m21 = column1.z; m31 = column1.w;
			m02 = column2.x; m12 = column2.y; m22 = column2.z; m32 = column2.w;
			m03 = column3.x; m13 = column3.y; m23 = column3.z; m33 = column3.w;
		}

		public static Matrix4x4 zero { get { return new Matrix4x4(); } }
		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f; m.m11 = 1f; m.m22 = 1f; m.m33 = 1f;
				return m;
			}
		}

		// Column-major linear index, like Unity: index = row + column * 4.
		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return m00;
					case 1: return m10;
					case 2: return m20;
					case 3: return m30;
					case 4: return m01;
					case 5: return m11;
					case 6: return m21;
					case 7: return m31;
					case 8: return m02;
					case 9: return m12;
					case 10: return m22;
					case 11: return m32;
					case 12: return m03;
					case 13: return m13;
					case 14: return m23;
					case 15: return m33;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: m00 = value; break;
					case 1: m10 = value; break;
					case 2: m20 = value; break;
					case 3: m30 = value; break;
					case 4: m01 = value; break;
					case 5: m11 = value; break;
					case 6: m21 = value; break;
					case 7: m31 = value; break;
					case 8: m02 = value; break;
					case 9: m12 = value; break;
					case 10: m22 = value; break;
					case 11: m32 = value; break;
					case 12: m03 = value; break;
					case 13: m13 = value; break;
					case 14: m23 = value; break;
					case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public float this[int row, int column]
		{
			get
			{
				if (row < 0 || row > 3 || column < 0 || column > 3) throw new IndexOutOfRangeException("Invalid matrix index!");
				return this[row + column * 4];
			}
			set
			{
				if (row < 0 || row > 3 || column < 0 || column > 3) throw new IndexOutOfRangeException("Invalid matrix index!");
				this[row + column * 4] = value;
			}
		}

		public Vector4 GetColumn(int index)
		{
			switch (index)
			{
				case 0: return new Vector4(m00, m10, m20, m30);
				case 1: return new Vector4(m01, m11, m21, m31);
				case 2: return new Vector4(m02, m12, m22, m32);
				case 3: return new Vector4(m03, m13, m23, m33);
				default: throw new IndexOutOfRangeException("Invalid column index!");
			}
		}
		public Vector4 GetRow(int index)
		{
			switch (index)
			{
				case 0: return new Vector4(m00, m01, m02, m03);
				case 1: return new Vector4(m10, m11, m12, m13);
				case 2: return new Vector4(m20, m21, m22, m23);
				case 3: return new Vector4(m30, m31, m32, m33);
				default: throw new IndexOutOfRangeException("Invalid row index!");
			}
		}
		public void SetColumn(int index, Vector4 column)
		{
			this[0, index] = column.x;
			this[1, index] = column.y;
			this[2, index] = column.z;
			this[3, index] = column.w;
		}
		public void SetRow(int index, Vector4 row)
		{
			this[index, 0] = row.x;
			this[index, 1] = row.y;
			this[index, 2] = row.z;
			this[index, 3] = row.w;
		}

		public Vector3 MultiplyPoint(Vector3 point)
		{
			float x = m00 * point.x + m01 * point.y + m02 * point.z + m03;
			float y = m10 * point.x + m11 * point.y + m12 * point.z + m13;
			float z = m20 * point.x + m21 * point.y + m22 * point.z + m23;
			float w = m30 * point.x + m31 * point.y + m32 * point.z + m33;
			w = 1f / w;
			return new Vector3(x * w, y * w, z * w);
		}
		public Vector3 MultiplyPoint3x4(Vector3 point)
		{
			return new Vector3(
				m00 * point.x + m01 * point.y + m02 * point.z + m03,
				m10 * point.x + m11 * point.y + m12 * point.z + m13,
				m20 * point.x + m21 * point.y + m22 * point.z + m23);
		}
		public Vector3 MultiplyVector(Vector3 vector)
		{
			return new Vector3(
				m00 * vector.x + m01 * vector.y + m02 * vector.z,
				m10 * vector.x + m11 * vector.y + m12 * vector.z,
				m20 * vector.x + m21 * vector.y + m22 * vector.z);
		}

		public Matrix4x4 transpose { get { return Transpose(this); } }
		public Matrix4x4 inverse { get { return Inverse(this); } }
		public float determinant { get { return Determinant(this); } }
		public bool isIdentity { get { return this == identity; } }

		public static Matrix4x4 Transpose(Matrix4x4 m)
		{
			Matrix4x4 r = new Matrix4x4();
			for (int row = 0; row < 4; row++)
				for (int col = 0; col < 4; col++)
					r[row, col] = m[col, row];
			return r;
		}

		static double[,] ToArray(Matrix4x4 m)
		{
			double[,] a = new double[4, 4];
			for (int row = 0; row < 4; row++)
				for (int col = 0; col < 4; col++)
					a[row, col] = m[row, col];
			return a;
		}

		public static float Determinant(Matrix4x4 m)
		{
			double[,] a = ToArray(m);
			double det = 1.0;
			for (int c = 0; c < 4; c++)
			{
				int pivot = c;
				for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c])) pivot = r;
				if (a[pivot, c] == 0.0) return 0f;
				if (pivot != c)
				{
					for (int k = 0; k < 4; k++) { double t = a[c, k]; a[c, k] = a[pivot, k]; a[pivot, k] = t; }
					det = -det;
				}
				det *= a[c, c];
				for (int r = c + 1; r < 4; r++)
				{
					double f = a[r, c] / a[c, c];
					for (int k = c; k < 4; k++) a[r, k] -= f * a[c, k];
				}
			}
			return (float)det;
		}

		// Gauss-Jordan elimination with partial pivoting; a singular matrix gives zero, like Unity.
		public static Matrix4x4 Inverse(Matrix4x4 m)
		{
			double[,] a = ToArray(m);
			double[,] inv = new double[4, 4];
			for (int i = 0; i < 4; i++) inv[i, i] = 1.0;
			for (int c = 0; c < 4; c++)
			{
				int pivot = c;
				for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c])) pivot = r;
				if (Math.Abs(a[pivot, c]) < 1e-30) return zero;
				if (pivot != c)
				{
					for (int k = 0; k < 4; k++)
					{
						double t = a[c, k]; a[c, k] = a[pivot, k]; a[pivot, k] = t;
						t = inv[c, k]; inv[c, k] = inv[pivot, k]; inv[pivot, k] = t;
					}
				}
				double p = a[c, c];
				for (int k = 0; k < 4; k++) { a[c, k] /= p; inv[c, k] /= p; }
				for (int r = 0; r < 4; r++)
				{
					if (r == c) continue;
					double f = a[r, c];
					if (f == 0.0) continue;
					for (int k = 0; k < 4; k++) { a[r, k] -= f * a[c, k]; inv[r, k] -= f * inv[c, k]; }
				}
			}
			Matrix4x4 result = new Matrix4x4();
			for (int row = 0; row < 4; row++)
				for (int col = 0; col < 4; col++)
					result[row, col] = (float)inv[row, col];
			return result;
		}

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 r = Rotate(q);
			r.m00 *= s.x; r.m10 *= s.x; r.m20 *= s.x;
			r.m01 *= s.y; r.m11 *= s.y; r.m21 *= s.y;
			r.m02 *= s.z; r.m12 *= s.z; r.m22 *= s.z;
			r.m03 = pos.x; r.m13 = pos.y; r.m23 = pos.z;
			return r;
		}
		public void SetTRS(Vector3 pos, Quaternion q, Vector3 s) { this = TRS(pos, q, s); }

		public static Matrix4x4 Translate(Vector3 vector)
		{
			Matrix4x4 m = identity;
			m.m03 = vector.x; m.m13 = vector.y; m.m23 = vector.z;
			return m;
		}
		public static Matrix4x4 Scale(Vector3 vector)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = vector.x; m.m11 = vector.y; m.m22 = vector.z; m.m33 = 1f;
			return m;
		}
		public static Matrix4x4 Rotate(Quaternion q)
		{
			float x = q.x * 2f, y = q.y * 2f, z = q.z * 2f;
			float xx = q.x * x, yy = q.y * y, zz = q.z * z;
			float xy = q.x * y, xz = q.x * z, yz = q.y * z;
			float wx = q.w * x, wy = q.w * y, wz = q.w * z;
			Matrix4x4 m = new Matrix4x4();
			m.m00 = 1f - (yy + zz); m.m01 = xy - wz; m.m02 = xz + wy;
			m.m10 = xy + wz; m.m11 = 1f - (xx + zz); m.m12 = yz - wx;
			m.m20 = xz - wy; m.m21 = yz + wx; m.m22 = 1f - (xx + yy);
			m.m33 = 1f;
			return m;
		}

		public Quaternion rotation
		{
			get
			{
				Vector3 r = new Vector3(m00, m10, m20).normalized;
				Vector3 u = new Vector3(m01, m11, m21).normalized;
				Vector3 f = new Vector3(m02, m12, m22).normalized;
				if (r.sqrMagnitude == 0f || u.sqrMagnitude == 0f || f.sqrMagnitude == 0f) return Quaternion.identity;
				// a negative scale flips one axis
				if (Vector3.Dot(Vector3.Cross(r, u), f) < 0f) r = -r;
				return Quaternion.FromAxes(r, u, f);
			}
		}
		public Vector3 lossyScale
		{
			get
			{
				return new Vector3(new Vector3(m00, m10, m20).magnitude, new Vector3(m01, m11, m21).magnitude, new Vector3(m02, m12, m22).magnitude);
			}
		}
		public bool ValidTRS()
		{
			return m30 == 0f && m31 == 0f && m32 == 0f && m33 != 0f && Math.Abs(Determinant(this)) > 1e-12f;
		}

		// OpenGL-style projection matrices, as Unity builds them.
		public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
		{
			float cot = 1f / (float)Math.Tan(fov * Mathf.Deg2Rad * 0.5f);
			float deltaZ = zNear - zFar;
			Matrix4x4 m = new Matrix4x4();
			m.m00 = cot / aspect;
			m.m11 = cot;
			m.m22 = (zFar + zNear) / deltaZ;
			m.m23 = 2f * zNear * zFar / deltaZ;
			m.m32 = -1f;
			return m;
		}
		public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
		{
			Matrix4x4 m = identity;
			m.m00 = 2f / (right - left);
			m.m11 = 2f / (top - bottom);
			m.m22 = -2f / (zFar - zNear);
			m.m03 = -(right + left) / (right - left);
			m.m13 = -(top + bottom) / (top - bottom);
			m.m23 = -(zFar + zNear) / (zFar - zNear);
			return m;
		}
		// Object-to-world matrix placed at 'from' with its +Z looking at 'to'.
		public static Matrix4x4 LookAt(Vector3 from, Vector3 to, Vector3 up)
		{
			Vector3 f = to - from;
			if (f.sqrMagnitude < 1e-12f) f = Vector3.forward;
			return TRS(from, Quaternion.LookRotation(f, up), Vector3.one);
		}

		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			Matrix4x4 r = new Matrix4x4();
			for (int row = 0; row < 4; row++)
				for (int col = 0; col < 4; col++)
					r[row, col] = lhs[row, 0] * rhs[0, col] + lhs[row, 1] * rhs[1, col] + lhs[row, 2] * rhs[2, col] + lhs[row, 3] * rhs[3, col];
			return r;
		}
		public static Vector4 operator *(Matrix4x4 lhs, Vector4 v)
		{
			return new Vector4(
				lhs.m00 * v.x + lhs.m01 * v.y + lhs.m02 * v.z + lhs.m03 * v.w,
				lhs.m10 * v.x + lhs.m11 * v.y + lhs.m12 * v.z + lhs.m13 * v.w,
				lhs.m20 * v.x + lhs.m21 * v.y + lhs.m22 * v.z + lhs.m23 * v.w,
				lhs.m30 * v.x + lhs.m31 * v.y + lhs.m32 * v.z + lhs.m33 * v.w);
		}

		public static bool operator ==(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			return lhs.GetColumn(0) == rhs.GetColumn(0) && lhs.GetColumn(1) == rhs.GetColumn(1)
				&& lhs.GetColumn(2) == rhs.GetColumn(2) && lhs.GetColumn(3) == rhs.GetColumn(3);
		}
		public static bool operator !=(Matrix4x4 lhs, Matrix4x4 rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Matrix4x4 && Equals((Matrix4x4)other); }
		public bool Equals(Matrix4x4 other)
		{
			return GetColumn(0).Equals(other.GetColumn(0)) && GetColumn(1).Equals(other.GetColumn(1))
				&& GetColumn(2).Equals(other.GetColumn(2)) && GetColumn(3).Equals(other.GetColumn(3));
		}
		public override int GetHashCode() { return HashCode.Combine(GetColumn(0), GetColumn(1), GetColumn(2), GetColumn(3)); }

		public override string ToString() { return ToString("F5", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (string.IsNullOrEmpty(format)) format = "F5";
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			var sb = new System.Text.StringBuilder();
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 4; col++)
				{
					if (col > 0) sb.Append('\t');
					sb.Append(this[row, col].ToString(format, formatProvider));
				}
				sb.Append('\n');
			}
			return sb.ToString();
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
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return r;
					case 1: return g;
					case 2: return b;
					case 3: return a;
					default: throw new IndexOutOfRangeException("Invalid Color index(" + index + ")!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: r = value; break;
					case 1: g = value; break;
					case 2: b = value; break;
					case 3: a = value; break;
					default: throw new IndexOutOfRangeException("Invalid Color index(" + index + ")!");
				}
			}
		}

		public float grayscale { get { return 0.299f * r + 0.587f * g + 0.114f * b; } }
		public float maxColorComponent { get { return Math.Max(Math.Max(r, g), b); } }
		public Color linear
		{
			get { return new Color(Mathf.GammaToLinearSpace(r), Mathf.GammaToLinearSpace(g), Mathf.GammaToLinearSpace(b), a); }
		}
		public Color gamma
		{
			get { return new Color(Mathf.LinearToGammaSpace(r), Mathf.LinearToGammaSpace(g), Mathf.LinearToGammaSpace(b), a); }
		}

		public static Color Lerp(Color a, Color b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
		public static Color LerpUnclamped(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static Color HSVToRGB(float H, float S, float V) { return HSVToRGB(H, S, V, true); }
		public static Color HSVToRGB(float H, float S, float V, bool hdr)
		{
			Color c = new Color(V, V, V, 1f);
			if (S != 0f && V != 0f)
			{
				float h = H * 6f;
				float sector = (float)Math.Floor(h);
				float f = h - sector;
				float p = V * (1f - S);
				float q = V * (1f - S * f);
				float t = V * (1f - S * (1f - f));
				int i = (int)sector % 6;
				if (i < 0) i += 6;
				switch (i)
				{
					case 0: c.r = V; c.g = t; c.b = p; break;
					case 1: c.r = q; c.g = V; c.b = p; break;
					case 2: c.r = p; c.g = V; c.b = t; break;
					case 3: c.r = p; c.g = q; c.b = V; break;
					case 4: c.r = t; c.g = p; c.b = V; break;
					default: c.r = V; c.g = p; c.b = q; break;
				}
			}
			else if (V == 0f)
			{
				c.r = 0f; c.g = 0f; c.b = 0f;
			}
			if (!hdr)
			{
				c.r = Mathf.Clamp01(c.r);
				c.g = Mathf.Clamp01(c.g);
				c.b = Mathf.Clamp01(c.b);
			}
			return c;
		}

		public static void RGBToHSV(Color rgbColor, out float H, out float S, out float V)
		{
			float r = rgbColor.r, g = rgbColor.g, b = rgbColor.b;
			float max = Math.Max(r, Math.Max(g, b));
			float min = Math.Min(r, Math.Min(g, b));
			float delta = max - min;
			V = max;
			if (max <= 0f || delta <= 0f)
			{
				H = 0f;
				S = 0f;
				return;
			}
			S = delta / max;
			float h;
			if (max == r) h = (g - b) / delta;
			else if (max == g) h = 2f + (b - r) / delta;
			else h = 4f + (r - g) / delta;
			h /= 6f;
			if (h < 0f) h += 1f;
			H = h;
		}

		public static Color operator +(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
		public static Color operator -(Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
		public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }
		public static Color operator *(Color a, float b) { return new Color(a.r * b, a.g * b, a.b * b, a.a * b); }
		public static Color operator *(float b, Color a) { return new Color(a.r * b, a.g * b, a.b * b, a.a * b); }
		public static Color operator /(Color a, float b) { return new Color(a.r / b, a.g / b, a.b / b, a.a / b); }

		public static bool operator ==(Color lhs, Color rhs) { return (Vector4)lhs == (Vector4)rhs; }
		public static bool operator !=(Color lhs, Color rhs) { return !(lhs == rhs); }

		public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }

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

		public byte this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return r;
					case 1: return g;
					case 2: return b;
					case 3: return a;
					default: throw new IndexOutOfRangeException("Invalid Color32 index(" + index + ")!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: r = value; break;
					case 1: g = value; break;
					case 2: b = value; break;
					case 3: a = value; break;
					default: throw new IndexOutOfRangeException("Invalid Color32 index(" + index + ")!");
				}
			}
		}

		static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }

		public static implicit operator Color32(Color c) { return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a)); }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

		public static Color32 Lerp(Color32 a, Color32 b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
		public static Color32 LerpUnclamped(Color32 a, Color32 b, float t)
		{
			return new Color32(
				(byte)(a.r + (b.r - a.r) * t),
				(byte)(a.g + (b.g - a.g) * t),
				(byte)(a.b + (b.b - a.b) * t),
				(byte)(a.a + (b.a - a.a) * t));
		}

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
		public static string ToHtmlStringRGBA(Color color)
		{
			Color32 c = color;
			return ToHtmlStringRGB(color) + c.a.ToString("X2", CultureInfo.InvariantCulture);
		}
	}

	public partial struct Rect : IEquatable<Rect>, IFormattable
	{
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }
		public Rect(Vector2 position, Vector2 size) { m_XMin = position.x; m_YMin = position.y; m_Width = size.x; m_Height = size.y; }
		public Rect(Rect source) { m_XMin = source.m_XMin; m_YMin = source.m_YMin; m_Width = source.m_Width; m_Height = source.m_Height; }

		public static Rect zero { get { return new Rect(0f, 0f, 0f, 0f); } }

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) { return new Rect(xmin, ymin, xmax - xmin, ymax - ymin); }

		public void Set(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		public Vector2 position { get { return new Vector2(m_XMin, m_YMin); } set { m_XMin = value.x; m_YMin = value.y; } }
		public Vector2 size { get { return new Vector2(m_Width, m_Height); } set { m_Width = value.x; m_Height = value.y; } }
		public Vector2 center
		{
			get { return new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f); }
			set { m_XMin = value.x - m_Width / 2f; m_YMin = value.y - m_Height / 2f; }
		}
		public Vector2 min { get { return new Vector2(xMin, yMin); } set { xMin = value.x; yMin = value.y; } }
		public Vector2 max { get { return new Vector2(xMax, yMax); } set { xMax = value.x; yMax = value.y; } }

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

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
		public bool Contains(Vector3 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
		public bool Contains(Vector3 point, bool allowInverse)
		{
			if (!allowInverse) return Contains(point);
			bool xAxis = (width < 0f && point.x <= xMin && point.x > xMax) || (width >= 0f && point.x >= xMin && point.x < xMax);
			bool yAxis = (height < 0f && point.y <= yMin && point.y > yMax) || (height >= 0f && point.y >= yMin && point.y < yMax);
			return xAxis && yAxis;
		}

		static Rect OrderMinMax(Rect rect)
		{
			if (rect.xMin > rect.xMax) { float t = rect.xMin; rect.xMin = rect.xMax; rect.xMax = t; }
			if (rect.yMin > rect.yMax) { float t = rect.yMin; rect.yMin = rect.yMax; rect.yMax = t; }
			return rect;
		}

		public bool Overlaps(Rect other)
		{
			return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
		}
		public bool Overlaps(Rect other, bool allowInverse)
		{
			Rect self = this;
			if (allowInverse)
			{
				self = OrderMinMax(self);
				other = OrderMinMax(other);
			}
			return self.Overlaps(other);
		}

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

	public partial struct Bounds : IEquatable<Bounds>, IFormattable
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
		public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			m_Extents = (max - min) * 0.5f;
			m_Center = min + m_Extents;
		}

		public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
		public void Encapsulate(Bounds bounds)
		{
			Encapsulate(bounds.m_Center - bounds.m_Extents);
			Encapsulate(bounds.m_Center + bounds.m_Extents);
		}

		public void Expand(float amount)
		{
			amount *= 0.5f;
			m_Extents += new Vector3(amount, amount, amount);
		}
		public void Expand(Vector3 amount) { m_Extents += amount * 0.5f; }

		public bool Contains(Vector3 point)
		{
			Vector3 mn = min, mx = max;
			return point.x >= mn.x && point.x <= mx.x && point.y >= mn.y && point.y <= mx.y && point.z >= mn.z && point.z <= mx.z;
		}

		public bool Intersects(Bounds bounds)
		{
			Vector3 mn = min, mx = max, bmn = bounds.min, bmx = bounds.max;
			return mn.x <= bmx.x && mx.x >= bmn.x && mn.y <= bmx.y && mx.y >= bmn.y && mn.z <= bmx.z && mx.z >= bmn.z;
		}

		public bool IntersectRay(Ray ray)
		{
			float d;
			return IntersectRay(ray, out d);
		}
		// Slab test; distance is 0 when the origin is inside.
		public bool IntersectRay(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 o = ray.origin, dir = ray.direction, mn = min, mx = max;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-12f)
				{
					if (o[i] < mn[i] || o[i] > mx[i]) return false;
				}
				else
				{
					float t1 = (mn[i] - o[i]) / dir[i];
					float t2 = (mx[i] - o[i]) / dir[i];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > tMin) tMin = t1;
					if (t2 < tMax) tMax = t2;
					if (tMin > tMax) return false;
				}
			}
			if (tMax < 0f) return false;
			distance = tMin > 0f ? tMin : 0f;
			return true;
		}

		public Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 mn = min, mx = max;
			return new Vector3(Mathf.Clamp(point.x, mn.x, mx.x), Mathf.Clamp(point.y, mn.y, mx.y), Mathf.Clamp(point.z, mn.z, mx.z));
		}
		public float SqrDistance(Vector3 point) { return (ClosestPoint(point) - point).sqrMagnitude; }

		public static bool operator ==(Bounds lhs, Bounds rhs) { return lhs.m_Center == rhs.m_Center && lhs.m_Extents == rhs.m_Extents; }
		public static bool operator !=(Bounds lhs, Bounds rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Bounds && Equals((Bounds)other); }
		public bool Equals(Bounds other) { return m_Center.Equals(other.m_Center) && m_Extents.Equals(other.m_Extents); }
		public override int GetHashCode() { return HashCode.Combine(m_Center, m_Extents); }

		public override string ToString() { return ToString("F2", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return "Center: " + m_Center.ToString(format, formatProvider) + ", Extents: " + m_Extents.ToString(format, formatProvider);
		}
	}

	public partial struct Ray : IFormattable
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }

		public override string ToString() { return ToString("F2", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return "Origin: " + m_Origin.ToString(format, formatProvider) + ", Dir: " + m_Direction.ToString(format, formatProvider);
		}
	}

	public partial struct Plane : IFormattable
	{
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			m_Normal = Vector3.Normalize(inNormal);
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}
		public Plane(Vector3 inNormal, float d)
		{
			m_Normal = Vector3.Normalize(inNormal);
			m_Distance = d;
		}
		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			m_Normal = Vector3.Normalize(Vector3.Cross(b - a, c - a));
			m_Distance = -Vector3.Dot(m_Normal, a);
		}

		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Plane flipped { get { return new Plane(-m_Normal, -m_Distance); } }

		public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint)
		{
			m_Normal = Vector3.Normalize(inNormal);
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}
		public void Set3Points(Vector3 a, Vector3 b, Vector3 c) { this = new Plane(a, b, c); }
		public void Flip() { m_Normal = -m_Normal; m_Distance = -m_Distance; }
		public void Translate(Vector3 translation) { m_Distance += Vector3.Dot(m_Normal, translation); }

		public Vector3 ClosestPointOnPlane(Vector3 point)
		{
			float d = Vector3.Dot(m_Normal, point) + m_Distance;
			return point - m_Normal * d;
		}
		public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(m_Normal, point) + m_Distance; }
		public bool GetSide(Vector3 point) { return Vector3.Dot(m_Normal, point) + m_Distance > 0f; }
		public bool SameSide(Vector3 inPt0, Vector3 inPt1)
		{
			float d0 = GetDistanceToPoint(inPt0), d1 = GetDistanceToPoint(inPt1);
			return (d0 > 0f && d1 > 0f) || (d0 <= 0f && d1 <= 0f);
		}

		// enter is the distance along the ray; false when parallel or the plane is behind the ray.
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, m_Normal);
			float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (Mathf.Approximately(vdot, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0f;
		}

		public override string ToString() { return ToString("F2", CultureInfo.InvariantCulture); }
		public string ToString(string format) { return ToString(format, CultureInfo.InvariantCulture); }
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (string.IsNullOrEmpty(format)) format = "F2";
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
			return "(normal:" + m_Normal.ToString(format, formatProvider) + ", distance:" + m_Distance.ToString(format, formatProvider) + ")";
		}
	}

	public static partial class Random
	{
		static readonly object s_Lock = new object();
		static int s_Seed = Environment.TickCount;
		static global::System.Random s_Rng = new global::System.Random(s_Seed);

		public static void InitState(int seed)
		{
			lock (s_Lock)
			{
				s_Seed = seed;
				s_Rng = new global::System.Random(seed);
			}
		}

		public static int seed
		{
			get { return s_Seed; }
			set { InitState(value); }
		}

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

		public static float RandomRange(float min, float max) { return Range(min, max); }
		public static int RandomRange(int min, int max) { return Range(min, max); }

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

		public static Vector2 insideUnitCircle
		{
			get
			{
				double radius = Math.Sqrt(NextDouble());
				double angle = 2.0 * Math.PI * NextDouble();
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}

		// uniformly distributed rotation
		public static Quaternion rotation
		{
			get
			{
				double u1 = NextDouble(), u2 = NextDouble(), u3 = NextDouble();
				double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
				return new Quaternion(
					(float)(a * Math.Sin(2.0 * Math.PI * u2)),
					(float)(a * Math.Cos(2.0 * Math.PI * u2)),
					(float)(b * Math.Sin(2.0 * Math.PI * u3)),
					(float)(b * Math.Cos(2.0 * Math.PI * u3)));
			}
		}
		public static Quaternion rotationUniform { get { return rotation; } }

		public static Color ColorHSV() { return ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f); }
		public static Color ColorHSV(float hueMin, float hueMax) { return ColorHSV(hueMin, hueMax, 0f, 1f, 0f, 1f, 1f, 1f); }
		public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax)
		{
			return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, 0f, 1f, 1f, 1f);
		}
		public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
		{
			return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, valueMin, valueMax, 1f, 1f);
		}
		public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax)
		{
			float h = Mathf.Lerp(hueMin, hueMax, value);
			float s = Mathf.Lerp(saturationMin, saturationMax, value);
			float v = Mathf.Lerp(valueMin, valueMax, value);
			Color c = Color.HSVToRGB(h, s, v, true);
			c.a = Mathf.Lerp(alphaMin, alphaMax, value);
			return c;
		}
	}

	public partial struct LayerMask
	{
		int m_Mask;

		// Layer names; index is the layer number. Built-in names follow Unity, the rest can be set by the host.
		static readonly string[] s_LayerNames = CreateDefaultNames();

		static string[] CreateDefaultNames()
		{
			string[] names = new string[32];
			for (int i = 0; i < names.Length; i++) names[i] = "";
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			return names;
		}

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		public static void SetLayerName(int layer, string name)
		{
			if (layer < 0 || layer >= 32) throw new ArgumentOutOfRangeException("layer", "Layer must be in 0..31");
			lock (s_LayerNames) s_LayerNames[layer] = name ?? "";
		}

		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer >= 32) return "";
			lock (s_LayerNames) return s_LayerNames[layer];
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			lock (s_LayerNames)
			{
				for (int i = 0; i < s_LayerNames.Length; i++)
					if (s_LayerNames[i] == layerName) return i;
			}
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			if (layerNames == null) throw new ArgumentNullException("layerNames");
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1) mask |= 1 << layer;
			}
			return mask;
		}

		public override string ToString() { return m_Mask.ToString(CultureInfo.InvariantCulture); }
	}
}
