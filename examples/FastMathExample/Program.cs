using System;
using FastMath;

namespace FastMathExample
{
	/// <summary>
	/// Prints a few results of FastMath: a point moved and projected through a Matrix, a
	/// Quaternion turn, a Slerp and Angle conversions.
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			// Scale by 2, then move by (10, 5).
			Matrix move = new Matrix(2, 0, 0, 10, 0, 2, 0, 5, 0, 0, 1, 0, 0, 0, 0, 1);
			Vector2 point = new Vector2(3, 4);
			Console.WriteLine("Transform " + point + " -> " + Vector2.Transform(point, move));

			// A projection with a w that grows with X, onto a 640x480 viewport.
			Matrix proj = new Matrix(0.2f, 0, 0, 0, 0, 0.2f, 0, 0, 0, 0, 1, 0, 0.1f, 0, 0, 1);
			Rectangle viewport = new Rectangle(0, 0, 640, 480);
			Vector2 screen = Vector2.Project(point, proj, viewport);
			Console.WriteLine("Project " + point + " -> " + screen);
			Console.WriteLine("Unproject " + screen + " -> " + Vector2.Unproject(screen, proj, viewport));

			Plane line = new Plane(new Vector3(0, 1, 0), -2);
			Console.WriteLine("Onto the line y = 2: " + point + " -> " + Vector2.Project(point, line));

			Quaternion turn = Quaternion.CreateFromAxisAngle(new Vector3(0, 0, 1), Angle.ToRadians(90));
			Console.WriteLine("90 degrees about Z: " + Vector2.UnitX + " -> " + Vector2.Transform(Vector2.UnitX, turn));
			Console.WriteLine("Slerp identity to that turn at 0.5: " + Quaternion.Slerp(Quaternion.Identity, turn, 0.5f));

			Console.WriteLine("PI/2 in degrees: " + Angle.ToDegrees(Angle.Degrees090));
			Console.WriteLine("270 degrees normalized: " + Angle.NormalizeDegrees(270));
			Console.WriteLine("4 radians normalized: " + Angle.NormalizeRadians(4));
		}
	}
}
