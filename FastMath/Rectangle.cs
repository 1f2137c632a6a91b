using System;

namespace FastMath
{
	/// <summary>
	/// A viewport for Vector2.Project and Unproject, measured from its left and bottom edges.
	/// </summary>
	[Serializable]
	public struct Rectangle
	{
		#region Values

		public float Left;
		public float Bottom;
		public float Width;
		public float Height;

		#endregion
		#region Constructors and Destructor

		public Rectangle(float left, float bottom, float width, float height)
		{
			Left = left;
			Bottom = bottom;
			Width = width;
			Height = height;
		}

		#endregion
	}
}
