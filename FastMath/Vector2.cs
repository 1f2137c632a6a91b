/*
 * Provides a mutable two-component float vector with arithmetic, interpolation, reflection,
 * quaternion and matrix transforms, plane and viewport projection, and distance helpers. Many
 * operations come in three forms: an instance method that changes this vector, a static method
 * that changes and returns its by-value parameter copy, and a static ref/out method that writes a
 * separate result. Equality compares components exactly. Ordering through CompareTo and the
 * relational operators uses only LengthSquared. Length and LengthSquared, declared last, feed
 * Normalize, CompareTo and those operators.
 */
using System;
using System.Globalization;
using System.Text;

namespace FastMath
{
	[System.Diagnostics.DebuggerDisplay("X = {X} Y = {Y}")]
	[Serializable]
	public partial struct Vector2 : IEquatable<Vector2>, IComparable, IComparable<Vector2>, IFormattable
	{
		#region Values

		/// <summary>
		/// Public mutable fields; because Vector2 is a struct, assigning it copies both fields, so
		/// changing a copy never touches the source.
		/// </summary>
		public float X;
		public float Y;

		#endregion
		#region Constructors and Destructor

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		#endregion
		#region Implemented Interfaces

		/// <summary>
		/// Any object that is not a boxed Vector2, including null, gives false; otherwise it
		/// unboxes and uses the exact component comparison.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is Vector2 && Equals((Vector2)obj);
		}

		/// <summary>
		/// Exact float comparison with no tolerance; under IEEE rules a vector holding NaN is not
		/// equal even to itself.
		/// </summary>
		public bool Equals(Vector2 other)
		{
			return X == other.X && Y == other.Y;
		}

		/// <summary>
		/// Tolerance check per component, inclusive at the bound: (1, 2) against (1.05, 2) with
		/// delta 0.1 is true. A negative delta always gives false, since Math.Abs is never below
		/// zero.
		/// </summary>
		public bool Equals(Vector2 other, float delta)
		{
			return Math.Abs(X - other.X) <= delta && Math.Abs(Y - other.Y) <= delta;
		}

		/// <summary>
		/// Orders by squared length, not by components, so (3, 0) and (0, 3) compare as 0 although
		/// Equals says they differ. Anything that is not a Vector2, null included, throws
		/// ArgumentException.
		/// </summary>
		public int CompareTo(object other)
		{
			if (other is Vector2)
			{
				return Math.Sign(LengthSquared - ((Vector2)other).LengthSquared);
			}
			throw new ArgumentException();
		}

		/// <summary>
		/// Sign of the squared-length difference: (1, 1) against (2, 0) is 2 - 4 = -2, so the
		/// result is -1.
		/// </summary>
		public int CompareTo(Vector2 other)
		{
			return Math.Sign(LengthSquared - other.LengthSquared);
		}

		/// <summary>
		/// Adds the two component hashes, so equal vectors hash alike; the sum is symmetric, so (1,
		/// 2) and (2, 1) get the same hash.
		/// </summary>
		public override int GetHashCode()
		{
			return X.GetHashCode() + Y.GetHashCode();
		}

