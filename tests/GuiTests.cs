using System;
using System.Runtime.InteropServices;
using System.Threading;
using PocketEngine.Engine;
using PocketEngine.Gui;
using Xunit;

namespace Tests
{
	public class GuiTests
	{
		[DllImport("libX11.so.6")]
		static extern IntPtr XOpenDisplay(string name);

		[DllImport("libX11.so.6")]
		static extern int XFlush(IntPtr display);

		[DllImport("libXtst.so.6")]
		static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool isPress, ulong delay);

		[DllImport("libXtst.so.6")]
		static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);

		static readonly IntPtr Display = XOpenDisplay(null);

		/// <summary>
		/// Moves the mouse, and holds or lets go its left button, as a user would, then lets the
		/// window take the events. The window stands at the screen's top left.
		/// </summary>
		static void Mouse(int x, int y, bool? hold = null)
		{
			XTestFakeMotionEvent(Display, -1, x, y, 0);
			if (hold.HasValue)
				XTestFakeButtonEvent(Display, 1, hold.Value, 0);
			XFlush(Display);
			Thread.Sleep(100);
			pEngine.Screen.SwapScreen();
			pGuiManager.Update();
		}

		static byte[] Drawn(int x, int y)
		{
			pEngine.Screen.Transform2D();
			pEngine.Screen.ClearScreen();
			pGuiManager.DrawFast();
			return GlThread.Pixel(x, y);
		}

		[Fact]
		public void TheWidgetUnderTheMouseIsHoveredAndAButtonHeldDownIsPressed()
		{
			GlThread.Run(() =>
			{
				// PocketBattle's tree: the button at (30, 30) in the frame at (40, 25) is at (70, 55).
				pWidgetGroup rootGrp = new pWidgetGroup(0, 0, 512, 512, null);
				pWindowFrame win1 = new pWindowFrame(40, 25, 300, 120, "Map Stuff", rootGrp);
				pButton loadMap = new pButton(30, 30, 140, 18, "Load Map", win1);
				pGuiManager.SetRoot(win1);
				Assert.Same(loadMap, win1.Children[0]);

				Mouse(35, 35);
				Assert.False(loadMap.Hovered || win1.Hovered);
				byte[] background = Drawn(35, 35);
				byte[] body = GlThread.Pixel(45, 100);
				Assert.NotEqual(background, body);
				// The title bar is darker than the body.
				Assert.True(GlThread.Pixel(45, 30)[2] < body[2]);

				Mouse(65, 60);
				Assert.True(win1.Hovered);
				Assert.False(loadMap.Hovered);
				byte[] face = Drawn(75, 60);

				Mouse(75, 60);
				Assert.True(loadMap.Hovered);
				Assert.False(win1.Hovered || loadMap.Pressed);
				byte[] hovered = Drawn(75, 60);
				Assert.NotEqual(face, hovered);

				Mouse(75, 60, true);
				Assert.True(loadMap.Pressed);
				byte[] pressed = Drawn(75, 60);
				Assert.NotEqual(hovered, pressed);
				Assert.NotEqual(face, pressed);

				Mouse(75, 60, false);
				Assert.False(loadMap.Pressed);
			});
		}
	}
}
