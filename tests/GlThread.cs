using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using Tao.Glfw;
using Tao.OpenGl;

namespace Tests
{
	/// <summary>
	/// A GL context is current on one thread only, so every GL test runs its body on this one
	/// thread, which opens a 512x512 window (under Xvfb in CI) once.
	/// </summary>
	public static class GlThread
	{
		static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

		static GlThread()
		{
			Thread thread = new Thread(() =>
			{
				Glfw.glfwInit();
				Glfw.glfwOpenWindow(512, 512, 8, 8, 8, 8, 16, 0, 0x00010001);
				foreach (Action action in Work.GetConsumingEnumerable())
					action();
			});
			thread.IsBackground = true;
			thread.Start();
		}

		public static void Run(Action action)
		{
			Exception error = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				Work.Add(() =>
				{
					try { action(); }
					catch (Exception e) { error = e; }
					done.Set();
				});
				done.Wait();
			}
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>
		/// The RGB of the pixel at (x, y), y counted from the top of the window.
		/// </summary>
		public static byte[] Pixel(int x, int y)
		{
			int[] viewport = new int[4];
			Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
			byte[] rgba = new byte[4];
			Gl.glPixelStorei(Gl.GL_PACK_ALIGNMENT, 1);
			Gl.glReadPixels(x, viewport[3] - 1 - y, 1, 1, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, rgba);
			return new[] { rgba[0], rgba[1], rgba[2] };
		}
	}
}
