using System;

namespace FastMath
{
	/// <summary>
	/// The plane Normal·p + D = 0. Vector2.Project reads only Normal.X, Normal.Y and D.
	/// </summary>
	[Serializable]
	public struct Plane
	{
		#region Values

		public Vector3 Normal;
		public float D;

		#endregion
		#region Constructors and Destructor

		public Plane(Vector3 normal, float d)
		{
			Normal = normal;
			D = d;
		}

		#endregion
	}
}
