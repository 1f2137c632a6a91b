using PocketEngine.Cameras;
using PocketEngine.Engine;
using PocketEngine.Images;
using PocketEngine.Lights;
using PocketEngine.Maps;
using PocketEngine.Maths;
using PocketEngine.Rendering;
using Xunit;

namespace Tests
{
	public class RenderTests
	{
		/// <summary>
		/// PocketBattle's map and lights, as its Main lays them, with the mouse light at (100, 100).
		/// </summary>
		internal static pMap BattleMap(out pLight light, out pLight l2, out pImage floorimg)
		{
			floorimg = new pImage("Content/2D/Tiles/Metal/Metal5.jpg");
			pImage wallimg = new pImage("Content/2D/Tiles/Metal/Metal3.jpg");

			pTile wall = new pTile(new pAnimImage(wallimg));
			wall.CastShadow = true;
			wall.TakeShadow = false;
			wall.Blocker = true;

			pMap map = new pMap(32, 32, 3, 64, 50);
			map.Fill(new pTile(new pAnimImage(floorimg)), 0);
			map.Rect(wall, 4, 4, 2, 6, 0);
			map.Rect(wall, 8, 6, 1, 4, 0);
			map.Rect(wall, 0, 7, 8, 1, 0);
			map.Tiles[2, 7, 0] = new pTile(new pAnimImage(floorimg));

			light = new pLight();
			light.LightRange = 1000.0f;
			map.Add(light);
			l2 = new pLight();
			l2.LightRange = 750.0f;
			map.Add(l2);
			l2.DiffuseColor = new pColor(0.0f, 1.0f, 1.0f, 1.0f);
			l2.SpecularColor = new pColor(1.0f, 1.0f, 0, 1.0f);
			light.Position = new pVec3(50.0f, 250.0f, 30.0f);
			l2.Position = new pVec3(100, 100, 50);
			light.SpecularColor = new pColor(0.0f, 0.0f, 0.0f, 1.0f);
			return map;
		}

		/// <summary>
		/// Draws one frame as PocketBattle's loop does, then reads the pixel at (x, y).
		/// </summary>
		static byte[] Frame(pRenderer renderer, pMap map, pCam cam, int x, int y)
		{
			pEngine.Screen.Transform2D();
			pEngine.Screen.ClearScreen();
			renderer.UpdateShadowMaps(map, cam);
			renderer.DrawMap(map, cam);
			return GlThread.Pixel(x, y);
		}

		static int Brightness(byte[] rgb)
		{
			return rgb[0] + rgb[1] + rgb[2];
		}

		/// <summary>
		/// Grass is green; the floor, even under the cyan light, has nearly as much blue as green.
		/// </summary>
		static bool IsGrass(byte[] rgb)
		{
			return rgb[2] < 0.6 * rgb[1];
		}

		[Fact]
		public void DrawMapLightsTheFloorAndTheWallsShadeWhatTheyHide()
		{
			GlThread.Run(() =>
			{
				pLight light, l2;
				pImage floorimg;
				pMap map = BattleMap(out light, out l2, out floorimg);
				pRenderer renderer = new pRenderer();
				pCam c1 = new pCam();

				// (450, 350) lies behind the wall from both lights; (150, 250) is open floor.
				byte[] shaded = Frame(renderer, map, c1, 450, 350);
				byte[] lit = GlThread.Pixel(150, 250);
				Assert.True(Brightness(lit) > 3 * Brightness(shaded), "lit " + Brightness(lit) + ", shaded " + Brightness(shaded));
				// The wall itself takes no shadow and is lit.
				byte[] wall = GlThread.Pixel(300, 300);
				Assert.True(IsGrass(wall) && Brightness(wall) > Brightness(shaded));

				// The mouse light moves right of the wall: its shadow moves with it.
				l2.Position = new pVec3(450, 150, 50);
				byte[] now = Frame(renderer, map, c1, 450, 350);
				Assert.True(Brightness(now) > Brightness(shaded) + 60);
				Assert.True(now[1] > now[0], "the cyan light reaches it");

				// Beyond both ranges only the ambient light of each pass is left.
				light.LightRange = 40;
				l2.LightRange = 40;
				byte[] far = Frame(renderer, map, c1, 300, 60);
				byte[] floor = new byte[3];
				floorimg.ToStream().Read(floor, 0, 3);
				for (int c = 0; c < 3; c++)
					Assert.InRange(far[c], 2 * 0.1 * floor[c] - 3, 2 * 0.1 * floor[c] + 3);
			});
		}

		[Fact]
		public void TheCameraMovesAndTurnsTheView()
		{
			GlThread.Run(() =>
			{
				pLight light, l2;
				pImage floorimg;
				pMap map = BattleMap(out light, out l2, out floorimg);
				pRenderer renderer = new pRenderer();
				pCam c1 = new pCam();

				Assert.False(IsGrass(Frame(renderer, map, c1, 220, 300)));
				c1.Translate(new pVec2(64, 0));
				// The wall's left edge moves from x 256 to 192.
				Assert.True(IsGrass(Frame(renderer, map, c1, 220, 300)));

				c1.Translate(new pVec2(-64, 0));
				Assert.False(IsGrass(Frame(renderer, map, c1, 212, 320)));
				c1.Turn(90);
				// A quarter turn about the screen's centre takes the wall at (320, 300) to (212, 320).
				Assert.True(IsGrass(Frame(renderer, map, c1, 212, 320)));
			});
		}
	}
}
