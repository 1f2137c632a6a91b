namespace FastMath
{
	public partial struct Vector2
	{
		#region Values

		/// <summary>
		/// empty and zero hold the same (0, 0), so Empty and Zero are interchangeable.
		/// </summary>
		private static readonly Vector2 empty = new Vector2();
		private static readonly Vector2 one = new Vector2(1f, 1f);
		private static readonly Vector2 zero = new Vector2(0f, 0f);

		private static readonly Vector2 unitX = new Vector2(1f, 0f);
		private static readonly Vector2 unitY = new Vector2(0f, 1f);
		/// <summary>
		/// right equals unitX and up equals unitY, so Up points toward positive Y and Down toward
		/// negative Y.
		/// </summary>
		private static readonly Vector2 right = new Vector2(1f, 0f);
		private static readonly Vector2 left = new Vector2(-1f, 0f);
		private static readonly Vector2 up = new Vector2(0f, 1f);
		private static readonly Vector2 down = new Vector2(0f, -1f);

		#endregion
		#region Properties

		/// <summary>
		/// Returns a new instance of a vector where X and Y are both zero.
		/// </summary>
		public static Vector2 Empty
		{
			// The field is readonly and returned by value, so callers get a copy and cannot alter
			// the shared preset.
			get { return empty; }
		}

		/// <summary>
		/// Returns a new instance of a vector where X and Y are both 1.
		/// </summary>
		public static Vector2 One
		{
			get { return one; }
		}

		/// <summary>
		/// Returns a new instance of a vector where X and Y are both zero.
		/// </summary>
		public static Vector2 Zero
		{
			get { return zero; }
		}

		/// <summary>
		/// Returns a new instance of a vector where X is one and Y is zero.
		/// </summary>
		public static Vector2 UnitX
		{
			get { return unitX; }
		}

		/// <summary>
		/// Returns a new instance of a vector where X is zero and Y is one.
		/// </summary>
		public static Vector2 UnitY
		{
			get { return unitY; }
		}

		/// <summary>
		/// Returns a new instance of a vector where X is one and Y is zero.
		/// </summary>
		public static Vector2 Right
		{
			get { return right; }
		}

		/// <summary>
		/// Returns a new instance of a vector where X is negative one and Y is zero.
		/// </summary>
		public static Vector2 Left
		{
			get { return left; }
		}

		/// <summary>
		/// Returns a new instance of a vector where X is zero and Y is one.
		/// </summary>
		public static Vector2 Up
		{
			get { return up; }
		}

		/// <summary>
		/// Returns a new instance of a vector where X is zero and Y is negative one.
		/// </summary>
		public static Vector2 Down
		{
			get { return down; }
		}

		#endregion
	}
}
