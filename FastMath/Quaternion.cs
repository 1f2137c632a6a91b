/*
 * Represents a quaternion as four single-precision parts: a scalar W and a vector I, J, K. It
 * supplies the arithmetic used for 3D rotation: Hamilton products, normalising, conjugating,
 * interpolating, and building rotations from an axis and angle, from yaw, pitch and roll, or from
 * the 3×3 rotation block of a matrix. Most operations come in three forms: an instance method that
 * overwrites this value, a static method that returns a changed copy of its by-value argument, and
 * a static ref/out method that writes into result without copying the inputs. The forms of each
 * operation repeat the same formula, so a change to one must be copied to the others and to the
 * matching operator. Multiply and operator * put the first operand on the left of the product,
 * while Concatenate and every rotate method put the new quaternion on the left of the stored
 * value.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace FastMath
{
	/// <summary>
	/// Value type: assignment and by-value parameters copy all four parts, and the static overloads
	/// rely on this when they change a parameter and return it. The debugger display shows the raw
	/// W, I, J and K fields.
	/// </summary>
	[Serializable]
	[DebuggerDisplay (" W = {W} I = {I} J = {J} K = {K}")]
	public struct Quaternion : IEquatable<Quaternion>, IFormattable
	{
		/// <summary>
		/// W is the scalar part and I, J, K the vector part. The fields are public and writable, so
		/// instance methods such as Normalize or RotateX change the value they are called on.
		/// Callers can also set parts directly without keeping the quaternion at unit length.
		/// </summary>
		public float W, I, J, K;

		/// <summary>
		/// Stores the parts as given with no normalising, so a rotation needs w² + i² + j² + k² = 1
		/// from the caller or from a later Normalize.
		/// </summary>
		public Quaternion (float w, float i, float j, float k)
		{
			W = w;
			I = i;
			J = j;
			K = k;
		}

		/// <summary>
		/// Empty comes from the default constructor and Zero from explicit zeros, so both hold (0,
		/// 0, 0, 0) and compare equal. Because the type is a struct, each property below hands out
		/// a copy, and changing that copy leaves these stored values untouched.
		/// </summary>
		static readonly Quaternion empty = new Quaternion ();
		static readonly Quaternion zero = new Quaternion (0f, 0f, 0f, 0f);
		/// <summary>
		/// Identity has W = 1 and a zero vector part; multiplying by it on either side leaves a
		/// quaternion unchanged.
		/// </summary>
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
		/// The square root is taken in double through Math.Sqrt and cast back to float. Example:
		/// (0, 3, 0, 4) has length 5. Normalize, NormalizedLerp and the Normalize overloads divide
		/// by this value.
		/// </summary>
		public float Length {
			get { return (float)Math.Sqrt (W * W + I * I + J * J + K * K); }
		}

		/// <summary>
		/// Same sum as Length without the square root, which is enough for comparisons; a unit
		/// quaternion gives 1.
		/// </summary>
		public float LengthSquared {
			get { return W * W + I * I + J * J + K * K; }
		}

		#region Equals

		/// <summary>
		/// A boxed Quaternion is unboxed and compared part by part; any other object, including
		/// null, gives false.
		/// </summary>
		public override bool Equals (object obj)
		{
			return obj is Quaternion && Equals ((Quaternion)obj);
		}

		/// <summary>
		/// Exact float comparison of each part, as operator == also does. A NaN part never compares
		/// equal, so a quaternion holding NaN is not equal even to itself here. -0 compares equal
		/// to +0.
		/// </summary>
		public bool Equals (Quaternion other)
		{
			return W == other.W &&
				I == other.I &&
				J == other.J &&
				K == other.K;
		}

		/// <summary>
		/// Tolerance test: each part may differ by at most delta, inclusive. Example with delta
		/// 0.01: (1, 0, 0, 0) and (0.995, 0.005, 0, 0) match, since both differences are 0.005. A
		/// negative delta makes every comparison false.
		/// </summary>
		public bool Equals (Quaternion other, float delta)
		{
			return Math.Abs (W - other.W) <= delta &&
				Math.Abs (I - other.I) <= delta &&
				Math.Abs (J - other.J) <= delta &&
				Math.Abs (K - other.K) <= delta;
		}

		/// <summary>
		/// Adds the four part hashes, so the result does not depend on which part holds which
		/// value: (1, 2, 0, 0) and (2, 1, 0, 0) hash alike. Integer addition wraps on overflow in
		/// the default unchecked context.
		/// </summary>
		public override int GetHashCode ()
		{
			return W.GetHashCode () + I.GetHashCode () + J.GetHashCode () + K.GetHashCode ();
		}

		/// <summary>
		/// Uses the fixed-point "F" format with the invariant culture, which gives two decimals and
		/// a dot separator whatever the current culture is. Identity prints as [1.00 0.00 0.00
		/// 0.00].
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
		/// IFormattable form: format and provider are handed unchanged to each float, so "F4" with
		/// a German culture gives comma decimals. The bracket-and-space layout is the same as in
		/// the parameterless ToString.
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
		/// Returns a new four-element array in W, I, J, K order. The array is not linked to this
		/// value, so later changes to either do not affect the other.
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
		/// Replaces this with value × this, the argument on the left of the Hamilton product, which
		/// is the reverse order of the instance Multiply. Example: with this = Identity the result
		/// is just value.
		/// </summary>
		public void Concatenate (Quaternion value)
		{
			// All four results are computed from the old parts before any field is written;
			// assigning W first would feed the new W into the I, J and K formulas.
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
		/// Returns value2 × value1, so when used for rotations value1 is applied first and value2
		/// second. value1 is a copy, so it serves as the result without touching the caller's
		/// variable.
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
		/// Same product as the by-value overload. Every part is held in a local before result is
		/// written, so the caller may pass the same variable as value1 or value2 and as result.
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
		/// Scales this in place to length 1. Example: (0, 3, 0, 4) becomes (0, 0.6, 0, 0.8). A zero
		/// quaternion gives a factor of 1 / 0 = infinity, and 0 × infinity makes every part NaN.
		/// </summary>
		public void Normalize ()
		{
			// One division and four multiplications replace four divisions. The reciprocal is
			// taken before any part changes, so Length is read only once, on the old values.
			float factor = 1.0f / Length;
			W *= factor;
			I *= factor;
			J *= factor;
			K *= factor;
		}

		/// <summary>
		/// Returns a normalised copy; the caller's argument keeps its length. Zero input gives NaN
		/// parts, as in the instance form.
		/// </summary>
		public static Quaternion Normalize (Quaternion value)
		{
			float factor = 1.0f / value.Length;
			value.W = value.W * factor;
			value.I = value.I * factor;
			value.J = value.J * factor;
			value.K = value.K * factor;
			return value;
		}

		/// <summary>
		/// factor is read from value before result is written, so value and result may be the same
		/// variable.
		/// </summary>
		public static void Normalize (ref Quaternion value, out Quaternion result)
		{
			float factor = 1.0f / value.Length;
			result.W = value.W * factor;
			result.I = value.I * factor;
			result.J = value.J * factor;
			result.K = value.K * factor;
		}

		#endregion

		#region Conjugate

		/// <summary>
		/// Negates only the vector part. For a unit quaternion this is its inverse, the opposite
		/// rotation, because q × conjugate(q) = (|q|², 0, 0, 0).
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

		/// <summary>
		/// W is copied explicitly because an out parameter starts unassigned and every part of
		/// result must be set before return.
		/// </summary>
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
		/// Negates all four parts. For a unit quaternion, -q stands for the same rotation as q,
		/// which is why Slerp may flip the sign of one input.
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

		/// <summary>
		/// Adds part by part. The sum of two unit quaternions is generally not unit length and is
		/// not renormalised.
		/// </summary>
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

		/// <summary>
		/// Each result part depends only on the same parts of the inputs, so result may alias
		/// either input.
		/// </summary>
		public static void Add (ref Quaternion value1, ref Quaternion value2, out Quaternion result)
		{
			result.W = value1.W + value2.W;
			result.I = value1.I + value2.I;
			result.J = value1.J + value2.J;
			result.K = value1.K + value2.K;
		}

		#endregion

		#region Subtract

		/// <summary>
		/// Part-by-part difference: this minus value.
		/// </summary>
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
		/// Replaces this with this × value, with this on the left. Quaternion products do not
		/// commute: with this = (0, 1, 0, 0) and value = (0, 0, 1, 0), i × j gives (0, 0, 0, 1),
		/// while Concatenate would give (0, 0, 0, -1).
		/// </summary>
		public void Multiply (Quaternion value)
		{
			// Temporaries keep the old W, I, J and K available to all four formulas until the
			// assignments below.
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
		/// Returns value1 × value2, the same order as operator *, built in the copy of value1.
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
		/// Locals hold the product before result is written, so result may be value1 or value2.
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

		/// <summary>
		/// Scales all four parts by value; scaling by -1 gives the same result as Negate.
		/// </summary>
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

		public void Divide (float value)
		{
			// value is reused to hold 1 / value. Example: 4 gives 0.25, so (2, 0, 0, 0) becomes
			// (0.5, 0, 0, 0). Passing 0 gives infinity, so non-zero parts become ±infinity and
			// zero parts become NaN.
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
		/// Four-dimensional dot product. For unit inputs it is the cosine of the angle between them
		/// as 4D vectors, and its sign shows whether they lie on the same side, which Slerp tests.
		/// Example: Identity with (0, 1, 0, 0) gives 0.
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
		/// Straight-line blend: amount 0 returns value1 and 1 returns value2. amount is not
		/// clamped, so values outside 0..1 extrapolate. The result is generally shorter than 1;
		/// Identity and (0, 1, 0, 0) at 0.5 give (0.5, 0.5, 0, 0), with length about 0.707. No sign
		/// flip is done for a negative dot product.
		/// </summary>
		public static Quaternion Lerp (Quaternion value1, Quaternion value2, float amount)
		{
			value1.W = value1.W + (value2.W - value1.W) * amount;
			value1.I = value1.I + (value2.I - value1.I) * amount;
			value1.J = value1.J + (value2.J - value1.J) * amount;
			value1.K = value1.K + (value2.K - value1.K) * amount;
			return value1;
		}

		/// <summary>
		/// Per-part formula, so result may alias value1 or value2.
		/// </summary>
		public static void Lerp (ref Quaternion value1, ref Quaternion value2, float amount, out Quaternion result)
		{
			result.W = value1.W + (value2.W - value1.W) * amount;
			result.I = value1.I + (value2.I - value1.I) * amount;
			result.J = value1.J + (value2.J - value1.J) * amount;
			result.K = value1.K + (value2.K - value1.K) * amount;
		}

		/// <summary>
		/// Lerp followed by Normalize: the example above becomes (0.7071, 0.7071, 0, 0). If the
		/// blend reaches zero, for instance q and -q at amount 0.5, Normalize divides by zero and
		/// every part is NaN.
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

		/// <summary>
		/// result is filled completely before Normalize runs on it, because an out parameter must
		/// be assigned before it is read.
		/// </summary>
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
		/// Spherical blend with weights sin((1 - amount)θ) / sin θ and sin(amount θ) / sin θ, where
		/// θ is the angle from the dot product. Example: Identity and (0, 1, 0, 0) give dot 0 and θ
		/// = π/2. At amount 0.5 both weights are sin(π/4) ≈ 0.7071, so the result is (0.7071,
		/// 0.7071, 0, 0), with length 1.
		/// </summary>
		public static Quaternion Slerp (Quaternion value1, Quaternion value2, float amount)
		{
			bool neg = false;
			float dot = value1.W * value2.W + value1.I * value2.I + value1.J * value2.J + value1.K * value2.K;
			// q and -q are the same rotation, so a negative dot is made positive here and value2
			// is negated later through weight2. This keeps θ at most π/2 and takes the shorter of
			// the two arcs.
			if (dot < 0.0f) {
				neg = true;
				dot = -dot;
			}
			float weight1 = 1.0f - amount;
			float weight2 = amount;
			// When the inputs are nearly parallel, Sin(angle) approaches zero, so the weights stay
			// the plain linear 1 - amount and amount. That linear result is not renormalised.
			if (dot < 0.99999f) {
				// dot lies in [0, 0.99999) here, so Acos gives an angle in (0, π/2], Sin of it is
				// strictly positive, and inverseSin stays finite.
				float angle = (float)Math.Acos (dot);
				float inverseSin = 1.0f / (float)Math.Sin (angle);
				weight1 = (float)Math.Sin (angle * weight1) * inverseSin;
				weight2 = (float)Math.Sin (angle * weight2) * inverseSin;
			}
			// Applies the sign flip chosen above to value2's weight only, which equals blending
			// towards -value2.
			if (neg) {
				weight2 = -weight2;
			}
			value1.W = weight1 * value1.W + weight2 * value2.W;
			value1.I = weight1 * value1.I + weight2 * value2.I;
			value1.J = weight1 * value1.J + weight2 * value2.J;
			value1.K = weight1 * value1.K + weight2 * value2.K;
			return value1;
		}

		/// <summary>
		/// Same steps as the by-value overload, including the 0.99999 threshold and the sign flip.
		/// Each result part reads only the matching parts of the inputs, so result may alias value1
		/// or value2.
		/// </summary>
		public static void Slerp (ref Quaternion value1, ref Quaternion value2, float amount, out Quaternion result)
		{
			bool neg = false;
			float dot = value1.W * value2.W + value1.I * value2.I + value1.J * value2.J + value1.K * value2.K;
			if (dot < 0.0f) {
				neg = true;
				dot = -dot;
			}
			float weight1 = 1.0f - amount;
			float weight2 = amount;
			if (dot < 0.99999f) {
				float angle = (float)Math.Acos (dot);
				float inverseSin = 1.0f / (float)Math.Sin (angle);
				weight1 = (float)Math.Sin (angle * weight1) * inverseSin;
				weight2 = (float)Math.Sin (angle * weight2) * inverseSin;
			}
			if (neg) {
				weight2 = -weight2;
			}
			result.W = weight1 * value1.W + weight2 * value2.W;
			result.I = weight1 * value1.I + weight2 * value2.I;
			result.J = weight1 * value1.J + weight2 * value2.J;
			result.K = weight1 * value1.K + weight2 * value2.K;
		}

		#endregion

		#region RotateX

		/// <summary>
		/// Left-multiplies this by the x-axis rotation (cos(θ/2), sin(θ/2), 0, 0); the expanded
		/// product below equals Concatenate with that quaternion. Example: Identity.RotateX(π)
		/// gives about (0, 1, 0, 0).
		/// </summary>
		public void RotateX (float angleInRadians)
		{
			// Rotation quaternions use half the angle, so a full turn of 2π applied to Identity
			// gives (-1, 0, 0, 0), the same rotation with the opposite sign.
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			// All four new parts are computed from the old ones before assignment; writing W first
			// would corrupt the I, J and K lines.
			float w = cos * W - sin * I;
			float i = cos * I + sin * W;
			float j = cos * J - sin * K;
			float k = cos * K + sin * J;
			W = w;
			I = i;
			J = j;
			K = k;
		}

		public static Quaternion RotateX (Quaternion value, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			float w = cos * value.W - sin * value.I;
			float i = cos * value.I + sin * value.W;
			float j = cos * value.J - sin * value.K;
			float k = cos * value.K + sin * value.J;
			value.W = w;
			value.I = i;
			value.J = j;
			value.K = k;
			return value;
		}

		/// <summary>
		/// Locals hold the rotated parts before result is written, so value and result may be the
		/// same variable.
		/// </summary>
		public static void RotateX (ref Quaternion value, float angleInRadians, out Quaternion result)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			float w = cos * value.W - sin * value.I;
			float i = cos * value.I + sin * value.W;
			float j = cos * value.J - sin * value.K;
			float k = cos * value.K + sin * value.J;
			result.W = w;
			result.I = i;
			result.J = j;
			result.K = k;
		}

		#endregion

		#region RotateY

		public void RotateY (float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			float w = cos * W - sin * J;
			float i = cos * I + sin * K;
			float j = cos * J + sin * W;
			float k = cos * K - sin * I;
			W = w;
			I = i;
			J = j;
			K = k;
		}

		public static Quaternion RotateY (Quaternion value, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			float w = cos * value.W - sin * value.J;
			float i = cos * value.I + sin * value.K;
			float j = cos * value.J + sin * value.W;
			float k = cos * value.K - sin * value.I;
			value.W = w;
			value.I = i;
			value.J = j;
			value.K = k;
			return value;
		}

		public static void RotateY (ref Quaternion value, float angleInRadians, out Quaternion result)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			float w = cos * value.W - sin * value.J;
			float i = cos * value.I + sin * value.K;
			float j = cos * value.J + sin * value.W;
			float k = cos * value.K - sin * value.I;
			result.W = w;
			result.I = i;
			result.J = j;
			result.K = k;
		}

		#endregion

		#region RotateZ

		public void RotateZ (float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			float w = cos * W - sin * K;
			float i = cos * I - sin * J;
			float j = cos * J + sin * I;
			float k = cos * K + sin * W;
			W = w;
			I = i;
			J = j;
			K = k;
		}

		public static Quaternion RotateZ (Quaternion value, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			float w = cos * value.W - sin * value.K;
			float i = cos * value.I - sin * value.J;
			float j = cos * value.J + sin * value.I;
			float k = cos * value.K + sin * value.W;
			value.W = w;
			value.I = i;
			value.J = j;
			value.K = k;
			return value;
		}

		public static void RotateZ (ref Quaternion value, float angleInRadians, out Quaternion result)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			float w = cos * value.W - sin * value.K;
			float i = cos * value.I - sin * value.J;
			float j = cos * value.J + sin * value.I;
			float k = cos * value.K + sin * value.W;
			result.W = w;
			result.I = i;
			result.J = j;
			result.K = k;
		}

		#endregion

		#region RotateAxisAngle

		/// <summary>
		/// Builds the rotation quaternion (cos(θ/2), sin(θ/2) × axis) and left-multiplies this by
		/// it. The axis is used as given: only a unit-length axis yields a unit rotation, and a
		/// zero axis just scales this by cos(θ/2).
		/// </summary>
		public void RotateAxisAngle (Vector3 axis, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			// x, y and z are the vector part of the rotation quaternion; with axis (1, 0, 0) the
			// method reduces to RotateX.
			float x = sin * axis.X;
			float y = sin * axis.Y;
			float z = sin * axis.Z;
			float w = cos * W - x * I - y * J - z * K;
			float i = cos * I + x * W + y * K - z * J;
			float j = cos * J - x * K + y * W + z * I;
			float k = cos * K + x * J - y * I + z * W;
			W = w;
			I = i;
			J = j;
			K = k;
		}

		public static Quaternion RotateAxisAngle (Quaternion value, Vector3 axis, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			float x = sin * axis.X;
			float y = sin * axis.Y;
			float z = sin * axis.Z;
			float w = cos * value.W - x * value.I - y * value.J - z * value.K;
			float i = cos * value.I + x * value.W + y * value.K - z * value.J;
			float j = cos * value.J - x * value.K + y * value.W + z * value.I;
			float k = cos * value.K + x * value.J - y * value.I + z * value.W;
			value.W = w;
			value.I = i;
			value.J = j;
			value.K = k;
			return value;
		}

		/// <summary>
		/// axis is passed by ref and is only read, never written. Locals hold the product, so value
		/// and result may be the same variable.
		/// </summary>
		public static void RotateAxisAngle (ref Quaternion value, ref Vector3 axis, float angleInRadians, out Quaternion result)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			float x = sin * axis.X;
			float y = sin * axis.Y;
			float z = sin * axis.Z;
			float w = cos * value.W - x * value.I - y * value.J - z * value.K;
			float i = cos * value.I + x * value.W + y * value.K - z * value.J;
			float j = cos * value.J - x * value.K + y * value.W + z * value.I;
			float k = cos * value.K + x * value.J - y * value.I + z * value.W;
			result.W = w;
			result.I = i;
			result.J = j;
			result.K = k;
		}

		#endregion

		#region RotateYawPitchRoll

		/// <summary>
		/// Left-multiplies this by the rotation that CreateFromYawPitchRoll builds, held in rotationW,
		/// rotationI, rotationJ and rotationK.
		/// </summary>
		public void RotateYawPitchRoll (float yawAngleInRadians, float pitchAngleInRadians, float rollAngleInRadians)
		{
			pitchAngleInRadians *= 0.5f;
			float sinPitch = (float)Math.Sin (pitchAngleInRadians);
			float cosPitch = (float)Math.Cos (pitchAngleInRadians);
			yawAngleInRadians *= 0.5f;
			float sinYaw = (float)Math.Sin (yawAngleInRadians);
			float cosYaw = (float)Math.Cos (yawAngleInRadians);
			rollAngleInRadians *= 0.5f;
			float sinRoll = (float)Math.Sin (rollAngleInRadians);
			float cosRoll = (float)Math.Cos (rollAngleInRadians);
			float rotationI = sinPitch * cosYaw * cosRoll + cosPitch * sinYaw * sinRoll;
			float rotationJ = cosPitch * sinYaw * cosRoll - sinPitch * cosYaw * sinRoll;
			float rotationK = cosPitch * cosYaw * sinRoll - sinPitch * sinYaw * cosRoll;
			float rotationW = cosPitch * cosYaw * cosRoll + sinPitch * sinYaw * sinRoll;
			float w = rotationW * W - rotationI * I - rotationJ * J - rotationK * K;
			float i = rotationW * I + rotationI * W + rotationJ * K - rotationK * J;
			float j = rotationW * J - rotationI * K + rotationJ * W + rotationK * I;
			float k = rotationW * K + rotationI * J - rotationJ * I + rotationK * W;
			W = w;
			I = i;
			J = j;
			K = k;
		}

		/// <summary>
		/// Same rotation and product as the instance RotateYawPitchRoll, applied to a copy of value
		/// and returned.
		/// </summary>
		public static Quaternion RotateYawPitchRoll (Quaternion value, float yawAngleInRadians, float pitchAngleInRadians, float rollAngleInRadians)
		{
			pitchAngleInRadians *= 0.5f;
			float sinPitch = (float)Math.Sin (pitchAngleInRadians);
			float cosPitch = (float)Math.Cos (pitchAngleInRadians);
			yawAngleInRadians *= 0.5f;
			float sinYaw = (float)Math.Sin (yawAngleInRadians);
			float cosYaw = (float)Math.Cos (yawAngleInRadians);
			rollAngleInRadians *= 0.5f;
			float sinRoll = (float)Math.Sin (rollAngleInRadians);
			float cosRoll = (float)Math.Cos (rollAngleInRadians);
			float rotationI = sinPitch * cosYaw * cosRoll + cosPitch * sinYaw * sinRoll;
			float rotationJ = cosPitch * sinYaw * cosRoll - sinPitch * cosYaw * sinRoll;
			float rotationK = cosPitch * cosYaw * sinRoll - sinPitch * sinYaw * cosRoll;
			float rotationW = cosPitch * cosYaw * cosRoll + sinPitch * sinYaw * sinRoll;
			float w = rotationW * value.W - rotationI * value.I - rotationJ * value.J - rotationK * value.K;
			float i = rotationW * value.I + rotationI * value.W + rotationJ * value.K - rotationK * value.J;
			float j = rotationW * value.J - rotationI * value.K + rotationJ * value.W + rotationK * value.I;
			float k = rotationW * value.K + rotationI * value.J - rotationJ * value.I + rotationK * value.W;
			value.W = w;
			value.I = i;
			value.J = j;
			value.K = k;
			return value;
		}

		public static void RotateYawPitchRoll (ref Quaternion value, float yawAngleInRadians, float pitchAngleInRadians, float rollAngleInRadians, out Quaternion result)
		{
			pitchAngleInRadians *= 0.5f;
			float sinPitch = (float)Math.Sin (pitchAngleInRadians);
			float cosPitch = (float)Math.Cos (pitchAngleInRadians);
			yawAngleInRadians *= 0.5f;
			float sinYaw = (float)Math.Sin (yawAngleInRadians);
			float cosYaw = (float)Math.Cos (yawAngleInRadians);
			rollAngleInRadians *= 0.5f;
			float sinRoll = (float)Math.Sin (rollAngleInRadians);
			float cosRoll = (float)Math.Cos (rollAngleInRadians);
			// rotationW is computed first here rather than last. The order of these four lines
			// does not change the result, because each reads only the sines and cosines.
			float rotationW = cosPitch * cosYaw * cosRoll + sinPitch * sinYaw * sinRoll;
			float rotationI = sinPitch * cosYaw * cosRoll + cosPitch * sinYaw * sinRoll;
			float rotationJ = cosPitch * sinYaw * cosRoll - sinPitch * cosYaw * sinRoll;
			float rotationK = cosPitch * cosYaw * sinRoll - sinPitch * sinYaw * cosRoll;
			float w = rotationW * value.W - rotationI * value.I - rotationJ * value.J - rotationK * value.K;
			float i = rotationW * value.I + rotationI * value.W + rotationJ * value.K - rotationK * value.J;
			float j = rotationW * value.J - rotationI * value.K + rotationJ * value.W + rotationK * value.I;
			float k = rotationW * value.K + rotationI * value.J - rotationJ * value.I + rotationK * value.W;
			result.W = w;
			result.I = i;
			result.J = j;
			result.K = k;
		}

		#endregion

		#region CreateFromAxisAngle

		/// <summary>
		/// Half-angle form: W = cos(θ/2) and the vector part is sin(θ/2) × axis, with axis used
		/// unnormalised. Example: axis (0, 0, 1) and θ = π/2 give about (0.7071, 0, 0, 0.7071). An
		/// angle of 0 gives Identity for any axis.
		/// </summary>
		public static Quaternion CreateFromAxisAngle (Vector3 axis, float angleInRadians)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			return new Quaternion {
				W = cos,
				I = sin * axis.X,
				J = sin * axis.Y,
				K = sin * axis.Z
			};
		}

		/// <summary>
		/// Same values as the by-value overload, written into result; axis is only read.
		/// </summary>
		public static void CreateFromAxisAngle (ref Vector3 axis, float angleInRadians, out Quaternion result)
		{
			angleInRadians *= 0.5f;
			float sin = (float)Math.Sin (angleInRadians);
			float cos = (float)Math.Cos (angleInRadians);
			result.W = cos;
			result.I = sin * axis.X;
			result.J = sin * axis.Y;
			result.K = sin * axis.Z;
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
			float sinPitch = (float)Math.Sin (pitchAngleInRadians);
			float cosPitch = (float)Math.Cos (pitchAngleInRadians);
			yawAngleInRadians *= 0.5f;
			float sinYaw = (float)Math.Sin (yawAngleInRadians);
			float cosYaw = (float)Math.Cos (yawAngleInRadians);
			rollAngleInRadians *= 0.5f;
			float sinRoll = (float)Math.Sin (rollAngleInRadians);
			float cosRoll = (float)Math.Cos (rollAngleInRadians);
			return new Quaternion {
				W = cosPitch * cosYaw * cosRoll + sinPitch * sinYaw * sinRoll,
				I = sinPitch * cosYaw * cosRoll + cosPitch * sinYaw * sinRoll,
				J = cosPitch * sinYaw * cosRoll - sinPitch * cosYaw * sinRoll,
				K = cosPitch * cosYaw * sinRoll - sinPitch * sinYaw * cosRoll
			};
		}

		/// <summary>
		/// Same formulas as the returning overload, written straight into result.
		/// </summary>
		public static void CreateFromYawPitchRoll (float yawAngleInRadians, float pitchAngleInRadians, float rollAngleInRadians, out Quaternion result)
		{
			pitchAngleInRadians *= 0.5f;
			float sinPitch = (float)Math.Sin (pitchAngleInRadians);
			float cosPitch = (float)Math.Cos (pitchAngleInRadians);
			yawAngleInRadians *= 0.5f;
			float sinYaw = (float)Math.Sin (yawAngleInRadians);
			float cosYaw = (float)Math.Cos (yawAngleInRadians);
			rollAngleInRadians *= 0.5f;
			float sinRoll = (float)Math.Sin (rollAngleInRadians);
			float cosRoll = (float)Math.Cos (rollAngleInRadians);
			result.W = cosPitch * cosYaw * cosRoll + sinPitch * sinYaw * sinRoll;
			result.I = sinPitch * cosYaw * cosRoll + cosPitch * sinYaw * sinRoll;
			result.J = cosPitch * sinYaw * cosRoll - sinPitch * cosYaw * sinRoll;
			result.K = cosPitch * cosYaw * sinRoll - sinPitch * sinYaw * cosRoll;
		}

		#endregion

		#region CreateFromRotationMatrix

		/// <summary>
		/// Reads only M11 to M33 and expects them to hold a rotation. Each branch solves first for
		/// the part with the largest square, so the square root and the later division use a value
		/// well away from zero. The other three parts follow from sums or differences of the
		/// off-diagonal entries.
		/// </summary>
		public static Quaternion CreateFromRotationMatrix (Matrix matrix)
		{
			float fourWSquared, inverseFourW, fourISquared, inverseFourI, fourJSquared;
			// result is left unassigned here. Each branch sets all four parts, which the
			// compiler's definite-assignment check requires before the return.
			Quaternion result;
			// With a positive trace, 4W² = 1 + trace > 1, so W is at least 0.5 in size. Example
			// with the identity matrix: fourWSquared = 4 and inverseFourW = 0.5 / 2 = 0.25, so
			// W = 1 and the other parts are 0.
			if ((matrix.M11 + matrix.M22 + matrix.M33) > 0f) {
				fourWSquared = 1f + matrix.M11 + matrix.M22 + matrix.M33;
				inverseFourW = 0.5f / (float)Math.Sqrt (fourWSquared);
				// inverseFourW × fourWSquared equals 0.5 × sqrt(fourWSquared), which is W itself;
				// the same identity gives I, J and K in the branches below.
				result.W = inverseFourW * fourWSquared;
				result.I = (matrix.M23 - matrix.M32) * inverseFourW;
				result.J = (matrix.M31 - matrix.M13) * inverseFourW;
				result.K = (matrix.M12 - matrix.M21) * inverseFourW;
			} else if ((matrix.M11 > matrix.M22) && (matrix.M11 > matrix.M33)) {
				fourISquared = 1f + matrix.M11 - matrix.M22 - matrix.M33;
				inverseFourI = 0.5f / (float)Math.Sqrt (fourISquared);
				result.W = (matrix.M23 - matrix.M32) * inverseFourI;
				result.I = inverseFourI * fourISquared;
				result.J = (matrix.M12 + matrix.M21) * inverseFourI;
				result.K = (matrix.M31 + matrix.M13) * inverseFourI;
			} else if (matrix.M22 > matrix.M33) {
				fourJSquared = 1f - matrix.M11 + matrix.M22 - matrix.M33;
				float inverseFourJ = 0.5f / (float)Math.Sqrt (fourJSquared);
				result.W = (matrix.M31 - matrix.M13) * inverseFourJ;
				result.I = (matrix.M12 + matrix.M21) * inverseFourJ;
				result.J = inverseFourJ * fourJSquared;
				result.K = (matrix.M23 + matrix.M32) * inverseFourJ;
			} else {
				float fourKSquared = 1f - matrix.M11 - matrix.M22 + matrix.M33;
				float inverseFourK = 0.5f / (float)Math.Sqrt (fourKSquared);
				result.W = (matrix.M12 - matrix.M21) * inverseFourK;
				result.I = (matrix.M31 + matrix.M13) * inverseFourK;
				result.J = (matrix.M23 + matrix.M32) * inverseFourK;
				result.K = inverseFourK * fourKSquared;
			}
			return result;
		}

		/// <summary>
		/// Same four branches as the returning overload, writing into result; each branch assigns
		/// every part, as the out parameter requires.
		/// </summary>
		public static void CreateFromRotationMatrix (ref Matrix matrix, out Quaternion result)
		{
			float fourWSquared, inverseFourW, fourISquared, inverseFourI;
			if ((matrix.M11 + matrix.M22 + matrix.M33) > 0f) {
				fourWSquared = 1f + matrix.M11 + matrix.M22 + matrix.M33;
				inverseFourW = 0.5f / (float)Math.Sqrt (fourWSquared);
				result.W = inverseFourW * fourWSquared;
				result.I = (matrix.M23 - matrix.M32) * inverseFourW;
				result.J = (matrix.M31 - matrix.M13) * inverseFourW;
				result.K = (matrix.M12 - matrix.M21) * inverseFourW;
			} else if ((matrix.M11 > matrix.M22) && (matrix.M11 > matrix.M33)) {
				fourISquared = 1f + matrix.M11 - matrix.M22 - matrix.M33;
				inverseFourI = 0.5f / (float)Math.Sqrt (fourISquared);
				result.W = (matrix.M23 - matrix.M32) * inverseFourI;
				result.I = inverseFourI * fourISquared;
				result.J = (matrix.M12 + matrix.M21) * inverseFourI;
				result.K = (matrix.M31 + matrix.M13) * inverseFourI;
			} else if (matrix.M22 > matrix.M33) {
				float fourJSquared = 1f - matrix.M11 + matrix.M22 - matrix.M33;
				float inverseFourJ = 0.5f / (float)Math.Sqrt (fourJSquared);
				result.W = (matrix.M31 - matrix.M13) * inverseFourJ;
				result.I = (matrix.M12 + matrix.M21) * inverseFourJ;
				result.J = inverseFourJ * fourJSquared;
				result.K = (matrix.M23 + matrix.M32) * inverseFourJ;
			} else {
				float fourKSquared = 1f - matrix.M11 - matrix.M22 + matrix.M33;
				float inverseFourK = 0.5f / (float)Math.Sqrt (fourKSquared);
				result.W = (matrix.M12 - matrix.M21) * inverseFourK;
				result.I = (matrix.M31 + matrix.M13) * inverseFourK;
				result.J = (matrix.M23 + matrix.M32) * inverseFourK;
				result.K = inverseFourK * fourKSquared;
			}
		}

		#endregion

		#region Operators

		/// <summary>
		/// Exact part-by-part equality, matching Equals(Quaternion); NaN parts make it false.
		/// </summary>
		public static bool operator == (Quaternion value1, Quaternion value2)
		{
			return value1.W == value2.W &&
				value1.I == value2.I &&
				value1.J == value2.J &&
				value1.K == value2.K;
		}

		/// <summary>
		/// True when any part differs, so it is always the opposite of ==, NaN included.
		/// </summary>
		public static bool operator != (Quaternion value1, Quaternion value2)
		{
			return value1.W != value2.W ||
				value1.I != value2.I ||
				value1.J != value2.J ||
				value1.K != value2.K;
		}

		/// <summary>
		/// Unary minus, the same as Negate; for a unit quaternion it gives the same rotation.
		/// </summary>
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

		/// <summary>
		/// value1 × value2, the same order as Multiply. Compare Concatenate, which puts its second
		/// argument on the left.
		/// </summary>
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

		/// <summary>
		/// Scalar multiplication. The overload below takes the float on the left and gives the same
		/// result.
		/// </summary>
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
		/// Divides by multiplying with the reciprocal, as Divide does; a divisor of 0 gives
		/// infinity or NaN parts.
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
