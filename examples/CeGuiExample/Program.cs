using System;
using CeGui;
using CeGui.Renderers.OpenGL;
using Tao.Glfw;
using Tao.OpenGl;

namespace CeGuiExample
{
	/// <summary>
	/// Does the host's part for the renderer plug-in: a window with a 2D projection, then two
	/// quads queued on a GlRenderer and drawn every frame until the process is stopped.
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			Glfw.glfwInit();
			if (Glfw.glfwOpenWindow(400, 300, 8, 8, 8, 8, 16, 0, 0x00010001) == 0)
			{
				Console.WriteLine("Could not open a window.");
				return;
			}
			// Origin at the top left, y growing downward.
			Gl.glViewport(0, 0, 400, 300);
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glLoadIdentity();
			Glu.gluOrtho2D(0, 400, 300, 0);
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();

			GlRenderer renderer = new GlRenderer();
			Texture checker = renderer.CreateTexture("checker.png", string.Empty);
			Texture plain = renderer.CreateTexture();

			Colour white = new Colour(1, 1, 1, 1);
			renderer.AddQuad(new Rect(30, 50, 180, 200), 0, checker, new Rect(0, 0, 1, 1),
				new ColourRect(white, white, white, white), QuadSplitMode.TopLeftToBottomRight);
			renderer.AddQuad(new Rect(220, 50, 370, 200), 0, plain, new Rect(0, 0, 1, 1),
				new ColourRect(new Colour(1, 0, 0, 1), new Colour(0, 1, 0, 1), new Colour(0, 0, 1, 1), new Colour(1, 1, 0, 1)),
				QuadSplitMode.TopLeftToBottomRight);

			Console.WriteLine("Width: " + renderer.Width);
			Console.WriteLine("Height: " + renderer.Height);
			Console.WriteLine("MaxTextureSize: " + renderer.MaxTextureSize);

			while (true)
			{
				Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
				renderer.DoRender();
				Glfw.glfwSwapBuffers();
			}
		}
	}
}
