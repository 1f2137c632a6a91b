/*
 * Drives the OpenGL GUI renderer in the shared 512x512 window, with each body on the GL thread. A
 * test queues quads with AddQuad, calls DoRender and reads single pixels back to check position,
 * draw order, corner colours and texture orientation. Other tests read sizes from the current
 * viewport and the GL texture limit.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CeGui;
using CeGui.Renderers.OpenGL;
using Tao.OpenGl;
using Xunit;

namespace Tests
{
	public class GlRendererTests
	{
		/// <summary>
		/// Texture coordinates that cover the whole texture.
		/// </summary>
		static readonly Rect Whole = new Rect(0, 0, 1, 1);

		/// <summary>
		/// Uses the same opaque colour for all four corners, so a quad fills flat.
		/// </summary>
		static ColourRect Plain(float r, float g, float b)
		{
			Colour c = new Colour(r, g, b, 1);
			return new ColourRect(c, c, c, c);
		}

		/// <summary>
		/// The host's 2D setup: the whole window, origin at the top left.
		/// </summary>
		static void Setup2D()
		{
			Gl.glViewport(0, 0, 512, 512);
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glLoadIdentity();
			// Bottom 512 and top 0 make y grow downward, matching Pixel, which counts y from the
			// top.
			Gl.glOrtho(0, 512, 512, 0, -1, 1);
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();
			// With blending off, pixels hold the exact drawn colours, so whole bytes can be
			// compared.
			Gl.glDisable(Gl.GL_BLEND);
			Gl.glClearColor(0, 0, 0, 1);
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
		}

		[Fact]
		public void QuadsAreDrawnInTheOrderAddedWithTheirCornerColours()
		{
			GlThread.Run(() =>
			{
				Setup2D();
				GlRenderer renderer = new GlRenderer();
				Texture none = renderer.CreateTexture();
				renderer.AddQuad(new Rect(0, 0, 100, 100), 0, none, Whole, Plain(1, 0, 0), QuadSplitMode.TopLeftToBottomRight);
				// The second quad is farther back by z but added later, so it covers the first.
				renderer.AddQuad(new Rect(50, 50, 150, 150), 1, none, Whole, Plain(0, 1, 0), QuadSplitMode.TopLeftToBottomRight);
				renderer.AddQuad(new Rect(200, 200, 400, 400), 0, none, Whole,
					new ColourRect(new Colour(1, 0, 0, 1), new Colour(0, 1, 0, 1), new Colour(0, 0, 1, 1), new Colour(1, 1, 1, 1)),
					QuadSplitMode.TopLeftToBottomRight);
				renderer.DoRender();

				// (25, 25) lies only in the first quad, (75, 75) in the overlap and (125, 125)
				// only in the second.
				Assert.Equal(new byte[] { 255, 0, 0 }, GlThread.Pixel(25, 25));
				Assert.Equal(new byte[] { 0, 255, 0 }, GlThread.Pixel(75, 75));
				Assert.Equal(new byte[] { 0, 255, 0 }, GlThread.Pixel(125, 125));
				// Each corner takes its own colour: top left red, top right green, bottom left blue.
				Assert.True(GlThread.Pixel(201, 201)[0] > 240);
				Assert.True(GlThread.Pixel(398, 201)[1] > 240);
				Assert.True(GlThread.Pixel(201, 398)[2] > 240);
				// The middle blends them.
				Assert.InRange(GlThread.Pixel(300, 300)[1], 100, 160);

				// After ClearRenderList a render draws nothing, so the overlap stays as black as
				// the cleared screen.
				renderer.ClearRenderList();
				Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
				renderer.DoRender();
				Assert.Equal(new byte[] { 0, 0, 0 }, GlThread.Pixel(75, 75));
			});
		}

		[Fact]
		public void ATextureFromAFileIsDrawnOnItsQuad()
		{
			string file = Path.Combine(Path.GetTempPath(), "GlRendererTests.png");
			// Four quarters of 4x4 pixels: blue, yellow, then red, green.
			Color[] quarters = { Color.Blue, Color.Yellow, Color.Red, Color.Lime };
			using (Bitmap bitmap = new Bitmap(8, 8, PixelFormat.Format32bppArgb))
			{
				for (int x = 0; x < 8; x++)
					for (int y = 0; y < 8; y++)
						bitmap.SetPixel(x, y, quarters[x / 4 + 2 * (y / 4)]);
				bitmap.Save(file, ImageFormat.Png);
			}

			GlThread.Run(() =>
			{
				Setup2D();
				GlRenderer renderer = new GlRenderer();
				Texture texture = renderer.CreateTexture(file, "ignored");
				renderer.AddQuad(new Rect(0, 0, 200, 200), 0, texture, Whole, Plain(1, 1, 1), QuadSplitMode.TopLeftToBottomRight);
				renderer.DoRender();

				// The image's top row is at the top of the quad.
				Assert.Equal(new byte[] { 0, 0, 255 }, GlThread.Pixel(50, 50));
				// Right-hand pixels come out yellow and left-hand ones blue, so the image is not
				// mirrored.
				Assert.Equal(new byte[] { 255, 255, 0 }, GlThread.Pixel(150, 50));
				Assert.Equal(new byte[] { 255, 0, 0 }, GlThread.Pixel(50, 150));
				Assert.Equal(new byte[] { 0, 255, 0 }, GlThread.Pixel(150, 150));

				renderer.DestroyTexture(texture);
				renderer.DestroyAllTextures();
			});
		}

		[Fact]
		public void SizesComeFromTheViewportAndTheGlLimit()
		{
			GlThread.Run(() =>
			{
				GlRenderer renderer = new GlRenderer();
				// The viewport is changed after the renderer is built, so the sizes must be read
				// at query time.
				Gl.glViewport(0, 0, 300, 200);
				Assert.Equal(300f, renderer.Width);
				Assert.Equal(200f, renderer.Height);
				Assert.Equal(new SizeF(300, 200), renderer.Size);
				Assert.Equal(300f, renderer.Rect.Width);
				Assert.Equal(200f, renderer.Rect.Bottom);
				// Puts back the full window for the tests that follow, since they share it.
				Gl.glViewport(0, 0, 512, 512);

				int[] limit = new int[1];
				Gl.glGetIntegerv(Gl.GL_MAX_TEXTURE_SIZE, limit);
				Assert.True(limit[0] >= 64);
				Assert.Equal(limit[0], renderer.MaxTextureSize);
				Assert.Equal(96, renderer.HorizontalScreenDPI);
			});
		}
	}
}
