using System;

namespace FastMath
{
	[System.Diagnostics.DebuggerDisplay("X = {X} Y = {Y} Z = {Z}")]
	[Serializable]
	public struct Vector3
	{
		#region Values

		public float X;
		public float Y;
		public float Z;

		#endregion
		#region Constructors and Destructor

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		#endregion
		#region Operators

		/// <summary>
		/// value1 is the caller's struct passed by value, so adding into it and returning it leaves
		/// both operands unchanged.
		/// </summary>
		public static Vector3 operator +(Vector3 value1, Vector3 value2)
		{
			value1.X += value2.X;
			value1.Y += value2.Y;
			value1.Z += value2.Z;
			return value1;
		}

		public static Vector3 operator *(Vector3 value1, float value2)
		{
			value1.X *= value2;
			value1.Y *= value2;
			value1.Z *= value2;
			return value1;
		}

		#endregion
	}
}
