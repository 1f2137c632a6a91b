/*
 * Runs particles through the static physics and particle systems: a simulated one falls onto a
 * blocker tile, and unsimulated ones move by their inertia and fade. Light-casting particles add a
 * light to the map for one frame, and drawing is checked on the GL thread. The engine state is
 * static, so each test resets it first.
 */
using FastMath;
using PocketEngine.Engine;
using PocketEngine.Images;
using PocketEngine.Lights;
using PocketEngine.Maps;
using PocketEngine.Particles;
using PocketEngine.Particles.Types;
using Xunit;

namespace Tests
{
	public class ParticleTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so this resets the shared physics and spawned
		/// list every time.
		/// </summary>
		public ParticleTests()
		{
			pEngine.Physics.Init();
			pEngine.Particles.Spawned.Clear();
		}

		static void Step(pMap map, int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				// Each frame steps the physics by 0.4, then lets particles read it back and
				// update.
				pEngine.Physics.Update(0.4f);
				pEngine.Particles.Update(map);
			}
		}

		[Fact]
		public void ASimulatedParticleFallsOntoABlockerTile()
		{
			pMap map = new pMap(4, 4, 1, 64, 50);
			pTile block = new pTile(null);
			block.Blocker = true;
			map.Tiles[1, 2, 0] = block;
			map.InitPhysics();

			pSquareParticle part = new pSquareParticle();
			part.Decline = 1;
			pEngine.Particles.Spawn(part, pColor.Red, new Vector3(96, 40, 0), new Vector3(0, 0, 0), 16.0f, 1.0f);
			pParticle p = pEngine.Particles.Spawned[0];
			Assert.IsType<pSquareParticle>(p);
			// Spawn keeps a copy, so later changes to the template do not reach particles already
			// spawned.
			Assert.NotSame(part, p);

			Step(map, 3);
			// After three frames it has moved down but has not reached the tile yet.
			Assert.InRange(p.Position.Y, 41, 100);
			Step(map, 40);
			// The 1x1 body rests on the tile's top edge at y 128.
			Assert.Equal(96f, p.Position.X);
			Assert.Equal(127.5f, p.Position.Y);
			Assert.Same(pColor.Red, p.Color);
		}

		[Fact]
		public void AParticleOutsideThePhysicsMovesByItsInertia()
		{
			pMap map = new pMap(1, 1, 1, 64, 50);
			pSquareParticle part = new pSquareParticle();
			part.Simulated = false;
			part.Drag = 0.5f;
			// Drag 0.5 halves the inertia after each move: (4, 2) then (2, 1).
			pEngine.Particles.Spawn(part, pColor.White, new Vector3(10, 20, 5), new Vector3(4, 2, 0), 1.0f);
			// Changing the template now leaves the first copy's drag at 0.5, as the positions
			// below show.
			part.Drag = 1;
			pEngine.Particles.Spawn(part, pColor.White, new Vector3(0, 0, 100), new Vector3(0, 0, -10), 1.0f);
			pParticle dragged = pEngine.Particles.Spawned[0];
			pParticle falling = pEngine.Particles.Spawned[1];

			pEngine.Particles.Update(map);
			Assert.Equal(new Vector3(14, 22, 5), dragged.Position);
			pEngine.Particles.Update(map);
			Assert.Equal(new Vector3(16, 23, 5), dragged.Position);

			// Above the ground, a fall faster than 6 a step is slowed by 0.1 each step.
			Assert.Equal(80.1f, falling.Position.Z, 4);
			// Each step moves and then slows: z goes 100 → 90 → 80.1 while inertia goes -10 → -9.9
			// → -9.8.
			Assert.Equal(-9.8f, falling.Inertia.Z, 4);
		}

		[Fact]
		public void AParticleIsRemovedOnceItsAlphaIsAtMostATenth()
		{
			pMap map = new pMap(1, 1, 1, 64, 50);
			pSquareParticle part = new pSquareParticle();
			part.Simulated = false;
			// The alpha halves each update: 0.5, 0.25, 0.125, then 0.0625.
			part.Decline = 0.5f;
			pEngine.Particles.Spawn(part, pColor.White, new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1.0f);

			pEngine.Particles.Update(map);
			pEngine.Particles.Update(map);
			pEngine.Particles.Update(map);
			Assert.Single(pEngine.Particles.Spawned);
			// The fourth update takes the alpha to 0.0625, at or under a tenth, so the particle is
			// removed.
			pEngine.Particles.Update(map);
			Assert.Empty(pEngine.Particles.Spawned);
		}

		[Fact]
		public void ALightCastingParticleLightsTheMapForThatFrame()
		{
			pMap map = new pMap(1, 1, 1, 64, 50);
			pLight own = new pLight();
			map.Add(own);
			pSquareParticle part = new pSquareParticle();
			part.Simulated = false;
			part.CastLight = true;
			part.Decline = 0.5f;
			pEngine.Particles.Spawn(part, new pColor(1, 0.5f, 0, 1), new Vector3(30, 40, 0), new Vector3(0, 0, 0), 2.0f);

			pEngine.Particles.Update(map);
			Assert.Equal(2, map.Lights.Count);
			pLight spark = map.Lights[1];
			Assert.Equal(24f, spark.LightRange);
			Assert.Equal(30f, spark.Position.X);
			// The colour (1, 0.5) times the 0.5 alpha left after one update gives the diffuse
			// colour (0.5, 0.25).
			Assert.Equal(0.5f, spark.DiffuseColor.R);
			Assert.Equal(0.25f, spark.DiffuseColor.G);

			// The next frame starts again from the map's own light.
			pEngine.Particles.Update(map);
			Assert.Equal(2, map.Lights.Count);
			Assert.NotSame(spark, map.Lights[1]);
			pEngine.Particles.Update(map);
			pEngine.Particles.Update(map);
			pEngine.Particles.Update(map);
			// Five halvings leave the alpha at about 0.03, so the particle is gone and only the
			// map's light remains.
			Assert.Equal(new[] { own }, map.Lights);
		}

		[Fact]
		public void ParticlesAreDrawnAsSquaresOfTheirColourDimmedByAlpha()
		{
			GlThread.Run(() =>
			{
				pEngine.Screen.Transform2D();
				pEngine.Screen.ClearScreen();
				byte[] white = new byte[4 * 4 * 4];
				for (int i = 0; i < white.Length; i++)
					white[i] = 255;
				pSquareParticle part = new pSquareParticle();
				part.Visual = new pImage(white, 4, 4, pImageFormat.Rgba);
				part.Simulated = false;
				pEngine.Particles.Spawn(part, pColor.Red, new Vector3(100, 100, 0), new Vector3(0, 0, 0), 16.0f);
				pEngine.Particles.Spawn(part, pColor.Red, new Vector3(200, 100, 0), new Vector3(0, 0, 0), 16.0f);
				pEngine.Particles.Spawned[1].Alpha = 0.5f;

				pEngine.Particles.Draw(null);

				// Added onto the turquoise background (0, 0.7, 0.7).
				Assert.Equal(255, GlThread.Pixel(106, 106)[0]);
				// Green is the background's 0.7 · 255, about 178.
				Assert.InRange(GlThread.Pixel(106, 106)[1], 177, 180);
				Assert.Equal(0, GlThread.Pixel(110, 100)[0]);
				// Alpha 0.5 adds about half of 255 red.
				Assert.InRange(GlThread.Pixel(200, 100)[0], 126, 129);
			});
		}
	}
}
