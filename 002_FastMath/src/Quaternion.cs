using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace FastMath
{
	/// <summary>
	/// This is a mutable value type. The instance methods change the variable they are called on,
	/// so a call on a copy, such as a property result or a readonly field, changes only the copy.
	/// The static by-value overloads change their own copy of the argument and return it.
	/// </summary>
	[Serializable]
	[DebuggerDisplay (" W = {W} I = {I} J = {J} K = {K}")]
	public struct Quaternion : IEquatable<Quaternion>, IFormattable
	{
		public float W, I, J, K;

		public Quaternion (float w, float i, float j, float k)
		{
			W = w;
			I = i;
			J = j;
			K = k;
		}

		/// <summary>
		/// empty and zero are both all zeros, like default(Quaternion), and neither is a rotation.
		/// identity is the value that leaves a rotation unchanged under Multiply.
		/// </summary>
		static readonly Quaternion empty = new Quaternion ();
		static readonly Quaternion zero = new Quaternion (0f, 0f, 0f, 0f);
		static readonly Quaternion identity = new Quaternion (1f, 0f, 0f, 0f);

		public static Quaternion Empty {
			get { return empty; }
		}

		public static Quaternion Zero {
			get { return zero; }
		}

		public static Quaternion Identity {
			get { return identity; }
		}

		/// <summary>
		/// Sums in float, then narrows the result of Math.Sqrt from double. LengthSquared skips the
		/// root when only a comparison is needed.
		/// </summary>
		public float Length {
			get { return (float)Math.Sqrt (W * W + I * I + J * J + K * K); }
		}

		public float LengthSquared {
			get { return W * W + I * I + J * J + K * K; }
		}

		#region Equals

		public override bool Equals (object obj)
		{
			return obj is Quaternion && Equals ((Quaternion)obj);
		}

		/// <summary>
		/// Compares exactly. A NaN part never compares equal, so such a value is not equal to
		/// itself here or under ==. q and -q describe the same rotation but compare unequal.
		/// </summary>
		public bool Equals (Quaternion other)
		{
			return W == other.W &&
				I == other.I &&
				J == other.J &&
				K == other.K;
		}

		/// <summary>
		/// Uses an inclusive absolute tolerance on each part. Example: a delta of 0.001 accepts (1,
		/// 0.0005, 0, 0) against Identity. A negative or NaN delta always gives false.
		/// </summary>
		public bool Equals (Quaternion other, float delta)
		{
			return Math.Abs (W - other.W) <= delta &&
				Math.Abs (I - other.I) <= delta &&
				Math.Abs (J - other.J) <= delta &&
				Math.Abs (K - other.K) <= delta;
		}

		public override int GetHashCode ()
		{
			return W.GetHashCode () + I.GetHashCode () + J.GetHashCode () + K.GetHashCode ();
		}

		/// <summary>
		/// "F" with the invariant culture gives two decimals, so Identity prints as "[1.00 0.00
		/// 0.00 0.00]".
		/// </summary>
		public override string ToString ()
		{
			StringBuilder s = new StringBuilder ();
			s.Append ('[');
			s.Append (W.ToString ("F", CultureInfo.InvariantCulture));
			s.Append (' ');
			s.Append (I.ToString ("F", CultureInfo.InvariantCulture));
			s.Append (' ');
			s.Append (J.ToString ("F", CultureInfo.InvariantCulture));
			s.Append (' ');
			s.Append (K.ToString ("F", CultureInfo.InvariantCulture));
			s.Append (']');
			return s.ToString ();
		}

		/// <summary>
		/// Each float gets format and formatProvider; a null provider means the current culture.
		/// Spaces separate the parts, so a comma decimal separator does not run into them.
		/// </summary>
		public string ToString (string format, IFormatProvider formatProvider)
		{
			StringBuilder s = new StringBuilder ();
			s.Append ('[');
			s.Append (W.ToString (format, formatProvider));
			s.Append (' ');
			s.Append (I.ToString (format, formatProvider));
			s.Append (' ');
			s.Append (J.ToString (format, formatProvider));
			s.Append (' ');
			s.Append (K.ToString (format, formatProvider));
			s.Append (']');
			return s.ToString ();
		}

		#endregion

		#region ToArray

		/// <summary>
		/// The order is W, I, J, K, with W first.
		/// </summary>
		public float[] ToArray ()
		{
			float[] array = new float[4];
			array [0] = W;
			array [1] = I;
			array [2] = J;
			array [3] = K;
			return array;
		}

		#endregion

		#region Concatenate

		/// <summary>
		/// Replaces this with value * this, with value on the left. This is the reverse of the
		/// instance Multiply.
		/// </summary>
		public void Concatenate (Quaternion value)
		{
			float r1 = value.W * W - value.I * I - value.J * J - value.K * K;
			float x1 = value.W * I + value.I * W + value.J * K - value.K * J;
			float y1 = value.W * J - value.I * K + value.J * W + value.K * I;
			float z1 = value.W * K + value.I * J - value.J * I + value.K * W;
			W = r1;
			I = x1;
			J = y1;
			K = z1;
		}

		/// <summary>
		/// Returns value2 * value1, the reverse operand order of Multiply(value1, value2). The
		/// product is not commutative, so swapping the operands changes the result for most inputs.
		/// </summary>
		public static Quaternion Concatenate (Quaternion value1, Quaternion value2)
		{
			float r1 = value2.W * value1.W - value2.I * value1.I - value2.J * value1.J - value2.K * value1.K;
			float x1 = value2.W * value1.I + value2.I * value1.W + value2.J * value1.K - value2.K * value1.J;
			float y1 = value2.W * value1.J - value2.I * value1.K + value2.J * value1.W + value2.K * value1.I;
			float z1 = value2.W * value1.K + value2.I * value1.J - value2.J * value1.I + value2.K * value1.W;
			value1.W = r1;
			value1.I = x1;
			value1.J = y1;
			value1.K = z1;
			return value1;
		}

		/// <summary>
		/// All four parts go into locals before result is written, so result may be the same
		/// variable as value1 or value2.
		/// </summary>
		public static void Concatenate (ref Quaternion value1, ref Quaternion value2, out Quaternion result)
		{
			float r1 = value2.W * value1.W - value2.I * value1.I - value2.J * value1.J - value2.K * value1.K;
			float x1 = value2.W * value1.I + value2.I * value1.W + value2.J * value1.K - value2.K * value1.J;
			float y1 = value2.W * value1.J - value2.I * value1.K + value2.J * value1.W + value2.K * value1.I;
			float z1 = value2.W * value1.K + value2.I * value1.J - value2.J * value1.I + value2.K * value1.W;
			result.W = r1;
			result.I = x1;
			result.J = y1;
			result.K = z1;
		}

		#endregion

		#region Normalize

		/// <summary>
		/// Scales to unit length with one reciprocal and four multiplies. For a zero-length value,
		/// 1/0 is infinity and 0 × infinity is NaN, so every part becomes NaN.
		/// </summary>
		public void Normalize ()
		{
			float num = 1.0f / Length;
			W *= num;
			I *= num;
			J *= num;
			K *= num;
		}

		public static Quaternion Normalize (Quaternion value)
		{
			float num = 1.0f / value.Length;
			value.W = value.W * num;
			value.I = value.I * num;
			value.J = value.J * num;
			value.K = value.K * num;
			return value;
		}

		public static void Normalize (ref Quaternion value, out Quaternion result)
		{
			float num = 1.0f / value.Length;
			result.W = value.W * num;
			result.I = value.I * num;
			result.J = value.J * num;
			result.K = value.K * num;
		}

		#endregion

		#region Conjugate

		/// <summary>
		/// For a unit value the conjugate is the inverse rotation. Otherwise the inverse is the
		/// conjugate divided by LengthSquared.
		/// </summary>
		public void Conjugate ()
		{
			I = -I;
			J = -J;
			K = -K;
		}

		public static Quaternion Conjugate (Quaternion value)
		{
			value.I = -value.I;
			value.J = -value.J;
			value.K = -value.K;
			return value;
		}

		public static void Conjugate (ref Quaternion value, out Quaternion result)
		{
			result.W = value.W;
			result.I = -value.I;
			result.J = -value.J;
			result.K = -value.K;
		}

		#endregion

		#region Negate

		/// <summary>
		/// The negated value is the same rotation, but the sign of its Dot with any other value
		/// flips. Slerp depends on that sign.
		/// </summary>
		public void Negate ()
		{
			W = -W;
			I = -I;
			J = -J;
			K = -K;
		}

		public static Quaternion Negate (Quaternion value)
		{
			value.W = -value.W;
			value.I = -value.I;
			value.J = -value.J;
			value.K = -value.K;
			return value;
		}

		public static void Negate (ref Quaternion value, out Quaternion result)
		{
			result.W = -value.W;
			result.I = -value.I;
			result.J = -value.J;
			result.K = -value.K;
		}

		#endregion

		#region Add

		public void Add (Quaternion value)
		{
			W += value.W;
			I += value.I;
			J += value.J;
			K += value.K;
		}

		public static Quaternion Add (Quaternion value1, Quaternion value2)
		{
			value1.W = value1.W + value2.W;
			value1.I = value1.I + value2.I;
			value1.J = value1.J + value2.J;
			value1.K = value1.K + value2.K;
			return value1;
		}

		public static void Add (ref Quaternion value1, ref Quaternion value2, out Quaternion result)
		{
			result.W = value1.W + value2.W;
			result.I = value1.I + value2.I;
			result.J = value1.J + value2.J;
			result.K = value1.K + value2.K;
		}

		#endregion

		#region Subtract

		public void Subtract (Quaternion value)
		{
			W -= value.W;
			I -= value.I;
			J -= value.J;
			K -= value.K;
		}

		public static Quaternion Subtract (Quaternion value1, Quaternion value2)
		{
			value1.W = value1.W - value2.W;
			value1.I = value1.I - value2.I;
			value1.J = value1.J - value2.J;
			value1.K = value1.K - value2.K;
			return value1;
		}

		public static void Subtract (ref Quaternion value1, ref Quaternion value2, out Quaternion result)
		{
			result.W = value1.W - value2.W;
			result.I = value1.I - value2.I;
			result.J = value1.J - value2.J;
			result.K = value1.K - value2.K;
		}

		#endregion

		#region Multiply

		/// <summary>
		/// Replaces this with this * value, with this on the left.
		/// </summary>
		public void Multiply (Quaternion value)
		{
			float r1 = W * value.W - I * value.I - J * value.J - K * value.K;
			float x1 = W * value.I + I * value.W + J * value.K - K * value.J;
			float y1 = W * value.J - I * value.K + J * value.W + K * value.I;
			float z1 = W * value.K + I * value.J - J * value.I + K * value.W;
			W = r1;
			I = x1;
			J = y1;
			K = z1;
		}

		/// <summary>
		/// Hamilton product value1 * value2, the same as operator *. Example: (0, 1, 0, 0) * (0, 0,
		/// 1, 0) gives (0, 0, 0, 1), while the reverse order gives (0, 0, 0, -1).
		/// </summary>
		public static Quaternion Multiply (Quaternion value1, Quaternion value2)
		{
			float r1 = value1.W * value2.W - value1.I * value2.I - value1.J * value2.J - value1.K * value2.K;
			float x1 = value1.W * value2.I + value1.I * value2.W + value1.J * value2.K - value1.K * value2.J;
			float y1 = value1.W * value2.J - value1.I * value2.K + value1.J * value2.W + value1.K * value2.I;
			float z1 = value1.W * value2.K + value1.I * value2.J - value1.J * value2.I + value1.K * value2.W;
			value1.W = r1;
			value1.I = x1;
			value1.J = y1;
			value1.K = z1;
			return value1;
		}

		/// <summary>
		/// All four parts go into locals first, so result may alias either input.
		/// </summary>
		public static void Multiply (ref Quaternion value1, ref Quaternion value2, out Quaternion result)
		{
			float r1 = value1.W * value2.W - value1.I * value2.I - value1.J * value2.J - value1.K * value2.K;
			float x1 = value1.W * value2.I + value1.I * value2.W + value1.J * value2.K - value1.K * value2.J;
			float y1 = value1.W * value2.J - value1.I * value2.K + value1.J * value2.W + value1.K * value2.I;
			float z1 = value1.W * value2.K + value1.I * value2.J - value1.J * value2.I + value1.K * value2.W;
			result.W = r1;
			result.I = x1;
			result.J = y1;
			result.K = z1;
		}

		public void Multiply (float value)
		{
			W *= value;
			I *= value;
			J *= value;
			K *= value;
		}

		public static Quaternion Multiply (Quaternion value1, float value2)
		{
			value1.W = value1.W * value2;
			value1.I = value1.I * value2;
			value1.J = value1.J * value2;
			value1.K = value1.K * value2;
			return value1;
		}

		public static void Multiply (ref Quaternion value1, float value2, out Quaternion result)
		{
			result.W = value1.W * value2;
			result.I = value1.I * value2;
			result.J = value1.J * value2;
			result.K = value1.K * value2;
		}

		#endregion

		#region Divide

		/// <summary>
		/// Multiplies by the reciprocal, so a result can differ from true division in the last bit.
		/// A zero divisor turns nonzero parts into ±infinity and zero parts into NaN.
		/// </summary>
		public void Divide (float value)
		{
			value = 1.0f / value;
			W *= value;
			I *= value;
			J *= value;
			K *= value;
		}

		public static Quaternion Divide (Quaternion value1, float value2)
		{
			value2 = 1.0f / value2;
			value1.W = value1.W * value2;
			value1.I = value1.I * value2;
			value1.J = value1.J * value2;
			value1.K = value1.K * value2;
			return value1;
		}

		public static void Divide (ref Quaternion value1, float value2, out Quaternion result)
		{
			value2 = 1.0f / value2;
			result.W = value1.W * value2;
			result.I = value1.I * value2;
			result.J = value1.J * value2;
			result.K = value1.K * value2;
		}

		#endregion

		#region Dot

		/// <summary>
		/// For unit values, the absolute value of the result is the cosine of half the angle
		/// between the two rotations.
		/// </summary>
		public static float Dot (Quaternion value1, Quaternion value2)
		{
			return value1.W * value2.W + value1.I * value2.I + value1.J * value2.J + value1.K * value2.K;
		}

		public static void Dot (ref Quaternion value1, ref Quaternion value2, out float result)
		{
			result = value1.W * value2.W + value1.I * value2.I + value1.J * value2.J + value1.K * value2.K;
		}

		#endregion

		#region Lerp

		/// <summary>
		/// An amount of 0 gives value1 and 1 gives value2. Amounts outside that range extrapolate.
		/// The result is not renormalised.
		/// </summary>
		public static Quaternion Lerp (Quaternion value1, Quaternion value2, float amount)
		{
			value1.W = value1.W + (value2.W - value1.W) * amount;
			value1.I = value1.I + (value2.I - value1.I) * amount;
			value1.J = value1.J + (value2.J - value1.J) * amount;
			value1.K = value1.K + (value2.K - value1.K) * amount;
			return value1;
		}

		public static void Lerp (ref Quaternion value1, ref Quaternion value2, float amount, out Quaternion result)
		{
			result.W = value1.W + (value2.W - value1.W) * amount;
			result.I = value1.I + (value2.I - value1.I) * amount;
			result.J = value1.J + (value2.J - value1.J) * amount;
			result.K = value1.K + (value2.K - value1.K) * amount;
		}

		/// <summary>
		/// Blends componentwise, then rescales to unit length. Unlike Slerp, the sign of the dot
		/// product is not inspected, so value2 and -value2 give different paths. If the blend
		/// passes through zero, every part becomes NaN.
		/// </summary>
		public static Quaternion NormalizedLerp (Quaternion value1, Quaternion value2, float amount)
		{
			value1.W = value1.W + (value2.W - value1.W) * amount;
			value1.I = value1.I + (value2.I - value1.I) * amount;
			value1.J = value1.J + (value2.J - value1.J) * amount;
			value1.K = value1.K + (value2.K - value1.K) * amount;
			value1.Normalize ();
			return value1;
		}

		public static void NormalizedLerp (ref Quaternion value1, ref Quaternion value2, float amount, out Quaternion result)
		{
			result.W = value1.W + (value2.W - value1.W) * amount;
			result.I = value1.I + (value2.I - value1.I) * amount;
			result.J = value1.J + (value2.J - value1.J) * amount;
			result.K = value1.K + (value2.K - value1.K) * amount;
			result.Normalize ();
		}

		#endregion

		#region Slerp

		/// <summary>
		/// Spherical blend along the shorter arc between two rotations. Both inputs are expected to
		/// be unit length, because the weights come from the angle between them. Example: Identity
		/// to (0.7071, 0, 0, 0.7071) at amount 0.5 gives a dot of 0.7071, an angle of π/4 and
		/// weights sin(π/8)/sin(π/4) ≈ 0.5412 each, so W ≈ 0.9239 and K ≈ 0.3827.
		/// </summary>
		public static Quaternion Slerp (Quaternion value1, Quaternion value2, float amount)
		{
			bool neg = false;
			float num2 = value1.W * value2.W + value1.I * value2.I + value1.J * value2.J + value1.K * value2.K;
			// A negative dot means the inputs lie on opposite halves. q and -q are the same
			// rotation, so flipping the dot here and the second weight below takes the short way
			// round. It also keeps the Acos argument non-negative.
			if (num2 < 0.0f) {
				neg = true;
				num2 = -num2;
			}
			float num3 = 1.0f - amount;
			float num4 = amount;
			// When the inputs are nearly parallel, Sin(num5) approaches zero, so the weights stay
			// the plain linear 1 - amount and amount. That linear result is not renormalised.
			if (num2 < 0.99999f) {
				float num5 = (float)Math.Acos (num2);
				float num6 = 1.0f / (float)Math.Sin (num5);
				num3 = (float)Math.Sin (num5 * num3) * num6;
				num4 = (float)Math.Sin (num5 * num4) * num6;
			}
			// The sign goes on only after the weights are worked out, so the sine terms above
			// always use the non-negative angle.
			if (neg) {
				num4 = -num4;
			}
			value1.W = num3 * value1.W + num4 * value2.W;
			value1.I = num3 * value1.I + num4 * value2.I;
			value1.J = num3 * value1.J + num4 * value2.J;
			value1.K = num3 * value1.K + num4 * value2.K;
			return value1;
		}

		/// <summary>
		/// Same steps as the by-value overload. The weights are computed before result is written,
		/// and each part reads only the same part of the inputs, so result may be the same variable
		/// as value1 or value2.
		/// </summary>
		public static void Slerp (ref Quaternion value1, ref Quaternion value2, float amount, out Quaternion result)
		{
			bool neg = false;
			float num2 = value1.W * value2.W + value1.I * value2.I + value1.J * value2.J + value1.K * value2.K;
			if (num2 < 0.0f) {
				neg = true;
				num2 = -num2;
			}
			float num3 = 1.0f - amount;
			float num4 = amount;
			if (num2 < 0.99999f) {
				float num5 = (float)Math.Acos (num2);
				float num6 = 1.0f / (float)Math.Sin (num5);
				num3 = (float)Math.Sin (num5 * num3) * num6;
				num4 = (float)Math.Sin (num5 * num4) * num6;
			}
			if (neg) {
				num4 = -num4;
			}
			result.W = num3 * value1.W + num4 * value2.W;
			result.I = num3 * value1.I + num4 * value2.I;
			result.J = num3 * value1.J + num4 * value2.J;
			result.K = num3 * value1.K + num4 * value2.K;
		}

		#endregion

		#region RotateX

		/// <summary>
		/// Multiplies (cos(a/2), sin(a/2), 0, 0) onto the left of this. The angle is halved because
		/// a quaternion stores half its turn. A full 2π turn flips every sign: it is the same
		/// rotation, but it does not compare equal under ==.
		/// </summary>
		public void RotateX (float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float num5 = (float)Math.Sin (angleInRadians);
			float num4 = (float)Math.Cos (angleInRadians);
			float num3 = num4 * W - num5 * I;
			float num2 = num4 * I + num5 * W;
			float num = num4 * J - num5 * K;
			float num6 = num4 * K + num5 * J;
			W = num3;
			I = num2;
			J = num;
			K = num6;
		}

		public static Quaternion RotateX (Quaternion value, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float num5 = (float)Math.Sin (angleInRadians);
			float num4 = (float)Math.Cos (angleInRadians);
			float num3 = num4 * value.W - num5 * value.I;
			float num2 = num4 * value.I + num5 * value.W;
			float num = num4 * value.J - num5 * value.K;
			float num6 = num4 * value.K + num5 * value.J;
			value.W = num3;
			value.I = num2;
			value.J = num;
			value.K = num6;
			return value;
		}

		public static void RotateX (ref Quaternion value, float angleInRadians, out Quaternion result)
		{
			angleInRadians *= 0.5f;
			float num5 = (float)Math.Sin (angleInRadians);
			float num4 = (float)Math.Cos (angleInRadians);
			float num3 = num4 * value.W - num5 * value.I;
			float num2 = num4 * value.I + num5 * value.W;
			float num = num4 * value.J - num5 * value.K;
			float num6 = num4 * value.K + num5 * value.J;
			result.W = num3;
			result.I = num2;
			result.J = num;
			result.K = num6;
		}

		#endregion

		#region RotateY

		/// <summary>
		/// Multiplies (cos(a/2), 0, sin(a/2), 0) onto the left of this. The halving is as in
		/// RotateX.
		/// </summary>
		public void RotateY (float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float num5 = (float)Math.Sin (angleInRadians);
			float num4 = (float)Math.Cos (angleInRadians);
			float num3 = num4 * W - num5 * J;
			float num2 = num4 * I + num5 * K;
			float num = num4 * J + num5 * W;
			float num6 = num4 * K - num5 * I;
			W = num3;
			I = num2;
			J = num;
			K = num6;
		}

		public static Quaternion RotateY (Quaternion value, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float num5 = (float)Math.Sin (angleInRadians);
			float num4 = (float)Math.Cos (angleInRadians);
			float num3 = num4 * value.W - num5 * value.J;
			float num2 = num4 * value.I + num5 * value.K;
			float num = num4 * value.J + num5 * value.W;
			float num6 = num4 * value.K - num5 * value.I;
			value.W = num3;
			value.I = num2;
			value.J = num;
			value.K = num6;
			return value;
		}

		public static void RotateY (ref Quaternion value, float angleInRadians, out Quaternion result)
		{
			angleInRadians *= 0.5f;
			float num5 = (float)Math.Sin (angleInRadians);
			float num4 = (float)Math.Cos (angleInRadians);
			float num3 = num4 * value.W - num5 * value.J;
			float num2 = num4 * value.I + num5 * value.K;
			float num = num4 * value.J + num5 * value.W;
			float num6 = num4 * value.K - num5 * value.I;
			result.W = num3;
			result.I = num2;
			result.J = num;
			result.K = num6;
		}

		#endregion

		#region RotateZ

		/// <summary>
		/// Multiplies (cos(a/2), 0, 0, sin(a/2)) onto the left of this. The halving is as in
		/// RotateX.
		/// </summary>
		public void RotateZ (float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float num5 = (float)Math.Sin (angleInRadians);
			float num4 = (float)Math.Cos (angleInRadians);
			float num3 = num4 * W - num5 * K;
			float num2 = num4 * I - num5 * J;
			float num = num4 * J + num5 * I;
			float num6 = num4 * K + num5 * W;
			W = num3;
			I = num2;
			J = num;
			K = num6;
		}

		public static Quaternion RotateZ (Quaternion value, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float num5 = (float)Math.Sin (angleInRadians);
			float num4 = (float)Math.Cos (angleInRadians);
			float num3 = num4 * value.W - num5 * value.K;
			float num2 = num4 * value.I - num5 * value.J;
			float num = num4 * value.J + num5 * value.I;
			float num6 = num4 * value.K + num5 * value.W;
			value.W = num3;
			value.I = num2;
			value.J = num;
			value.K = num6;
			return value;
		}

		public static void RotateZ (ref Quaternion value, float angleInRadians, out Quaternion result)
		{
			angleInRadians *= 0.5f;
			float num5 = (float)Math.Sin (angleInRadians);
			float num4 = (float)Math.Cos (angleInRadians);
			float num3 = num4 * value.W - num5 * value.K;
			float num2 = num4 * value.I - num5 * value.J;
			float num = num4 * value.J + num5 * value.I;
			float num6 = num4 * value.K + num5 * value.W;
			result.W = num3;
			result.I = num2;
			result.J = num;
			result.K = num6;
		}

		#endregion

		#region RotateAxisAngle

		/// <summary>
		/// Left-multiplies this by the rotation that CreateFromAxisAngle would build. The axis is
		/// not normalised, so a non-unit axis scales the vector part of that rotation.
		/// </summary>
		public void RotateAxisAngle (Vector3 axis, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float num7 = (float)Math.Sin (angleInRadians);
			float num6 = (float)Math.Cos (angleInRadians);
			float num5 = num7 * axis.X;
			float num4 = num7 * axis.Y;
			float num3 = num7 * axis.Z;
			float num2 = num6 * W - num5 * I - num4 * J - num3 * K;
			float num = num6 * I + num5 * W + num4 * K - num3 * J;
			float num10 = num6 * J - num5 * K + num4 * W + num3 * I;
			float num9 = num6 * K + num5 * J - num4 * I + num3 * W;
			W = num2;
			I = num;
			J = num10;
			K = num9;
		}

		public static Quaternion RotateAxisAngle (Quaternion value, Vector3 axis, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float num7 = (float)Math.Sin (angleInRadians);
			float num6 = (float)Math.Cos (angleInRadians);
			float num5 = num7 * axis.X;
			float num4 = num7 * axis.Y;
			float num3 = num7 * axis.Z;
			float num2 = num6 * value.W - num5 * value.I - num4 * value.J - num3 * value.K;
			float num = num6 * value.I + num5 * value.W + num4 * value.K - num3 * value.J;
			float num10 = num6 * value.J - num5 * value.K + num4 * value.W + num3 * value.I;
			float num9 = num6 * value.K + num5 * value.J - num4 * value.I + num3 * value.W;
			value.W = num2;
			value.I = num;
			value.J = num10;
			value.K = num9;
			return value;
		}

		public static void RotateAxisAngle (ref Quaternion value, ref Vector3 axis, float angleInRadians, out Quaternion result)
		{
			angleInRadians *= 0.5f;
			float num7 = (float)Math.Sin (angleInRadians);
			float num6 = (float)Math.Cos (angleInRadians);
			float num5 = num7 * axis.X;
			float num4 = num7 * axis.Y;
			float num3 = num7 * axis.Z;
			float num2 = num6 * value.W - num5 * value.I - num4 * value.J - num3 * value.K;
			float num = num6 * value.I + num5 * value.W + num4 * value.K - num3 * value.J;
			float num10 = num6 * value.J - num5 * value.K + num4 * value.W + num3 * value.I;
			float num9 = num6 * value.K + num5 * value.J - num4 * value.I + num3 * value.W;
			result.W = num2;
			result.I = num;
			result.J = num10;
			result.K = num9;
		}

		#endregion

		#region RotateYawPitchRoll

		/// <summary>
		/// Left-multiplies this by the rotation that CreateFromYawPitchRoll builds. Here num holds
		/// its W part, and num4, num3 and num2 hold its I, J and K parts.
		/// </summary>
		public void RotateYawPitchRoll (float yawAngleInRadians, float pitchAngleInRadians, float rollAngleInRadians)
		{
			pitchAngleInRadians *= 0.5f;
			float num10 = (float)Math.Sin (pitchAngleInRadians);
			float num9 = (float)Math.Cos (pitchAngleInRadians);
			yawAngleInRadians *= 0.5f;
			float num8 = (float)Math.Sin (yawAngleInRadians);
			float num7 = (float)Math.Cos (yawAngleInRadians);
			rollAngleInRadians *= 0.5f;
			float num6 = (float)Math.Sin (rollAngleInRadians);
			float num5 = (float)Math.Cos (rollAngleInRadians);
			float num4 = num10 * num7 * num5 + num9 * num8 * num6;
			float num3 = num9 * num8 * num5 - num10 * num7 * num6;
			float num2 = num9 * num7 * num6 - num10 * num8 * num5;
			float num = num9 * num7 * num5 + num10 * num8 * num6;
			float num15 = num * W - num4 * I - num3 * J - num2 * K;
			float num14 = num * I + num4 * W + num3 * K - num2 * J;
			float num13 = num * J - num4 * K + num3 * W + num2 * I;
			float num12 = num * K + num4 * J - num3 * I + num2 * W;
			W = num15;
			I = num14;
			J = num13;
			K = num12;
		}

		public static Quaternion RotateYawPitchRoll (Quaternion value, float yawAngleInRadians, float pitchAngleInRadians, float rollAngleInRadians)
		{
			pitchAngleInRadians *= 0.5f;
			float num10 = (float)Math.Sin (pitchAngleInRadians);
			float num9 = (float)Math.Cos (pitchAngleInRadians);
			yawAngleInRadians *= 0.5f;
			float num8 = (float)Math.Sin (yawAngleInRadians);
			float num7 = (float)Math.Cos (yawAngleInRadians);
			rollAngleInRadians *= 0.5f;
			float num6 = (float)Math.Sin (rollAngleInRadians);
			float num5 = (float)Math.Cos (rollAngleInRadians);
			float num4 = num10 * num7 * num5 + num9 * num8 * num6;
			float num3 = num9 * num8 * num5 - num10 * num7 * num6;
			float num2 = num9 * num7 * num6 - num10 * num8 * num5;
			float num = num9 * num7 * num5 + num10 * num8 * num6;
			float num15 = num * value.W - num4 * value.I - num3 * value.J - num2 * value.K;
			float num14 = num * value.I + num4 * value.W + num3 * value.K - num2 * value.J;
			float num13 = num * value.J - num4 * value.K + num3 * value.W + num2 * value.I;
			float num12 = num * value.K + num4 * value.J - num3 * value.I + num2 * value.W;
			value.W = num15;
			value.I = num14;
			value.J = num13;
			value.K = num12;
			return value;
		}

		/// <summary>
		/// Gives the same result as the other two overloads, but the temporaries are shifted. Here
		/// num4 holds W, and num3, num2 and num hold I, J and K. Keep this in mind when editing the
		/// overloads side by side.
		/// </summary>
		public static void RotateYawPitchRoll (ref Quaternion value, float yawAngleInRadians, float pitchAngleInRadians, float rollAngleInRadians, out Quaternion result)
		{
			pitchAngleInRadians *= 0.5f;
			float num10 = (float)Math.Sin (pitchAngleInRadians);
			float num9 = (float)Math.Cos (pitchAngleInRadians);
			yawAngleInRadians *= 0.5f;
			float num8 = (float)Math.Sin (yawAngleInRadians);
			float num7 = (float)Math.Cos (yawAngleInRadians);
			rollAngleInRadians *= 0.5f;
			float num6 = (float)Math.Sin (rollAngleInRadians);
			float num5 = (float)Math.Cos (rollAngleInRadians);
			float num4 = num9 * num7 * num5 + num10 * num8 * num6;
			float num3 = num10 * num7 * num5 + num9 * num8 * num6;
			float num2 = num9 * num8 * num5 - num10 * num7 * num6;
			float num = num9 * num7 * num6 - num10 * num8 * num5;
			float num15 = num4 * value.W - num3 * value.I - num2 * value.J - num * value.K;
			float num14 = num4 * value.I + num3 * value.W + num2 * value.K - num * value.J;
			float num13 = num4 * value.J - num3 * value.K + num2 * value.W + num * value.I;
			float num12 = num4 * value.K + num3 * value.J - num2 * value.I + num * value.W;
			result.W = num15;
			result.I = num14;
			result.J = num13;
			result.K = num12;
		}

		#endregion

		#region CreateFromAxisAngle

		/// <summary>
		/// The result is unit length only for a unit axis; its length is sqrt(cos² + sin²·|axis|²).
		/// Example: axis (0, 0, 1) with π/2 gives W = K ≈ 0.7071. A zero axis gives (cos(a/2), 0,
		/// 0, 0).
		/// </summary>
		public static Quaternion CreateFromAxisAngle (Vector3 axis, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float num4 = (float)Math.Sin (angleInRadians);
			float num = (float)Math.Cos (angleInRadians);
			return new Quaternion {
				W = num,
				I = num4 * axis.X,
				J = num4 * axis.Y,
				K = num4 * axis.Z
			};
		}

		public static void CreateFromAxisAngle (ref Vector3 axis, float angleInRadians, out Quaternion result)
		{
			angleInRadians *= 0.5f;
			float num2 = (float)Math.Sin (angleInRadians);
			float num = (float)Math.Cos (angleInRadians);
			result.W = num;
			result.I = num2 * axis.X;
			result.J = num2 * axis.Y;
			result.K = num2 * axis.Z;
		}

		/// <summary>
		/// Creates a new <see cref="Quaternion"/> from yaw, pitch and roll.
		/// </summary>
		/// <param name="yawAngleInRadians">The yaw angle, in radians, around the y-axis.</param>
		/// <param name="pitchAngleInRadians">The pitch angle, in radians, around the x-axis.</param>
		/// <param name="rollAngleInRadians">The roll angle, in radians, around the z-axis.</param>
		/// <returns>The newly created <see cref="Quaternion"/>.</returns>
		public static Quaternion CreateFromYawPitchRoll (float yawAngleInRadians, float pitchAngleInRadians, float rollAngleInRadians)
		{
			pitchAngleInRadians *= 0.5f;
			float num10 = (float)Math.Sin (pitchAngleInRadians);
			float num9 = (float)Math.Cos (pitchAngleInRadians);
			yawAngleInRadians *= 0.5f;
			float num8 = (float)Math.Sin (yawAngleInRadians);
			float num7 = (float)Math.Cos (yawAngleInRadians);
			rollAngleInRadians *= 0.5f;
			float num6 = (float)Math.Sin (rollAngleInRadians);
			float num5 = (float)Math.Cos (rollAngleInRadians);
			// Each part mixes the half-angle sines and cosines of all three angles. Example: yaw π
			// with zero pitch and roll gives J ≈ 1. W comes out tiny rather than exactly 0,
			// because the float cosine of π/2 is not exactly zero.
			return new Quaternion {
				W = num9 * num7 * num5 + num10 * num8 * num6,
				I = num10 * num7 * num5 + num9 * num8 * num6,
				J = num9 * num8 * num5 - num10 * num7 * num6,
				K = num9 * num7 * num6 - num10 * num8 * num5
			};
		}

		public static void CreateFromYawPitchRoll (float yawAngleInRadians, float pitchAngleInRadians, float rollAngleInRadians, out Quaternion result)
		{
			pitchAngleInRadians *= 0.5f;
			float num10 = (float)Math.Sin (pitchAngleInRadians);
			float num9 = (float)Math.Cos (pitchAngleInRadians);
			yawAngleInRadians *= 0.5f;
			float num8 = (float)Math.Sin (yawAngleInRadians);
			float num7 = (float)Math.Cos (yawAngleInRadians);
			rollAngleInRadians *= 0.5f;
			float num6 = (float)Math.Sin (rollAngleInRadians);
			float num5 = (float)Math.Cos (rollAngleInRadians);
			result.W = num9 * num7 * num5 + num10 * num8 * num6;
			result.I = num10 * num7 * num5 + num9 * num8 * num6;
			result.J = num9 * num8 * num5 - num10 * num7 * num6;
			result.K = num9 * num7 * num6 - num10 * num8 * num5;
		}

		#endregion

		#region CreateFromRotationMatrix

		/// <summary>
		/// Builds a rotation from the upper 3×3 of a pure rotation matrix. Scale or shear in those
		/// elements gives a result that is not unit length. Each branch takes the square root of
		/// the largest candidate, the trace or one diagonal term, so the divisor stays well away
		/// from zero.
		/// </summary>
		public static Quaternion CreateFromRotationMatrix (Matrix matrix)
		{
			float num8, num4, num3, num2, num;
			Quaternion result;
			// With a positive trace, 4W² = 1 + trace > 1, so W is at least 0.5 in size. Example
			// with the identity matrix: num8 = 4 and num4 = 0.5 / 2 = 0.25, so W = 1 and the other
			// parts are 0.
			if ((matrix.M11 + matrix.M22 + matrix.M33) > 0f) {
				num8 = 1f + matrix.M11 + matrix.M22 + matrix.M33;
				num4 = 0.5f / (float)Math.Sqrt (num8);
				result.W = num4 * num8;
				// The vector parts come from differences such as M23 - M32. A transposed matrix
				// gives the conjugate, which is the opposite rotation.
				result.I = (matrix.M23 - matrix.M32) * num4;
				result.J = (matrix.M31 - matrix.M13) * num4;
				result.K = (matrix.M12 - matrix.M21) * num4;
			} else if ((matrix.M11 > matrix.M22) && (matrix.M11 > matrix.M33)) {
				num3 = 1f + matrix.M11 - matrix.M22 - matrix.M33;
				num2 = 0.5f / (float)Math.Sqrt (num3);
				result.W = (matrix.M23 - matrix.M32) * num2;
				result.I = num2 * num3;
				result.J = (matrix.M12 + matrix.M21) * num2;
				result.K = (matrix.M31 + matrix.M13) * num2;
			} else if (matrix.M22 > matrix.M33) {
				num = 1f - matrix.M11 + matrix.M22 - matrix.M33;
				float num7 = 0.5f / (float)Math.Sqrt (num);
				result.W = (matrix.M31 - matrix.M13) * num7;
				result.I = (matrix.M12 + matrix.M21) * num7;
				result.J = num7 * num;
				result.K = (matrix.M23 + matrix.M32) * num7;
			} else {
				float num6 = 1f - matrix.M11 - matrix.M22 + matrix.M33;
				float num5 = 0.5f / (float)Math.Sqrt (num6);
				result.W = (matrix.M12 - matrix.M21) * num5;
				result.I = (matrix.M31 + matrix.M13) * num5;
				result.J = (matrix.M23 + matrix.M32) * num5;
				result.K = num5 * num6;
			}
			return result;
		}

		/// <summary>
		/// Same four branches as the by-value overload. Every branch assigns all of result, as the
		/// out parameter requires.
		/// </summary>
		public static void CreateFromRotationMatrix (ref Matrix matrix, out Quaternion result)
		{
			float num8, num4, num3, num2;
			if ((matrix.M11 + matrix.M22 + matrix.M33) > 0f) {
				num8 = 1f + matrix.M11 + matrix.M22 + matrix.M33;
				num4 = 0.5f / (float)Math.Sqrt (num8);
				result.W = num4 * num8;
				result.I = (matrix.M23 - matrix.M32) * num4;
				result.J = (matrix.M31 - matrix.M13) * num4;
				result.K = (matrix.M12 - matrix.M21) * num4;
			} else if ((matrix.M11 > matrix.M22) && (matrix.M11 > matrix.M33)) {
				num3 = 1f + matrix.M11 - matrix.M22 - matrix.M33;
				num2 = 0.5f / (float)Math.Sqrt (num3);
				result.W = (matrix.M23 - matrix.M32) * num2;
				result.I = num2 * num3;
				result.J = (matrix.M12 + matrix.M21) * num2;
				result.K = (matrix.M31 + matrix.M13) * num2;
			} else if (matrix.M22 > matrix.M33) {
				float num = 1f - matrix.M11 + matrix.M22 - matrix.M33;
				float num7 = 0.5f / (float)Math.Sqrt (num);
				result.W = (matrix.M31 - matrix.M13) * num7;
				result.I = (matrix.M12 + matrix.M21) * num7;
				result.J = num7 * num;
				result.K = (matrix.M23 + matrix.M32) * num7;
			} else {
				float num6 = 1f - matrix.M11 - matrix.M22 + matrix.M33;
				float num5 = 0.5f / (float)Math.Sqrt (num6);
				result.W = (matrix.M12 - matrix.M21) * num5;
				result.I = (matrix.M31 + matrix.M13) * num5;
				result.J = (matrix.M23 + matrix.M32) * num5;
				result.K = num5 * num6;
			}
		}

		#endregion

		#region Operators

		/// <summary>
		/// Uses the same exact comparison as Equals(Quaternion). != is its exact negation, so a NaN
		/// part makes != true.
		/// </summary>
		public static bool operator == (Quaternion value1, Quaternion value2)
		{
			return value1.W == value2.W &&
				value1.I == value2.I &&
				value1.J == value2.J &&
				value1.K == value2.K;
		}

		public static bool operator != (Quaternion value1, Quaternion value2)
		{
			return value1.W != value2.W ||
				value1.I != value2.I ||
				value1.J != value2.J ||
				value1.K != value2.K;
		}

		public static Quaternion operator - (Quaternion value)
		{
			value.W = -value.W;
			value.I = -value.I;
			value.J = -value.J;
			value.K = -value.K;
			return value;
		}

		public static Quaternion operator + (Quaternion value1, Quaternion value2)
		{
			value1.W = value1.W + value2.W;
			value1.I = value1.I + value2.I;
			value1.J = value1.J + value2.J;
			value1.K = value1.K + value2.K;
			return value1;
		}

		public static Quaternion operator - (Quaternion value1, Quaternion value2)
		{
			value1.W = value1.W - value2.W;
			value1.I = value1.I - value2.I;
			value1.J = value1.J - value2.J;
			value1.K = value1.K - value2.K;
			return value1;
		}

		public static Quaternion operator * (Quaternion value1, Quaternion value2)
		{
			float r1 = value1.W * value2.W - value1.I * value2.I - value1.J * value2.J - value1.K * value2.K;
			float x1 = value1.W * value2.I + value1.I * value2.W + value1.J * value2.K - value1.K * value2.J;
			float y1 = value1.W * value2.J - value1.I * value2.K + value1.J * value2.W + value1.K * value2.I;
			float z1 = value1.W * value2.K + value1.I * value2.J - value1.J * value2.I + value1.K * value2.W;
			value1.W = r1;
			value1.I = x1;
			value1.J = y1;
			value1.K = z1;
			return value1;
		}

		public static Quaternion operator * (Quaternion value1, float value2)
		{
			value1.W = value1.W * value2;
			value1.I = value1.I * value2;
			value1.J = value1.J * value2;
			value1.K = value1.K * value2;
			return value1;
		}

		public static Quaternion operator * (float value1, Quaternion value2)
		{
			value2.W = value2.W * value1;
			value2.I = value2.I * value1;
			value2.J = value2.J * value1;
			value2.K = value2.K * value1;
			return value2;
		}

		/// <summary>
		/// Uses the same reciprocal step and has the same zero-divisor outcome as Divide.
		/// </summary>
		public static Quaternion operator / (Quaternion value1, float value2)
		{
			value2 = 1.0f / value2;
			value1.W = value1.W * value2;
			value1.I = value1.I * value2;
			value1.J = value1.J * value2;
			value1.K = value1.K * value2;
			return value1;
		}

		#endregion
	}
}