		/// <summary>
		/// Uses the invariant culture with the "F" format, which gives two decimals there: (1.5,
		/// -2) becomes "[1.50 -2.00]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append('[');
			sb.Append(X.ToString("F", CultureInfo.InvariantCulture));
			sb.Append(' ');
			sb.Append(Y.ToString("F", CultureInfo.InvariantCulture));
			sb.Append(']');
			return sb.ToString();
		}

		/// <summary>
		/// Same bracketed, space-separated layout, with the caller's format and provider applied to
		/// each component.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append('[');
			sb.Append(X.ToString(format, formatProvider));
			sb.Append(' ');
			sb.Append(Y.ToString(format, formatProvider));
			sb.Append(']');
			return sb.ToString();
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Allocates a new two-element array on each call, X first and Y second.
		/// </summary>
		public float[] ToArray()
		{
			return new[] { X, Y };
		}

		/// <summary>
		/// Multiplies by the reciprocal of Length: (3, 4) has length 5 and factor 0.2, giving (0.6,
		/// 0.8). A zero vector gives factor infinity, and 0 times infinity makes both components
		/// NaN.
		/// </summary>
		public void Normalize()
		{
			var factor = 1f / Length;
			X *= factor;
			Y *= factor;
		}

		/// <summary>
		/// value is a copy, so the caller's vector is unchanged; the scaled copy is returned.
		/// </summary>
		public static Vector2 Normalize(Vector2 value)
		{
			var factor = 1f / value.Length;
			value.X *= factor;
			value.Y *= factor;
			return value;
		}

		/// <summary>
		/// The factor is computed first and each result component is written only after its own
		/// input is read, so passing the same variable as value and result still gives the right
		/// answer.
		/// </summary>
		public static void Normalize(ref Vector2 value, out Vector2 result)
		{
			var factor = 1f / value.Length;
			result.X = value.X * factor;
			result.Y = value.Y * factor;
		}

		/// <summary>
		/// Flips both signs in place; the static and operator forms do the same on a copy.
		/// </summary>
		public void Negate()
		{
			X = -X;
			Y = -Y;
		}

		public static Vector2 Negate(Vector2 value)
		{
			value.X = -value.X;
			value.Y = -value.Y;
			return value;
		}

		public static void Negate(ref Vector2 value, out Vector2 result)
		{
			result.X = -value.X;
			result.Y = -value.Y;
		}

		public void Add(Vector2 value)
		{
			X += value.X;
			Y += value.Y;
		}

		/// <summary>
		/// The static by-value forms change their first parameter, which is a copy, and return it;
		/// the caller's arguments stay as they were.
		/// </summary>
		public static Vector2 Add(Vector2 value1, Vector2 value2)
		{
			value1.X += value2.X;
			value1.Y += value2.Y;
			return value1;
		}

		/// <summary>
		/// The ref parameters avoid copying the inputs, and each result component depends only on
		/// the matching input components, so result may alias either input.
		/// </summary>
		public static void Add(ref Vector2 value1, ref Vector2 value2, out Vector2 result)
		{
			result.X = value1.X + value2.X;
			result.Y = value1.Y + value2.Y;
		}

		public void Subtract(Vector2 value)
		{
			X -= value.X;
			Y -= value.Y;
		}

		public static Vector2 Subtract(Vector2 value1, Vector2 value2)
		{
			value1.X -= value2.X;
			value1.Y -= value2.Y;
			return value1;
		}

		public static void Subtract(ref Vector2 value1, ref Vector2 value2, out Vector2 result)
		{
			result.X = value1.X - value2.X;
			result.Y = value1.Y - value2.Y;
		}

		public void Multiply(float value)
		{
			X *= value;
			Y *= value;
		}

		public static Vector2 Multiply(Vector2 value1, float value2)
		{
			value1.X *= value2;
			value1.Y *= value2;
			return value1;
		}

		public static void Multiply(ref Vector2 value1, float value2, out Vector2 result)
		{
			result.X = value1.X * value2;
			result.Y = value1.Y * value2;
		}

		/// <summary>
		/// Multiplies by the reciprocal instead of dividing twice; dividing by zero gives infinite
		/// components, or NaN where a component is zero.
		/// </summary>
		public void Divide(float value)
		{
			var factor = 1 / value;
			X *= factor;
			Y *= factor;
		}

		public static Vector2 Divide(Vector2 value1, float value2)
		{
			var factor = 1 / value2;
			value1.X *= factor;
			value1.Y *= factor;
			return value1;
		}

		public static void Divide(ref Vector2 value1, float value2, out Vector2 result)
		{
			var factor = 1 / value2;
			result.X = value1.X * factor;
			result.Y = value1.Y * factor;
		}

		/// <summary>
		/// Applies max before min per component, so x = 5 with range 0..3 becomes 3. If min exceeds
		/// max, min wins: with min 4 and max 3, 5 goes to 3 and then to 4.
		/// </summary>
		public void Clamp(Vector2 min, Vector2 max)
		{
			float x = X;
			x = (x > max.X) ? max.X : x;
			x = (x < min.X) ? min.X : x;

			float y = Y;
			y = (y > max.Y) ? max.Y : y;
			y = (y < min.Y) ? min.Y : y;

			X = x;
			Y = y;
		}

		public static Vector2 Clamp(Vector2 value, Vector2 min, Vector2 max)
		{
			float x = value.X;
			x = (x > max.X) ? max.X : x;
			x = (x < min.X) ? min.X : x;

			float y = value.Y;
			y = (y > max.Y) ? max.Y : y;
			y = (y < min.Y) ? min.Y : y;

			value.X = x;
			value.Y = y;
			return value;
		}

		public static void Clamp(ref Vector2 value, ref Vector2 min, ref Vector2 max, out Vector2 result)
		{
			float x = value.X;
			x = (x > max.X) ? max.X : x;
			x = (x < min.X) ? min.X : x;

			float y = value.Y;
			y = (y > max.Y) ? max.Y : y;
			y = (y < min.Y) ? min.Y : y;

			result.X = x;
			result.Y = y;
		}

		/// <summary>
		/// Computes v - 2(v·n)n, which is a true mirror image only when normal has unit length: v =
		/// (1, -1) and n = (0, 1) give dot -1, factor -2, result (1, 1).
		/// </summary>
		public void Reflect(Vector2 normal)
		{
			var factor = 2 * (X * normal.X + Y * normal.Y);
			X -= factor * normal.X;
			Y -= factor * normal.Y;
		}

		public static Vector2 Reflect(Vector2 value, Vector2 normal)
		{
			var factor = 2 * (value.X * normal.X + value.Y * normal.Y);
			value.X -= factor * normal.X;
			value.Y -= factor * normal.Y;
			return value;
		}

		public static void Reflect(ref Vector2 value, ref Vector2 normal, out Vector2 result)
		{
			var factor = 2 * (value.X * normal.X + value.Y * normal.Y);
			result.X = value.X - factor * normal.X;
			result.Y = value.Y - factor * normal.Y;
		}

		/// <summary>
		/// Builds the upper-left 2x2 block of the quaternion's rotation matrix and applies it,
		/// ignoring any Z part. Only a unit quaternion gives a pure rotation: K = W = 0.7071 gives
		/// m11 = 0, m12 = -1, m21 = 1, m22 = 0, turning (1, 0) into (0, 1).
		/// </summary>
		public void Transform(Quaternion value)
		{
			var ii = value.I * value.I;
			var ij = value.I * value.J;
			var jj = value.J * value.J;
			var kk = value.K * value.K;
			var kw = value.K * value.W;
			var m11 = 1 - 2 * (jj + kk);
			var m12 = 2 * (ij - kw);
			var m21 = 2 * (ij + kw);
			var m22 = 1 - 2 * (ii + kk);
			// Both new components come from temporaries before assignment, so the updated X cannot
			// leak into the Y calculation.
			var vx = X * m11 + Y * m12;
			var vy = X * m21 + Y * m22;
			X = vx;
			Y = vy;
		}

		public static Vector2 Transform(Vector2 value1, Quaternion value2)
		{
			var ii = value2.I * value2.I;
			var ij = value2.I * value2.J;
			var jj = value2.J * value2.J;
			var kk = value2.K * value2.K;
			var kw = value2.K * value2.W;
			var m11 = 1 - 2 * (jj + kk);
			var m12 = 2 * (ij - kw);
			var m21 = 2 * (ij + kw);
			var m22 = 1 - 2 * (ii + kk);
			var vx = value1.X * m11 + value1.Y * m12;
			var vy = value1.X * m21 + value1.Y * m22;
			value1.X = vx;
			value1.Y = vy;
			return value1;
		}

		public static void Transform(ref Vector2 value1, ref Quaternion value2, out Vector2 result)
		{
			var ii = value2.I * value2.I;
			var ij = value2.I * value2.J;
			var jj = value2.J * value2.J;
			var kk = value2.K * value2.K;
			var kw = value2.K * value2.W;
			var m11 = 1 - 2 * (jj + kk);
			var m12 = 2 * (ij - kw);
			var m21 = 2 * (ij + kw);
			var m22 = 1 - 2 * (ii + kk);
			var vx = value1.X * m11 + value1.Y * m12;
			var vy = value1.X * m21 + value1.Y * m22;
			result.X = vx;
			result.Y = vy;
		}

		/// <summary>
		/// Treats the vector as (X, Y, 0, 1) multiplied by the matrix rows, with M14 and M24 as
		/// translation: the identity with M14 = 5 moves (1, 2) to (6, 2).
		/// </summary>
		public void Transform(Matrix value)
		{
			var vx = X * value.M11 + Y * value.M12 + value.M14;
			var vy = X * value.M21 + Y * value.M22 + value.M24;
			X = vx;
			Y = vy;
		}

		public static Vector2 Transform(Vector2 value1, Matrix value2)
		{
			var vx = value1.X * value2.M11 + value1.Y * value2.M12 + value2.M14;
			var vy = value1.X * value2.M21 + value1.Y * value2.M22 + value2.M24;
			value1.X = vx;
			value1.Y = vy;
			return value1;
		}

		public static void Transform(ref Vector2 value1, ref Matrix value2, out Vector2 result)
		{
			var vx = value1.X * value2.M11 + value1.Y * value2.M12 + value2.M14;
			var vy = value1.X * value2.M21 + value1.Y * value2.M22 + value2.M24;
			result.X = vx;
			result.Y = vy;
		}

		/// <summary>
		/// Same as Transform(Matrix) without the M14 and M24 terms, so directions are rotated and
		/// scaled but never shifted.
		/// </summary>
		public void TransformNormal(Matrix value)
		{
			var vx = X * value.M11 + Y * value.M12;
			var vy = X * value.M21 + Y * value.M22;
			X = vx;
			Y = vy;
		}

		public static Vector2 TransformNormal(Vector2 value1, Matrix value2)
		{
			var vx = value1.X * value2.M11 + value1.Y * value2.M12;
			var vy = value1.X * value2.M21 + value1.Y * value2.M22;
			value1.X = vx;
			value1.Y = vy;
			return value1;
		}

		public static void TransformNormal(ref Vector2 value1, ref Matrix value2, out Vector2 result)
		{
			var vx = value1.X * value2.M11 + value1.Y * value2.M12;
			var vy = value1.X * value2.M21 + value1.Y * value2.M22;
			result.X = vx;
			result.Y = vy;
		}

		/// <summary>
		/// distance is the signed offset n·v + D, and subtracting n times it lands on the line only
		/// for a unit normal: normal (0, 1) with D = -2 moves (3, 5) by distance 3 to (3, 2).
		/// </summary>
		public void Project(Plane value)
		{
			float distance = (value.Normal.X * X) +
							(value.Normal.Y * Y) +
							value.D;
			X = X - (value.Normal.X * distance);
			Y = Y - (value.Normal.Y * distance);
		}

		public static Vector2 Project(Vector2 value1, Plane value2)
		{
			float distance = (value2.Normal.X * value1.X) +
							(value2.Normal.Y * value1.Y) +
							value2.D;
			value1.X = value1.X - (value2.Normal.X * distance);
			value1.Y = value1.Y - (value2.Normal.Y * distance);
			return value1;
		}

		public static void Project(ref Vector2 value1, ref Plane value2, out Vector2 result)
		{
			float distance = (value2.Normal.X * value1.X) +
							(value2.Normal.Y * value1.Y) +
							value2.D;

			result.X = value1.X - (value2.Normal.X * distance);
			result.Y = value1.Y - (value2.Normal.Y * distance);
		}

		/// <summary>
		/// Computes a homogeneous w from the fourth row, divides by it, maps -1..1 to 0..1, then
		/// scales to the viewport from Left and Bottom. A projected x of 0 lands at Left + Width /
		/// 2. A zero w produces infinities.
		/// </summary>
		public void Project(Matrix value, Rectangle viewport)
		{
			float pw = (X * value.M41 + Y * value.M42 + value.M44);
			float px = (X * value.M11 + Y * value.M12 + value.M14);
			float py = (X * value.M21 + Y * value.M22 + value.M24);

			pw = 1f / pw;
			px = (px * pw) * 0.5f + 0.5f;
			py = (py * pw) * 0.5f + 0.5f;

			X = px * viewport.Width + viewport.Left;
			Y = py * viewport.Height + viewport.Bottom;
		}

		public static Vector2 Project(Vector2 value1, Matrix value2, Rectangle viewport)
		{
			float pw = (value1.X * value2.M41 + value1.Y * value2.M42 + value2.M44);
			float px = (value1.X * value2.M11 + value1.Y * value2.M12 + value2.M14);
			float py = (value1.X * value2.M21 + value1.Y * value2.M22 + value2.M24);

			pw = 1f / pw;
			px = (px * pw) * 0.5f + 0.5f;
			py = (py * pw) * 0.5f + 0.5f;
			
			value1.X = px * viewport.Width + viewport.Left;
			value1.Y = py * viewport.Height + viewport.Bottom;
			return value1;
		}

		public static void Project(ref Vector2 value1, ref Matrix value2, ref Rectangle viewport, out Vector2 result)
		{
			float pw = (value1.X * value2.M41 + value1.Y * value2.M42 + value2.M44);
			float px = (value1.X * value2.M11 + value1.Y * value2.M12 + value2.M14);
			float py = (value1.X * value2.M21 + value1.Y * value2.M22 + value2.M24);

			pw = 1f / pw;
			px = (px * pw) * 0.5f + 0.5f;
			py = (py * pw) * 0.5f + 0.5f;

			result.X = px * viewport.Width + viewport.Left;
			result.Y = py * viewport.Height + viewport.Bottom;
		}

		/// <summary>
		/// Reverses Project: it inverts the matrix, maps viewport coordinates back to -1..1,
		/// multiplies by the inverse and divides by the fourth-row w. A zero viewport Width or
		/// Height divides by zero.
		/// </summary>
		public void Unproject(Matrix value, Rectangle viewport)
		{
			value.Invert();

			// With Left 0 and Width 800, X = 400 gives 400 / 800 * 2 - 1 = 0, the centre of the
			// normalized range.
			var nx = (X - viewport.Left) / viewport.Width * 2f - 1f;
			var ny = (Y - viewport.Bottom) / viewport.Height * 2f - 1f;

			float vx = (nx * value.M11 + ny * value.M12 + value.M14);
			float vy = (nx * value.M21 + ny * value.M22 + value.M24);
			float pw = (nx * value.M41 + ny * value.M42 + value.M44);

			pw = 1f / pw;
			X = vx * pw;
			Y = vy * pw;
		}

		public static Vector2 Unproject(Vector2 value1, Matrix value2, Rectangle viewport)
		{
			value2.Invert();
			
			var nx = (value1.X - viewport.Left) / viewport.Width * 2f - 1f;
			var ny = (value1.Y - viewport.Bottom) / viewport.Height * 2f - 1f;

			float vx = (nx * value2.M11 + ny * value2.M12 + value2.M14);
			float vy = (nx * value2.M21 + ny * value2.M22 + value2.M24);
			float pw = (nx * value2.M41 + ny * value2.M42 + value2.M44);

			pw = 1f / pw;
			value1.X = vx * pw;
			value1.Y = vy * pw;
			return value1;
		}

		/// <summary>
		/// Inverts into the local matrix and reads every coefficient from it, leaving the rest of
		/// the steps identical to the by-value form.
		/// </summary>
		public static void Unproject(ref Vector2 value1, ref Matrix value2, ref Rectangle viewport, out Vector2 result)
		{
			Matrix matrix;
			Matrix.Invert(ref value2, out matrix);

			var nx = (value1.X - viewport.Left) / viewport.Width * 2f - 1f;
			var ny = (value1.Y - viewport.Bottom) / viewport.Height * 2f - 1f;

			float vx = (nx * matrix.M11 + ny * matrix.M12 + matrix.M14);
			float vy = (nx * matrix.M21 + ny * matrix.M22 + matrix.M24);
			float pw = (nx * matrix.M41 + ny * matrix.M42 + matrix.M44);

			pw = 1f / pw;
			result.X = vx * pw;
			result.Y = vy * pw;
		}

		/// <summary>
		/// Sum of component products; (1, 2) with (3, 4) gives 11.
		/// </summary>
		public static float Dot(Vector2 value1, Vector2 value2)
		{
			return value1.X * value2.X + value1.Y * value2.Y;
		}

		public static void Dot(ref Vector2 value1, ref Vector2 value2, out float result)
		{
			result = value1.X * value2.X + value1.Y * value2.Y;
		}

		/// <summary>
		/// Euclidean distance with the square root taken in double and cast back to float: (0, 0)
		/// to (3, 4) is 5.
		/// </summary>
		public static float Distance(Vector2 value1, Vector2 value2)
		{
			var xx = value1.X - value2.X;
			var yy = value1.Y - value2.Y;
			return (float)Math.Sqrt(xx * xx + yy * yy);
		}

		public static void Distance(ref Vector2 value1, ref Vector2 value2, out float result)
		{
			var xx = value1.X - value2.X;
			var yy = value1.Y - value2.Y;
			result = (float)Math.Sqrt(xx * xx + yy * yy);
		}

		/// <summary>
		/// Skips the square root; comparing squared distances orders points the same way as
		/// comparing distances.
		/// </summary>
		public static float DistanceSquared(Vector2 value1, Vector2 value2)
		{
			var xx = value1.X - value2.X;
			var yy = value1.Y - value2.Y;
			return xx * xx + yy * yy;
		}

		public static void DistanceSquared(ref Vector2 value1, ref Vector2 value2, out float result)
		{
			var xx = value1.X - value2.X;
			var yy = value1.Y - value2.Y;
			result = xx * xx + yy * yy;
		}

		/// <summary>
		/// Picks each component independently, so the result can mix inputs: (1, 5) and (3, 2) give
		/// (1, 2). Ties, or a NaN in value1, take value2's component.
		/// </summary>
		public static Vector2 Min(Vector2 value1, Vector2 value2)
		{
			value1.X = (value1.X < value2.X) ? value1.X : value2.X;
			value1.Y = (value1.Y < value2.Y) ? value1.Y : value2.Y;
			return value1;
		}

		public static void Min(ref Vector2 value1, ref Vector2 value2, out Vector2 result)
		{
			result.X = (value1.X < value2.X) ? value1.X : value2.X;
			result.Y = (value1.Y < value2.Y) ? value1.Y : value2.Y;
		}

		/// <summary>
		/// Same per-component selection as Min with the comparison reversed; ties and a NaN in
		/// value1 again take value2's component.
		/// </summary>
		public static Vector2 Max(Vector2 value1, Vector2 value2)
		{
			value1.X = (value1.X > value2.X) ? value1.X : value2.X;
			value1.Y = (value1.Y > value2.Y) ? value1.Y : value2.Y;
			return value1;
		}

		public static void Max(ref Vector2 value1, ref Vector2 value2, out Vector2 result)
		{
			result.X = (value1.X > value2.X) ? value1.X : value2.X;
			result.Y = (value1.Y > value2.Y) ? value1.Y : value2.Y;
		}

		/// <summary>
		/// Component averages: (0, 0) and (4, 6) give (2, 3).
		/// </summary>
		public static Vector2 MidPoint(Vector2 value1, Vector2 value2)
		{
			value1.X = (value1.X + value2.X) * 0.5f;
			value1.Y = (value1.Y + value2.Y) * 0.5f;
			return value1;
		}

		public static void MidPoint(ref Vector2 value1, ref Vector2 value2, out Vector2 result)
		{
			result.X = (value1.X + value2.X) * 0.5f;
			result.Y = (value1.Y + value2.Y) * 0.5f;
		}

		/// <summary>
		/// amount is not clamped, so values outside 0..1 extrapolate: (0, 0) to (10, 4) at 0.25
		/// gives (2.5, 1), and at 2 gives (20, 8).
		/// </summary>
		public static Vector2 Lerp(Vector2 value1, Vector2 value2, float amount)
		{
			value1.X += (value2.X - value1.X) * amount;
			value1.Y += (value2.Y - value1.Y) * amount;
			return value1;
		}

		public static void Lerp(ref Vector2 value1, ref Vector2 value2, float amount, out Vector2 result)
		{
			result.X = value1.X + (value2.X - value1.X) * amount;
			result.Y = value1.Y + (value2.Y - value1.Y) * amount;
		}

		/// <summary>
		/// Eases amount with 3t² - 2t³ before interpolating: 0.25 becomes 0.15625 and 0.5 stays
		/// 0.5. The result is not clamped, so inputs outside 0..1 overshoot.
		/// </summary>
		public static Vector2 SmoothStep(Vector2 value1, Vector2 value2, float amount)
		{
			amount = (amount * amount) * (3 - (2 * amount));
			value1.X += (value2.X - value1.X) * amount;
			value1.Y += (value2.Y - value1.Y) * amount;
			return value1;
		}

		public static void SmoothStep(ref Vector2 value1, ref Vector2 value2, float amount, out Vector2 result)
		{
			amount = (amount * amount) * (3 - (2 * amount));
			result.X = value1.X + (value2.X - value1.X) * amount;
			result.Y = value1.Y + (value2.Y - value1.Y) * amount;
		}

		/// <summary>
		/// The curve runs from value2 at amount 0 to value3 at amount 1; value1 and value4 only
		/// shape the tangents. Each component is computed in one expression before it is assigned,
		/// so reusing value1 for the result does not affect the calculation.
		/// </summary>
		public static Vector2 CatmullRom(Vector2 value1, Vector2 value2, Vector2 value3, Vector2 value4, float amount)
		{
			var amountSquared = amount * amount;
			var amountCubed = amount * amountSquared;
			value1.X = 0.5f * (2f * value2.X + (value3.X - value1.X) * amount + (2f * value1.X - 5f * value2.X + 4f * value3.X - value4.X) * amountSquared + (value4.X - 3f * value3.X + 3f * value2.X - value1.X) * amountCubed);
			value1.Y = 0.5f * (2f * value2.Y + (value3.Y - value1.Y) * amount + (2f * value1.Y - 5f * value2.Y + 4f * value3.Y - value4.Y) * amountSquared + (value4.Y - 3f * value3.Y + 3f * value2.Y - value1.Y) * amountCubed);
			return value1;
		}

		public static void CatmullRom(ref Vector2 value1, ref Vector2 value2, ref Vector2 value3, ref Vector2 value4, float amount, out Vector2 result)
		{
			var amountSquared = amount * amount;
			var amountCubed = amount * amountSquared;
			result.X = 0.5f * (2f * value2.X + (value3.X - value1.X) * amount + (2f * value1.X - 5f * value2.X + 4f * value3.X - value4.X) * amountSquared + (value4.X - 3f * value3.X + 3f * value2.X - value1.X) * amountCubed);
			result.Y = 0.5f * (2f * value2.Y + (value3.Y - value1.Y) * amount + (2f * value1.Y - 5f * value2.Y + 4f * value3.Y - value4.Y) * amountSquared + (value4.Y - 3f * value3.Y + 3f * value2.Y - value1.Y) * amountCubed);
		}

		/// <summary>
		/// Cubic Hermite weights: value1Weight and value2Weight carry the result from value1 to
		/// value2, and tangent1Weight and tangent2Weight scale the tangents. At amount 0 the result
		/// is value1, and at 1 it is value2.
		/// </summary>
		public static Vector2 Hermite(Vector2 value1, Vector2 tangent1, Vector2 value2, Vector2 tangent2, float amount)
		{
			// At amount 0.5 the weights are 0.5, 0.5, 0.125 and -0.125, so the midpoint of the
			// inputs is nudged by one eighth of tangent1 minus tangent2.
			var amountSquared = amount * amount;
			var amountCubed = amount * amountSquared;
			var value1Weight = 2f * amountCubed - 3f * amountSquared + 1f;
			var value2Weight = 3f * amountSquared - 2f * amountCubed;
			var tangent1Weight = amountCubed - 2f * amountSquared + amount;
			var tangent2Weight = amountCubed - amountSquared;
			value1.X = value1.X * value1Weight + value2.X * value2Weight + tangent1.X * tangent1Weight + tangent2.X * tangent2Weight;
			value1.Y = value1.Y * value1Weight + value2.Y * value2Weight + tangent1.Y * tangent1Weight + tangent2.Y * tangent2Weight;
			return value1;
		}

		public static void Hermite(ref Vector2 value1, ref Vector2 tangent1, ref Vector2 value2, ref Vector2 tangent2, float amount, out Vector2 result)
		{
			var amountSquared = amount * amount;
			var amountCubed = amount * amountSquared;
			var value1Weight = 2f * amountCubed - 3f * amountSquared + 1f;
			// The same polynomial as the by-value Hermite, written in a different term order, so
			// both forms give the same weights.
			var value2Weight = -2f * amountCubed + 3f * amountSquared;
			var tangent1Weight = amountCubed - 2f * amountSquared + amount;
			var tangent2Weight = amountCubed - amountSquared;
			result.X = value1.X * value1Weight + value2.X * value2Weight + tangent1.X * tangent1Weight + tangent2.X * tangent2Weight;
			result.Y = value1.Y * value1Weight + value2.Y * value2Weight + tangent1.Y * tangent1Weight + tangent2.Y * tangent2Weight;
		}

		/// <summary>
		/// Returns value1 + u(value2 - value1) + v(value3 - value1): u = v = 0 gives value1, u = 1
		/// gives value2, v = 1 gives value3, and points with u, v ≥ 0 and u + v ≤ 1 lie inside the
		/// triangle.
		/// </summary>
		public static Vector2 Barycentric(Vector2 value1, Vector2 value2, Vector2 value3, float u, float v)
		{
			value1.X = value1.X + (u * (value2.X - value1.X) + v * (value3.X - value1.X));
			value1.Y = value1.Y + (u * (value2.Y - value1.Y) + v * (value3.Y - value1.Y));
			return value1;
		}

		public static void Barycentric(ref Vector2 value1, ref Vector2 value2, ref Vector2 value3, float u, float v, out Vector2 result)
		{
			result.X = value1.X + u * (value2.X - value1.X) + v * (value3.X - value1.X);
			result.Y = value1.Y + u * (value2.Y - value1.Y) + v * (value3.Y - value1.Y);
		}

		#endregion
		#region Operators

		/// <summary>
		/// Exact component comparison, matching Equals(Vector2).
		/// </summary>
		public static bool operator ==(Vector2 value1, Vector2 value2)
		{
			return value1.X == value2.X && value1.Y == value2.Y;
		}

		/// <summary>
		/// The complement of ==; a NaN component makes != true even against the same vector.
		/// </summary>
		public static bool operator !=(Vector2 value1, Vector2 value2)
		{
			return value1.X != value2.X || value1.Y != value2.Y;
		}

		/// <summary>
		/// The relational operators compare only squared lengths, so (1, 0) and (0, 1) satisfy both
		/// &lt;= and &gt;= while != is also true.
		/// </summary>
		public static bool operator <=(Vector2 value1, Vector2 value2)
		{
			return value1.LengthSquared <= value2.LengthSquared;
		}

		public static bool operator >=(Vector2 value1, Vector2 value2)
		{
			return value1.LengthSquared >= value2.LengthSquared;
		}

		public static bool operator <(Vector2 value1, Vector2 value2)
		{
			return value1.LengthSquared < value2.LengthSquared;
		}

		public static bool operator >(Vector2 value1, Vector2 value2)
		{
			return value1.LengthSquared > value2.LengthSquared;
		}
		public static Vector2 operator -(Vector2 value)
		{
			value.X = -value.X;
			value.Y = -value.Y;
			return value;
		}
		public static Vector2 operator +(Vector2 value1, Vector2 value2)
		{
			value1.X += value2.X;
			value1.Y += value2.Y;
			return value1;
		}

		public static Vector2 operator -(Vector2 value1, Vector2 value2)
		{
			value1.X -= value2.X;
			value1.Y -= value2.Y;
			return value1;
		}

		/// <summary>
		/// Scales both components; the float-first overload below gives the same result.
		/// </summary>
		public static Vector2 operator *(Vector2 value1, float value2)
		{
			value1.X *= value2;
			value1.Y *= value2;
			return value1;
		}

		public static Vector2 operator *(float value1, Vector2 value2)
		{
			value2.X *= value1;
			value2.Y *= value1;
			return value2;
		}

		/// <summary>
		/// Uses the reciprocal like Divide, so dividing by zero yields infinities.
		/// </summary>
		public static Vector2 operator /(Vector2 value1, float value2)
		{
			var factor = 1 / value2;
			value1.X *= factor;
			value1.Y *= factor;
			return value1;
		}

		#endregion
		#region Properties

		/// <summary>
		/// Square root is taken in double; X * X is still computed in float, so a component beyond
		/// about 1.8e19 overflows to an infinite length.
		/// </summary>
		public float Length
		{
			get { return (float)Math.Sqrt(X * X + Y * Y); }
		}

		/// <summary>
		/// Avoids the square root and is the value behind CompareTo and the relational operators.
		/// </summary>
		public float LengthSquared
		{
			get { return X * X + Y * Y; }
		}

		#endregion

	}
}
