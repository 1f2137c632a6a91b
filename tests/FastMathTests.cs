/*
 * Checks the math types against hand-worked numbers: transforms, projection through a viewport and
 * back, matrix inversion, plane projection, quaternion building, rotation and blending, and angle
 * conversion. Most cases trace one input through the code and compare it with the expected result.
 * Float results go through a small absolute tolerance, and exact equality is used only where two
 * code paths should agree bit for bit.
 */
using System;
using FastMath;
using Xunit;

namespace Tests
{
	public class FastMathTests
	{
		/// <summary>
		/// Scales x and y by 0.2, and its 0.1 in the fourth row feeds x into w. Project therefore
		/// has a real divide to undo, and the round trips test more than a plain scale.
		/// </summary>
		static readonly Matrix Projection = new Matrix(0.2f, 0, 0, 0, 0, 0.2f, 0, 0, 0, 0, 1, 0, 0.1f, 0, 0, 1);

		/// <summary>
		/// The tolerance is absolute, 1e-4 either side, so it suits values near 1 better than large
		/// screen coordinates.
		/// </summary>
		static void Near(float expected, float actual)
		{
			Assert.InRange(actual, expected - 1e-4f, expected + 1e-4f);
		}

		[Fact]
		public void Vector2TransformsProjectsAndUnprojectsThroughAMatrix()
		{
			// Scales by 2 and moves by (10, 5), so (3, 4) goes to (2·3 + 10, 2·4 + 5) = (16, 13).
			Matrix move = new Matrix(2, 0, 0, 10, 0, 2, 0, 5, 0, 0, 1, 0, 0, 0, 0, 1);
			Vector2 moved = Vector2.Transform(new Vector2(3, 4), move);
			Assert.Equal(new Vector2(16, 13), moved);
			// TransformNormal leaves out the translation, so only the scale applies: (6, 8).
			Assert.Equal(new Vector2(6, 8), Vector2.TransformNormal(new Vector2(3, 4), move));

			Rectangle viewport = new Rectangle(10, 20, 640, 480);
			Vector2 screen = Vector2.Project(new Vector2(3, 4), Projection, viewport);
			// w = 1.3, so x = 0.6 / 1.3 and y = 0.8 / 1.3 before the viewport mapping.
			Near((0.6f / 1.3f * 0.5f + 0.5f) * 640 + 10, screen.X);
			// The y mapping uses the viewport's height and top in the same way as x, with no flip.
			Near((0.8f / 1.3f * 0.5f + 0.5f) * 480 + 20, screen.Y);

			// Unproject has to undo both the divide by w and the viewport mapping to get back the
			// exact input.
			Vector2 back = Vector2.Unproject(screen, Projection, viewport);
			Near(3, back.X);
			Near(4, back.Y);
		}

		[Fact]
		public void EveryUnprojectOverloadInvertsProject()
		{
			// A nonzero top and a viewport that is not square catch any mix-up of offset, width
			// and height.
			Rectangle viewport = new Rectangle(0, 100, 200, 50);
			Matrix m = Projection;
			Vector2 value = new Vector2(-2, 7);
			Vector2 screen;
			Vector2.Project(ref value, ref m, ref viewport, out screen);
			Vector2 instance = value;
			instance.Project(m, viewport);
			// The static ref overload and the instance method must agree exactly, not just within
			// tolerance.
			Assert.Equal(screen, instance);

			Vector2 back;
			Vector2.Unproject(ref screen, ref m, ref viewport, out back);
			instance.Unproject(m, viewport);
			Assert.Equal(back, instance);
			Near(-2, back.X);
			Near(7, back.Y);
			// Unproject inverts a copy, so the caller's matrix stays as it was.
			Assert.Equal(Projection, m);
		}

		[Fact]
		public void MatrixInvertGivesTheInverse()
		{
			// The matrix is not diagonal, so Invert has to do more than take reciprocals.
			Matrix m = new Matrix(2, 0, 0, 1, 1, 3, 0, 0, 0, 1, 4, 0, 0, 0, 1, 5);
			Matrix inv = m;
			inv.Invert();
			// m times its inverse is the identity.
			float[,] a = { { m.M11, m.M12, m.M13, m.M14 }, { m.M21, m.M22, m.M23, m.M24 }, { m.M31, m.M32, m.M33, m.M34 }, { m.M41, m.M42, m.M43, m.M44 } };
			float[,] b = { { inv.M11, inv.M12, inv.M13, inv.M14 }, { inv.M21, inv.M22, inv.M23, inv.M24 }, { inv.M31, inv.M32, inv.M33, inv.M34 }, { inv.M41, inv.M42, inv.M43, inv.M44 } };
			// Multiplies in M-row by M-column order and expects the identity within tolerance.
			for (int r = 0; r < 4; r++)
				for (int c = 0; c < 4; c++)
				{
					float sum = 0;
					for (int k = 0; k < 4; k++)
						sum += a[r, k] * b[k, c];
					Near(r == c ? 1 : 0, sum);
				}
		}

