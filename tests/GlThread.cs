using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using PocketEngine.Engine;
using Tao.OpenGl;
using Xunit;

// The engine keeps its state in statics (physics, particles, speech), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// A GL context is current on one thread only, so every GL test runs its body on this one
	/// thread, which opens the engine's 512x512 window as PocketBattle does (under Xvfb in CI),
	/// once, with the content beside the tests.
	/// </summary>
	public static class GlThread
	{
		static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

		static GlThread()
		{
			Thread thread = new Thread(() =>
			{
				Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
				pEngine.Misc.Init();
				pEngine.Screen.OpenSimpleWindow();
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
