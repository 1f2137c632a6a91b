using System;

namespace FastMath
{
	/// <summary>
	/// A 4x4 matrix, Mrc being row r and column c. Vector2.Transform applies it to the column
	/// (X, Y, 0, 1), so M14 and M24 hold the translation.
	/// </summary>
	[Serializable]
	public struct Matrix
	{
		#region Values

		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		#endregion
		#region Constructors and Destructor

		public Matrix(float m11, float m12, float m13, float m14,
			float m21, float m22, float m23, float m24,
			float m31, float m32, float m33, float m34,
			float m41, float m42, float m43, float m44)
		{
			M11 = m11; M12 = m12; M13 = m13; M14 = m14;
			M21 = m21; M22 = m22; M23 = m23; M24 = m24;
			M31 = m31; M32 = m32; M33 = m33; M34 = m34;
			M41 = m41; M42 = m42; M43 = m43; M44 = m44;
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Replaces this matrix by its inverse.
		/// </summary>
		public void Invert()
		{
			Invert(ref this, out this);
		}

		/// <summary>
		/// The inverse by cofactors over the determinant. A singular matrix divides by zero, and
		/// the result is infinite or NaN.
		/// </summary>
		public static void Invert(ref Matrix value, out Matrix result)
		{
			// 2x2 determinants of the lower two rows, then of the upper two rows.
			float s0 = value.M31 * value.M42 - value.M41 * value.M32;
			float s1 = value.M31 * value.M43 - value.M41 * value.M33;
			float s2 = value.M31 * value.M44 - value.M41 * value.M34;
			float s3 = value.M32 * value.M43 - value.M42 * value.M33;
			float s4 = value.M32 * value.M44 - value.M42 * value.M34;
			float s5 = value.M33 * value.M44 - value.M43 * value.M34;
			float c0 = value.M11 * value.M22 - value.M21 * value.M12;
			float c1 = value.M11 * value.M23 - value.M21 * value.M13;
			float c2 = value.M11 * value.M24 - value.M21 * value.M14;
			float c3 = value.M12 * value.M23 - value.M22 * value.M13;
			float c4 = value.M12 * value.M24 - value.M22 * value.M14;
			float c5 = value.M13 * value.M24 - value.M23 * value.M14;

			float det = c0 * s5 - c1 * s4 + c2 * s3 + c3 * s2 - c4 * s1 + c5 * s0;
			float inv = 1f / det;

			Matrix m = value;
			result.M11 = (m.M22 * s5 - m.M23 * s4 + m.M24 * s3) * inv;
			result.M12 = (-m.M12 * s5 + m.M13 * s4 - m.M14 * s3) * inv;
			result.M13 = (m.M42 * c5 - m.M43 * c4 + m.M44 * c3) * inv;
			result.M14 = (-m.M32 * c5 + m.M33 * c4 - m.M34 * c3) * inv;
			result.M21 = (-m.M21 * s5 + m.M23 * s2 - m.M24 * s1) * inv;
			result.M22 = (m.M11 * s5 - m.M13 * s2 + m.M14 * s1) * inv;
			result.M23 = (-m.M41 * c5 + m.M43 * c2 - m.M44 * c1) * inv;
			result.M24 = (m.M31 * c5 - m.M33 * c2 + m.M34 * c1) * inv;
			result.M31 = (m.M21 * s4 - m.M22 * s2 + m.M24 * s0) * inv;
			result.M32 = (-m.M11 * s4 + m.M12 * s2 - m.M14 * s0) * inv;
			result.M33 = (m.M41 * c4 - m.M42 * c2 + m.M44 * c0) * inv;
			result.M34 = (-m.M31 * c4 + m.M32 * c2 - m.M34 * c0) * inv;
			result.M41 = (-m.M21 * s3 + m.M22 * s1 - m.M23 * s0) * inv;
			result.M42 = (m.M11 * s3 - m.M12 * s1 + m.M13 * s0) * inv;
			result.M43 = (-m.M41 * c3 + m.M42 * c1 - m.M43 * c0) * inv;
			result.M44 = (m.M31 * c3 - m.M32 * c1 + m.M33 * c0) * inv;
		}

		#endregion
	}
}