		[Fact]
		public void Vector2ProjectsOntoAPlane()
		{
			// With normal (0, 1, 0) and distance -2 the plane is y = 2, so (3, 5) drops straight
			// down to (3, 2).
			Plane plane = new Plane(new Vector3(0, 1, 0), -2);
			Assert.Equal(new Vector2(3, 2), Vector2.Project(new Vector2(3, 5), plane));
		}

		[Fact]
		public void QuaternionTurnsAboutAnAxis()
		{
			// A quarter turn about Z takes the X axis onto the Y axis.
			Quaternion turn = Quaternion.CreateFromAxisAngle(new Vector3(0, 0, 1), Angle.Degrees090);
			Vector2 y = Vector2.Transform(Vector2.UnitX, turn);
			Near(0, y.X);
			Near(1, y.Y);

			Quaternion rotated = Quaternion.Identity;
			// Rotating identity by the same angle must match the axis-angle result, and turning
			// back by -90 degrees must return to identity.
			rotated.RotateZ(Angle.Degrees090);
			Assert.True(rotated.Equals(turn, 1e-5f));
			rotated.RotateAxisAngle(new Vector3(0, 0, 1), -Angle.Degrees090);
			Assert.True(rotated.Equals(Quaternion.Identity, 1e-5f));
		}

		[Fact]
		public void QuaternionSlerpTakesTheShortArc()
		{
			// The arguments run W, I, J, K, so this is a quarter turn about Z; halfway is an
			// eighth turn with W = cos 22.5° and K = sin 22.5°.
			Quaternion turn = new Quaternion(0.70710677f, 0, 0, 0.70710677f);
			Quaternion half = Quaternion.Slerp(Quaternion.Identity, turn, 0.5f);
			Near(0.9238795f, half.W);
			Near(0.3826834f, half.K);

			// -turn is the same rotation, so the blend still goes the short way.
			Quaternion viaNegative = Quaternion.Slerp(Quaternion.Identity, -turn, 0.5f);
			Assert.True(viaNegative.Equals(half, 1e-5f));
		}

		[Theory]
		[InlineData(0f, 0f, 0f, 1f, 0f, 0f, 0f)]       // trace > 0
		[InlineData(180f, 0f, 0f, 0f, 1f, 0f, 0f)]     // M11 largest: a half turn about X
		[InlineData(0f, 180f, 0f, 0f, 0f, 1f, 0f)]     // M22 largest: a half turn about Y
		[InlineData(0f, 0f, 180f, 0f, 0f, 0f, 1f)]     // M33 largest: a half turn about Z
		public void QuaternionFromRotationMatrixTakesEachBranch(float aboutX, float aboutY, float aboutZ, float w, float i, float j, float k)
		{
			Matrix m = RotationMatrix(aboutX, aboutY, aboutZ);
			Quaternion q = Quaternion.CreateFromRotationMatrix(m);
			Quaternion viaRef;
			Quaternion.CreateFromRotationMatrix(ref m, out viaRef);
			// ToString is passed as the failure message so a wrong branch shows its quaternion.
			Assert.True(q.Equals(new Quaternion(w, i, j, k), 1e-4f), q.ToString());
			Assert.Equal(q, viaRef);
		}

		[Fact]
		public void QuaternionFromRotationMatrixUndoesAQuarterTurn()
		{
			// The row-vector form of a quarter turn about Z: M12 = sin, M21 = -sin.
			Matrix m = new Matrix(0, 1, 0, 0, -1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
			Quaternion q = Quaternion.CreateFromRotationMatrix(m);
			Assert.True(q.Equals(Quaternion.CreateFromAxisAngle(new Vector3(0, 0, 1), Angle.Degrees090), 1e-5f));
		}

		static Matrix RotationMatrix(float aboutX, float aboutY, float aboutZ)
		{
			// Only 0 or 180 degrees are used, so each axis either stays or flips.
			float x = aboutX == 0 ? 1 : -1, y = aboutY == 0 ? 1 : -1, z = aboutZ == 0 ? 1 : -1;
			// Flipping an axis negates the other two, so a half turn about X gives the diagonal
			// (1, -1, -1).
			return new Matrix(y * z, 0, 0, 0, 0, x * z, 0, 0, 0, 0, x * y, 0, 0, 0, 0, 1);
		}

		[Fact]
		public void AngleConvertsAndNormalizes()
		{
			Near(90, Angle.ToDegrees(Angle.Degrees090));
			Near(Angle.Degrees180, Angle.ToRadians(180));
			// Results are wrapped by a whole turn: 270 becomes -90 and -190 becomes 170.
			Assert.Equal(-90f, Angle.NormalizeDegrees(270));
			Assert.Equal(170f, Angle.NormalizeDegrees(-190));
			// 4 radians is past a half turn, so one full turn is taken off, giving about -2.28.
			Near(4 - Angle.Degrees360, Angle.NormalizeRadians(4));
		}
	}
}
