/*
 * Sets up the engine and window, builds a metal-tiled map with shadow-casting walls, two lights, a
 * fire particle template, a spoken "particles on/off" command and a one-window GUI, then loops
 * forever rendering frames. Each frame the GUI updates, the second light follows the mouse,
 * particles spawn at the cursor while EmitFlames is set, physics and particles step, and shadows,
 * map, particles and GUI are drawn before the buffers swap. The speech processor SP_Demo1 and the
 * loop share only the static EmitFlames flag.
 */
using System;

using PocketEngine;
using PocketEngine.Cameras;
using PocketEngine.Engine;
using PocketEngine.Gui;
using PocketEngine.Images;
using PocketEngine.Lights;
using PocketEngine.Maps;
using PocketEngine.Maths;
using PocketEngine.Rendering;
using PocketEngine.RenderTargets;
using PocketEngine.Particles.Types;

using FastMath;

using System.Speech.Recognition;

namespace PocketBattle
{
    class Program
    {

        /// <summary>
        /// Starts false, so no flames spawn until the "on" command is heard; SP_Demo1 writes it and
        /// the frame loop reads it.
        /// </summary>
        public static bool EmitFlames = false;

        static void Main(string[] args)
        {

            // The window must be open before the screen-sized image and the GUI root read
            // pEngine.Screen.Info.
            PocketEngine.Engine.pEngine.Misc.Init();
            PocketEngine.Engine.pEngine.Screen.OpenSimpleWindow();




            pImage floorimg = new pImage("Content/2D/Tiles/Metal/Metal5.jpg");
            pImage wallimg = new pImage("Content/2D/Tiles/Metal/Metal3.jpg");

            // Wall tiles are the only blockers; they cast shadows but receive none.
            pTile wall = new pTile(new pAnimImage(wallimg));
            wall.CastShadow = true;
            wall.TakeShadow = false;
            wall.Blocker = true;

            // The floor fills layer 0 first, and the Rect calls then overwrite parts of that same
            // layer with walls.
            pMap map = new pMap(32, 32, 3, 64, 50);
            map.Fill(new pTile(new pAnimImage(floorimg)), 0);
            map.Rect(wall, 4, 4, 2, 6, 0);
            map.Rect(wall, 8, 6, 1, 4, 0);
            map.Rect(wall, 0, 7, 8, 1, 0);
            // This puts a metal tile back into the wall row laid above, leaving a one-tile gap in
            // that wall.
            map.Tiles[2, 7, 0] = new pTile(new pAnimImage(floorimg));

            pRenderer renderer = new pRenderer();

            pCam c1 = new pCam();
            pLight light = new pLight();
            light.LightRange = 1000.0f;

            map.Add(light);

            // The position set for l2 below is replaced every frame by the mouse position.
            pLight l2 = new pLight();
            l2.LightRange = 750.0f;
            map.Add(l2);
            l2.DiffuseColor = new pColor(0.0f, 1.0f, 1.0f, 1.0f);
            l2.SpecularColor = new pColor(1.0f, 1.0f, 0, 1.0f);

            light.Position = new PocketEngine.Maths.pVec3(50.0f, 250.0f, 30.0f);
            l2.Position = new pVec3(30.0f, 30.0f, 25.0f);
            light.SpecularColor = new pColor(0.0f, 0.0f, 0.0f, 1.0f);

            pImage fire = new pImage("Content/2D/Fx/Fire1.png");

            // One template is reused for every spawn; Spawn gets it along with a per-particle
            // colour, position and velocity.
            pSquareParticle part = new pSquareParticle();
            part.Visual = fire;
            part.Decline = 0.962f;
            part.Drag = 1.0f;
            part.CastLight = false;

            Random rand = new Random();
            pRenderTarget lightBuffer = new pRenderTarget();
            pImage st = new pImage(pEngine.Screen.Info.Width, pEngine.Screen.Info.Height, pImageFormat.Rgba);

            // Physics is set up after every tile edit, so the blocking wall tiles are present
            // when it starts.
            map.InitPhysics();

            // The grammar is the word "particles" followed by "on" or "off", and it is finished
            // before listening starts.
            pEngine.Speech.NewSpeechPattern();
            pEngine.Speech.AddPhrase("particles");
            pEngine.Speech.AddChoice("on", "off");
            pEngine.Speech.FinishSpeechPattern();
            pEngine.AddSpeechProcessor(new SP_Demo1());


            pEngine.Prefab.MakePrefab("Content/RawPrefabs/Base1.png", 96, 96, "Content/Prefabs/Base1.prefab", "Base 1\nMod:Pocket War\nMod Authors:Jane Doe / John Roe\nPrefab Author:John Roe\nCopyright:(c)Sample Team 2009");

            pEngine.Speech.StartToListen();


            // GUI!!!!!
            pWidgetGroup rootGrp = new pWidgetGroup(0, 0,
									pEngine.Screen.Info.Width, pEngine.Screen.Info.Height, null);

            // win1 is made a child of rootGrp, but win1 itself becomes the GUI root.
            pWindowFrame win1 = new pWindowFrame(40, 25, 300, 120, "Map Stuff", rootGrp);

			pButton loadMap = new pButton(30, 30, 140, 18, "Load Map", win1);


            pGuiManager.SetRoot(win1);


			
            while (true)
            {

            pEngine.Screen.ClearScreen();

            pGuiManager.Update();

            pVec2 mousepos = pEngine.Input.GetMousePos();

            // Particles start at depth 25, and the light hovers above them at depth 50.
            Vector3 mp = new Vector3(mousepos.X, mousepos.Y, 25);
            l2.Position = new pVec3(mousepos.X, mousepos.Y, 50);
            for (int i = 0; i < 4; i++)
            {
                // The x speed lies in [-2048, 2048), y in [-2, 2) and z in [2, 4); for example,
                // NextDouble of 0.5 gives (0, 0, 3).
                Vector3 vel = new Vector3(-2048.0f + (float)rand.NextDouble() * 4096.0f, -2.0f + (float)rand.NextDouble() * 4.0f, 2 + (float)rand.NextDouble() * 2);
                rand.Next(1, 3);
                pColor col = new pColor((float)rand.NextDouble(), (float)rand.NextDouble(), (float)rand.NextDouble(), 1.0f);
                part.Simulated = true;
                // Random values are drawn even when flames are off, and up to four particles spawn
                // per frame.
                if (EmitFlames)
                    PocketEngine.Engine.pEngine.Particles.Spawn(part, col, mp, vel, 16.0f, 1.0f);
            }

            // The physics step is a fixed 0.4 each frame, whatever the frame time.
            PocketEngine.Engine.pEngine.Physics.Update(0.4f);
            PocketEngine.Engine.pEngine.Particles.Update(map);


            // Shadow maps are rebuilt before the map is drawn so that the drawing uses this
            // frame's light positions.
            renderer.UpdateShadowMaps(map, c1);


            renderer.DrawMap(map, c1);

            PocketEngine.Engine.pEngine.Particles.Draw(st);
            // The GUI is drawn last, so it sits over the map and the particles.
            pGuiManager.DrawFast();


            PocketEngine.Engine.pEngine.Screen.SwapScreen();
            PocketEngine.Engine.pEngine.Garbage.Purge();
            }

        }

        /// <summary>
        /// Matches substrings: "particles" contains "particle", and since "off" is checked after
        /// "on", "off" wins when both appear.
        /// </summary>
        public class SP_Demo1 : pSpeechProcessor
        {

            public override void UserSaid(string thesewords, float thissure, SpeechRecognizedEventArgs evt)
            {
                if (thesewords.Contains("particle"))
                {
                if (thesewords.Contains("on"))
                    EmitFlames = true;

                if (thesewords.Contains("off"))
                    EmitFlames = false;
                }
            }

        }
    }
}
