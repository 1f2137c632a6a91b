using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Tao.OpenGl;
using Tao.DevIl;
using Tao.Glfw;
using FarseerGames.FarseerPhysics;
using FastMath;
using PocketEngine.Maps;
using PocketEngine.Effects;
using PocketEngine.Images;
using PocketEngine.Shaders;
using PocketEngine.Zips;
using PocketEngine.Maths;
using PocketEngine.Materials;
using System.Speech.Synthesis;
using System.Speech.Recognition;
using PocketEngine.Lights;
using PocketEngine.Gui;
using System.Runtime.CompilerServices;
using PocketEngine.Particles;
using PocketEngine.Physics;
using PocketEngine.Scripting;

namespace PocketEngine.Engine
{
    /// <summary>
    /// Primary class container for all of the internal functioning of the engine.
    /// </summary>
    public class pEngine
    {
        #region Fields
        /// <summary>
        /// Message spoken when the engine starts up.
        /// </summary>
        public static string WelcomeMessage = "Powered by Pocket Engine.";

        /// <summary>
        /// Message spoken when the engine shuts down.
        /// </summary>
        public static string GoodbyeMessage = "Thank you for using Pocket Engine.";

        /// <summary>
        /// A list of speech processors dictating which functions of your program users can communicate with through speech.  If 
        /// these processors aren't added, they will never be called.
        /// </summary>
        private static List<pSpeechProcessor> mSpeechHandlers = new List<pSpeechProcessor>();

        /// <summary>
        /// A reference to the running application.
        /// </summary>
        public static pHost Host = null;

        #endregion
        #region Methods

        /// <summary>
        /// Adds a processor to the speech processor list so it can be called on voice command.
        /// </summary>
        /// <param name="sp">Processor to add</param>
        public static void AddSpeechProcessor(pSpeechProcessor sp)
        {
            // No duplicate check is made; a processor added twice receives every recognized phrase
            // twice.
            mSpeechHandlers.Add(sp);
        }

        /// <summary>
        /// Fatal error that prints debugging information to the console end stops as soon as it is called.
        /// </summary>
        /// <param name="reason">The cause of the error</param>
        /// <param name="location">Where the error about to occur</param>
        public static void Err(string reason, string location)
        {
            // This method never returns. After printing, the calling thread spins forever, so
            // nothing after a call to Err runs.
            Console.WriteLine("Fatal Error:" + reason);
            Console.WriteLine("Location:" + location);

            while (true) ;
        }

        public static string PrefabPassword = "EngineResources";
        /// <summary>
        /// Counter used only to give each grabbed block a distinct Path, for example "Block(0)",
        /// "Block(1)".
        /// </summary>
        public static int PIndex = 0;

        /// <summary>
        /// A highly unoptimized method to grab a 'block' of the image and return it as a pImage.  Not intended for real
        /// time display.  This is used to break up textures into smaller chucks for use as tiles.
        /// </summary>
        /// <param name="x">XIndex of the block</param>
        /// <param name="y">YIndex of the block</param>
        /// <param name="w">Width of the block to grab</param>
        /// <param name="h">Height of the block to grab</param>
        /// <param name="ds">A memory stream to the diffuse source data for the block</param>
        /// <param name="ns">A memory stream to the normal source data for the block</param>
        /// <param name="ss">A memory stream to the specular source data for the block</param>
        /// <param name="pw">Parent width of the single block</param>
        /// <param name="ph">Parent height of the block</param>
        /// <param name="bpp">Bytes per pixel of the source data</param>
        public static pImage GrabBlock(int x, int y, int w, int h, MemoryStream ds, MemoryStream ns, MemoryStream ss, int pw, int ph, int bpp)
        {
            // The normal and specular streams are read with the diffuse width, height and bpp, so
            // all three must share that layout.
            pImage r = _Grab(x, y, w, h, ds, pw, ph, bpp);
            r.Normals = _Grab(x, y, w, h, ns, pw, ph, bpp);
            r.Speculars = _Grab(x, y, w, h, ss, pw, ph, bpp);

            return r;
        }

        /// <summary>
        /// A highly unoptimized method to grab a 'block' of the image and return it as a pImage.  Not intended for real
        /// time display.  This is used to break up textures into smaller chucks for use as tiles.
        /// </summary>
        /// <param name="x">XIndex of the block</param>
        /// <param name="y">YIndex of the block</param>
        /// <param name="w">Width of the block to grab</param>
        /// <param name="h">Height of the block to grab</param>
        /// <param name="s">A memory stream to the source data for the block</param>
        /// <param name="pw">Parent width of the single block</param>
        /// <param name="ph">Parent height of the block</param>
        /// <param name="bpp">Bytes per pixel of the source data</param>
        public static pImage _Grab(int x, int y, int w, int h, MemoryStream s, int pw, int ph, int bpp)
        {
            // The result is tightly packed row-major, w*h*bpp bytes with no row padding. A 32x32
            // block at bpp 4 is 4096 bytes.
            byte[] res = new byte[w * h * bpp];

            for (int i = 0; i < w; i++)
            {
                for (int j = 0; j < h; j++)
                {
                    int mx = i + x;
                    int my = j + y;

                    // Destination offset within the block. With w=32, bpp=4, i=1, j=2: 2*32*4 +
                    // 1*4 = 260.
                    int index = j * w * bpp + i * bpp;
                    // Source offset in the parent, which is assumed to be packed row-major. With
                    // pw=256, bpp=4, mx=33, my=66: 66*256*4 + 33*4 = 67716.
                    int grabIndex = my * pw * bpp + mx * bpp;

                    // Pixels past the right or bottom edge of the parent are filled with zeros, so
                    // edge tiles keep the full w*h size.
                    if (mx >= pw || my >= ph)
                    {
                        res[index] = 0;
                        res[index + 1] = 0;
                        res[index + 2] = 0;

                        // Only the first four channels are copied. bpp is expected to be 3 or 4.
                        if (bpp > 3)
                            res[index + 3] = 0;

                        continue;
                    }

                    // The stream is repositioned for every pixel, so the order of the loops does
                    // not affect correctness.
                    s.Seek(grabIndex, SeekOrigin.Begin);
                    res[index] = (byte)s.ReadByte();
                    res[index + 1] = (byte)s.ReadByte();
                    res[index + 2] = (byte)s.ReadByte();

                    if (bpp > 3)
                        res[index + 3] = (byte)s.ReadByte();
                }
            }

            pImageFormat fmt = pImageFormat.Rgb;
            // Any bpp other than 4 is tagged Rgb.
            if (bpp == 4)
                fmt = pImageFormat.Rgba;

            pImage r = new pImage(res, w, h, fmt);
            r.Path = "Block(" + PIndex + ")";
            PIndex++;
            return r;
        }
        #endregion

        #region Sub Classes

        /// <summary>
        /// Wraps one synthesizer and one recognizer shared by the whole program. Init must run
        /// before any other member is used.
        /// </summary>
        public class Speech
        {
            public static SpeechSynthesizer Synth = null;
            public static SpeechRecognitionEngine Recog = null;

            public static bool Init()
            {
                // Create synth and get info
                Synth = new SpeechSynthesizer();

                // Create recog
                Recog = new SpeechRecognitionEngine();
                // Each grammar loaded later is independent. All of them feed the same
                // SpeechRecognized handler.
                Recog.UnloadAllGrammars();
                Recog.SetInputToDefaultAudioDevice();
                Recog.SpeechRecognized += new EventHandler<SpeechRecognizedEventArgs>(Recog_SpeechRecognized);
                
                return true;
            }

            public static void StartToListen()
            {
                // Multiple mode keeps recognizing after each phrase. The recognizer needs at least
                // one grammar loaded before this call.
                Recog.RecognizeAsync(RecognizeMode.Multiple);
            }

            private static GrammarBuilder gb;

            /// <summary>
            /// Starts a pattern. AddPhrase and AddChoice append to it in order, and
            /// FinishSpeechPattern loads it and clears it.
            /// </summary>
            public static void NewSpeechPattern()
            {
                gb = new GrammarBuilder();
            }
            
            public static void AddPhrase(string speech)
            {
                // Words are matched in the order appended. For example "program" then a choice
                // matches "program quit".
                gb.Append(speech);
            }

            public static void AddChoice(params string[] choices)
            {
                gb.Append(new Choices(choices));
            }

            public static void FinishSpeechPattern()
            {
                Grammar g = new Grammar(gb);
                g.Enabled = true;
                Recog.LoadGrammar(g);
                // After this, AddPhrase or AddChoice fail with NullReferenceException until
                // NewSpeechPattern is called again.
                gb = null;
            }

            static void Recog_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
            {
                // Every processor gets every result, whichever grammar matched, in the order they
                // were added. Each one filters on the text and confidence itself.
                foreach (pSpeechProcessor sd in pEngine.mSpeechHandlers)
                    sd.UserSaid(e.Result.Text, e.Result.Confidence, e);
            }

            public static void Say(string words)
            {
                // Returns at once. Speech continues in the background, and calls made while
                // speaking are queued.
                Synth.SpeakAsync(words);
            } 
        }

        public class Garbage
        {
            /// <summary>
            /// Fixed capacity of 1024 handles. A 1025th AddTexture throws IndexOutOfRangeException.
            /// </summary>
            public static int[] texRef = new int[1024];
            public static int trC = 0;

            public static void AddTexture(int mGL)
            {
                texRef[trC] = mGL;
                trC++;
            }

            public static void Purge()
            {
                for (int i = 0; i < trC; i++)
                {
                    // Deletes every recorded handle, then empties the list so none is deleted twice.
                    Gl.glDeleteTextures(1, ref texRef[i]);
                }
                trC = 0;
            }
        }

        public class Particles
        {
            public static List<pParticle> Spawned = new List<pParticle>();

            /// <summary>
            /// Spawns with a size increment of 1.
            /// </summary>
            public static void Spawn(pParticle template, pColor col, Vector3 pos, Vector3 inertia, float siz)
            {
                pParticle mP = MakeParticle(template, col, ref inertia, siz, 1f);
                // Simulated particles are placed and pushed through their physics body. Others
                // only store the position and rely on the Inertia set in MakeParticle.
                if (mP.Simulated)
                {
                    mP.Entity.Body.Position = new pVec2(pos.X, pos.Y);
                    mP.Entity.Body.Impulse(new pVec2(inertia.X, inertia.Y));
                }
                else
                    mP.Position = pos;
                Spawned.Add(mP);
            }

            public static void Spawn(pParticle template, pColor col, Vector3 pos, Vector3 inertia, float siz, float sizInc)
            {
                pParticle mP = MakeParticle(template, col, ref inertia, siz, sizInc);
                if (mP.Simulated)
                {
                    mP.Entity.Body.Position = new pVec2(pos.X, pos.Y);
                    mP.Entity.Body.Impulse(new pVec2(inertia.X, inertia.Y));
                }
                else
                    mP.Position = pos;
                Spawned.Add(mP);
            }

            public static void Update(pMap map)
            {
                // Update lights
                if (map.OtherLights != null)
                    map.Lights = map.OtherLights;
                map.OtherLights = map.Lights;
                map.Lights = new List<pLight>();

                foreach (pLight l in map.OtherLights)
                    map.Lights.Add(l);

                foreach (pParticle p in Spawned)
                {
                    p.Update(map);
                    if (p.CastLight)
                    {
                        // Cast a little light for them, fine little sprinkles.
                        pLight x = new pLight();
                        // The light reach grows with particle size. A particle of Size 2 lights a
                        // range of 24.
                        x.LightRange = p.Size * 12;
                        x.Position = new pVec3(p.Position.X, p.Position.Y, p.Position.Z);
                        x.DiffuseColor = new pColor();
                        // The colour is scaled by alpha so the light fades with the particle. R=1
                        // at Alpha 0.5 gives 0.5.
                        x.DiffuseColor.R = p.Color.R * p.Alpha;
                        x.DiffuseColor.G = p.Color.G * p.Alpha;
                        x.DiffuseColor.B = p.Color.B * p.Alpha;
                        x.DiffuseColor.A = 1;

                        map.Add(x);
                    }
                }

                // Kill the fading particles
                bool ok = false;
                // Removing from Spawned inside its own foreach would throw
                // InvalidOperationException. The scan therefore stops after one removal and
                // restarts until a pass removes nothing.
                while (!ok)
                {
                    ok = true;
                    // Particles at alpha 0.1 or below are discarded.
                    foreach (pParticle p in Spawned)
                        if (p.Alpha <= .1)
                        {
                            Spawned.Remove(p);
                            ok = false;
                            break;
                        }
                }


            }

            public static void Draw(pImage back)
            {
                pEffectSoftParticle mEffect = pEngine.BuiltInEffects.SoftParticle;
                // Additive blending: overlapping particles brighten instead of covering each
                // other. The blend state is left this way after Draw returns.
                Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);

                foreach (pParticle p in Spawned)
                {
                    // Light-casting particles are not drawn here. They show only through the
                    // lights added in Update.
                    if (!p.CastLight)
                    {
                        mEffect.Color = p.Color;
                        mEffect.Bind(null);
                        p.Draw();
                        mEffect.Unbind(null);
                    }
                }
            }

            #region Internal Methods
            private static pParticle MakeParticle(pParticle template, pColor col, ref Vector3 inertia, float siz, float sizInc)
            {
                // Clone receives the colour. Inertia, Size and SizeInc are then overwritten on the
                // copy.
                pParticle mP = template.Clone(col);
                mP.Inertia = inertia;
                mP.Size = siz;
                mP.SizeInc = sizInc;

                return mP;
            }
            #endregion
        }

        public class BuiltInEffects
        {
            public static pEffectPointLight BasicPointLight;
            public static pEffectSoftParticle SoftParticle;
        }

        public class Physics
        {
            public static PhysicsSimulator Sim;

            public static bool Init()
            {
                // Positive y gravity pulls toward the bottom of the screen, because Transform2D
                // makes y grow downward.
                Sim = new PhysicsSimulator(new FarseerGames.FarseerPhysics.Mathematics.Vector2(0, 25));
                return true;
            }

            public static void Update(float time)
            {
                Sim.Update(time);
            }

            public static void AddBody(pBody body)
            {
                Sim.Add(body.Body);
            }

            public static void AddGeom(pGeom geom)
            {
                Sim.Add(geom.Geom);
            }
        }

        public class Input
        {
            public static bool GetMouseDown(int button)
            {
                int res = Glfw.glfwGetMouseButton(button);
                // GLFW reports a pressed state as a positive value and released as 0.
                if (res > 0)
                    return true;
                return false;
            }

            public static bool GetKeyDown(int key)
            {
                int res = Glfw.glfwGetKey(key);
                if (res > 0)
                    return true;
                return false;
            }

            public static pVec2 GetMousePos()
            {
                int x, y;
                Glfw.glfwGetMousePos(out x, out y);
                return new pVec2(x, y);
            }

            public static void SetMousePos(pVec2 pos)
            {
                Glfw.glfwSetMousePos((int)pos.X, (int)pos.Y);
            }
        }

        public class Math
        {
            public static float DegRad(float x)
            {
                // For example, 90 degrees gives PI/2.
                return x * PI / 180.0F;
            }

            public static float RadDeg(float x)
            {
                return x * 180 / PI;
            }

            /// <summary>
            /// Rotates point about origin by angle in degrees, then scales its distance from
            /// origin. Point (10,0), origin (0,0), angle 90, scale 2 gives (0,20). With y pointing
            /// down, positive angles turn clockwise on screen.
            /// </summary>
            public static pVec2 TransformPoint(pVec2 point, pVec2 origin, float angle, float scale)
            {
                double radAngle = DegRad(angle);

                float relX = point.X - origin.X;
                float relY = point.Y - origin.Y;

                float resX = ((relX * (float)System.Math.Cos(radAngle)) + (relY * -(float)System.Math.Sin(radAngle))) * scale;
                float resY = ((relX * (float)System.Math.Sin(radAngle)) + (relY * (float)System.Math.Cos(radAngle))) * scale;

                return new pVec2(origin.X + resX, origin.Y + resY);
            }

            public static float PI = (float)System.Math.PI;
        }

        public class Pen
        {
            /// <summary>
            /// One buffer shared by every transformed draw. Each call overwrites the corners of the
            /// previous one.
            /// </summary>
            static pVec2[] mVecs = new pVec2[4];

            public static void TransformedImage(int x, int y, int w, int h, pImage img, pColor col, float angle, float scale)
            {
                // v runs from 1 at the top corners to 0 at the bottom, which flips the image
                // vertically relative to the quad.
                TransformedImageSquare(x, y, w, h, 0, 1, 1, 0, img, col, angle, scale);
            }

            public static void InjectShadowCoord(pVec2 pos)
            {
                // Turns a screen position into 0..1 coordinates for texture unit 1. At width 512,
                // x=256 gives 0.5.
                float x = pos.X / pEngine.Screen.Info.Width;
                float y = pos.Y / pEngine.Screen.Info.Height;

                // v is flipped because screen y grows downward while texture v grows upward. y=0
                // gives v=1.
                Gl.glMultiTexCoord2f(Gl.GL_TEXTURE1, x, 1 - y);
            }

            public static void TransformedImageShadowMapping(int x, int y, int w, int h, pImage img, pColor col, float angle, float scale)
            {
                // Integer division rounds the centre down. w=5 gives an offset of 2.
                pVec2 origin = new pVec2(x + (w / 2), y + (h / 2));

                mVecs[0] = pEngine.Math.TransformPoint(new pVec2(x, y), origin, angle, scale);
                mVecs[1] = pEngine.Math.TransformPoint(new pVec2(x + w, y), origin, angle, scale);
                mVecs[2] = pEngine.Math.TransformPoint(new pVec2(x + w, y + h), origin, angle, scale);
                mVecs[3] = pEngine.Math.TransformPoint(new pVec2(x, y + h), origin, angle, scale);

                img.Bind(0);
                col.Bind();

                Gl.glBegin(Gl.GL_QUADS);
                // Each corner sends its unit 0 image coordinate and its unit 1 screen-space
                // coordinate before the vertex, because GL captures the current coordinates when
                // the vertex is issued.
                Gl.glMultiTexCoord2f(Gl.GL_TEXTURE0, 0, 1);
                InjectShadowCoord(mVecs[0]);
                Gl.glVertex2f(mVecs[0].X, mVecs[0].Y);
                Gl.glMultiTexCoord2f(Gl.GL_TEXTURE0, 1, 1);
                InjectShadowCoord(mVecs[1]);
                Gl.glVertex2f(mVecs[1].X, mVecs[1].Y);
                Gl.glMultiTexCoord2f(Gl.GL_TEXTURE0, 1, 0);
                InjectShadowCoord(mVecs[2]);
                Gl.glVertex2f(mVecs[2].X, mVecs[2].Y);
                Gl.glMultiTexCoord2f(Gl.GL_TEXTURE0, 0, 0);
                InjectShadowCoord(mVecs[3]);
                Gl.glVertex2f(mVecs[3].X, mVecs[3].Y);
                Gl.glEnd();

                img.Unbind(0);
            }

            public static void TransformedImageSquare(int x, int y, int w, int h, float u1, float v1, float u2, float v2, pImage img, pColor col, float angle, float scale)
            {
                pVec2 origin = new pVec2(x + (w / 2), y + (h / 2));

                mVecs[0] = pEngine.Math.TransformPoint(new pVec2(x, y), origin, angle, scale);
                mVecs[1] = pEngine.Math.TransformPoint(new pVec2(x + w, y), origin, angle, scale);
                mVecs[2] = pEngine.Math.TransformPoint(new pVec2(x + w, y + h), origin, angle, scale);
                mVecs[3] = pEngine.Math.TransformPoint(new pVec2(x, y + h), origin, angle, scale);

                img.Bind(0);
                col.Bind();

                Gl.glBegin(Gl.GL_QUADS);
                Gl.glTexCoord2f(u1, v1);
                Gl.glVertex2f(mVecs[0].X, mVecs[0].Y);
                Gl.glTexCoord2f(u2, v1);
                Gl.glVertex2f(mVecs[1].X, mVecs[1].Y);
                Gl.glTexCoord2f(u2, v2);
                Gl.glVertex2f(mVecs[2].X, mVecs[2].Y);
                Gl.glTexCoord2f(u1, v2);
                Gl.glVertex2f(mVecs[3].X, mVecs[3].Y);
                Gl.glEnd();

                img.Unbind(0);
            }

            public static void Image(int x, int y, int w, int h, pImage img, pColor col)
            {
                img.Bind(0);
                RectUV(x, y, w, h, 0, 1, 1, 0, col);
                img.Unbind(0);
            }

            public static void ImageSquare(int x, int y, int w, int h, float u1, float v1, float u2, float v2, pImage img, pColor col)
            {
                img.Bind(0);
                RectUV(x, y, w, h, u1, v1, u2, v2, col);
                img.Unbind(0);
            }

            public static void RectSquareUV(int x, int y, int w, int h, pColor col)
            {
                // This uses unflipped 0..1 coordinates, unlike Image, which passes v1=1 and v2=0.
                RectUV(x, y, w, h, 0, 0, 1, 1, col);
            }

            public static void RectUV(int x, int y, int w, int h, float u1, float v1, float u2, float v2, pColor col)
            {
                // Sets normal alpha blending on every call. This replaces the additive mode left
                // by Particles.Draw.
                Gl.glEnable(Gl.GL_BLEND);
                Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);

                col.Bind();
                Gl.glBegin(Gl.GL_QUADS);
                Gl.glTexCoord2f(u1, v1);
                Gl.glVertex2f(x, y);
                Gl.glTexCoord2f(u2, v1);
                Gl.glVertex2f(x + w, y);
                Gl.glTexCoord2f(u2, v2);
                Gl.glVertex2f(x + w, y + h);
                Gl.glTexCoord2f(u1, v2);
                Gl.glVertex2f(x, y + h);
                Gl.glEnd();
            }

            public static void Rect(int x, int y, int w, int h, pColor col)
            {
                // Uses whatever blend and texture state are current. Nothing is set here.
                col.Bind();
                Gl.glBegin(Gl.GL_QUADS);
                Gl.glVertex2f(x, y);
                Gl.glVertex2f(x + w, y);
                Gl.glVertex2f(x + w, y + h);
                Gl.glVertex2f(x, y + h);
                Gl.glEnd();
            }
        }

        public class Misc
        {
            public static bool Init()
            {
                // GLFW must be initialised before OpenScreen opens a window, and DevIL before any
                // image is loaded.
                Glfw.glfwInit();
                Il.ilInit();
                return true;
            }
        }

        // A function that splices up an image into tiles and saves them as a single zip.  This is used for rendering part
        // by part the different sections of the map.
        public class Prefab
        {
            /// <summary>
            /// Makes a prefab.
            /// </summary>
            /// <param name="templatePath">Path to the image to break up.</param>
            /// <param name="tileWidth">Width of the individual blocks of the tilling image</param>
            /// <param name="tileHeight">Height of the individual blocks of the tilling image</param>
            /// <param name="outputZip">Path to save the image to.</param>
            /// <param name="comment">Comment to go with the zip file</param>
            public static void MakePrefab(string templatePath, int tileWidth, int tileHeight, string outputZip, string comment)
            {
                // tileWidth and tileHeight must be positive. With zero, tX or tY never advances
                // and the loop does not end.
                FileInfo fi = new FileInfo(templatePath);

                // Check if file exists
                if (!fi.Exists)
                {
                    System.Console.WriteLine("Template could not be opened to convert into a prefab.");
                    return;
                }
                // Open up output zip
                pZip z = new pZip(outputZip, comment);
                pImage img = new pImage(templatePath);
                // The normal and specular maps are cut with the diffuse image's size and bpp, so
                // they must match it.
                MemoryStream ds = img.ToStream();
                MemoryStream ns = img.Normals.ToStream();
                MemoryStream ss = img.Speculars.ToStream();

                  // Start at the origin and move right until you hit the end, also remember x index and y index
                int tX = 0;
                int tY = 0;
                int currX = 0;
                int currY = 0;
                // The start value lies below any real index, so the first tile always replaces it.
                int xInd = -999;
                int yInd = -999;

                while(true)
                {
                    // Grab the chunk of the image
                    pImage Cut =  pEngine.GrabBlock(tX, tY, tileWidth, tileHeight, ds, ns, ss, img.Width, img.Height, img.BytesPerPixel);

                    // Save it to the zip
                    z.Add("Tile-" + currX + "-" + currY, Cut, string.Empty);

                    // Increment x index
                    if (currX > xInd)
                        xInd = currX;
                    currX++;

                    // Increment x position
                    tX += tileWidth;
                    // Tiles are cut row by row. A partial last column or row is still emitted and
                    // zero padded by _Grab.
                    if (tX >= img.Width)
                    {
                        // End of line, reset x pos and x index
                        currX = 0;
                        tX = 0;

                        // Increment Y stuff to match. Like xInd, yInd is the last index, so for a
                        // 100x100 image with 32x32 tiles, xInd and yInd both end at 3.
                        if (currY > yInd)
                            yInd = currY;
                        currY++;
                        tY += tileHeight;
                        if (tY >= img.Height)
                        {
                            // All done get out of loop
                            break;
                        }
                    }
                }

                // Save prefab file (xIndex,yIndex)
                z.Add("Prefab.info", "Width(" + xInd + ")Height(" + yInd + ")", comment);

                // Save
                z.Save();
            }
        }

        public class Screen
        {
            #region Fields

            public static ScreenParameters Info;

            #endregion
            #region Methods

            /// <summary>
            /// Clears the screen to the users chosen background color.
            /// </summary>
            public static void ClearScreen()
            {
                // The clear colour is the one set in Transform2D.
                Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
            }

            /// <summary>
            /// Tells the engine that all of the drawing has been finished for this frame and flips the double buffer.
            /// </summary>
            public static void SwapScreen()
            {
                Glfw.glfwSwapBuffers();
            }

            public static bool OpenSimpleWindow()
            {
                return OpenScreen(ScreenParameters.SimpleWindow());
            }

            public static bool OpenScreen(ScreenParameters parameters)
            {
                // Info is set before the window opens because Transform2D and the shadow
                // coordinates read its size. It stays set even when opening fails.
                Info = parameters;

                if (Glfw.glfwOpenWindow(parameters.Width, parameters.Height, 8, 8, 8, 8, 16, 0, parameters.Windowed ? Glfw.GLFW_WINDOW : Glfw.GLFW_FULLSCREEN) == 0)
                    return false;

                // The window must exist first, because the later GL setup and the effects need a
                // current context.
                Glfw.glfwEnable(Glfw.GLFW_STICKY_KEYS);

                // ScreenParameters leaves VSync false by default, so vsync is switched off unless
                // it is requested.
                if (!parameters.VSync)
                    DisableVSync();

                Screen.Transform2D();
                SetupInternals();

                // Everything worked :)
                return true;
            }

            /// <summary>
            /// Effects are created only after a GL context exists. Speech must be initialised
            /// before Say or any grammar call.
            /// </summary>
            private static void SetupInternals()
            {
                // First set up the built ins
                BuiltInEffects.BasicPointLight = new pEffectPointLight();
                BuiltInEffects.SoftParticle = new pEffectSoftParticle();

                // Setup teh phx
                Physics.Init();

                // Setup the speechs
                Speech.Init();

                // First say welcome to verify
                Speech.Say(pEngine.WelcomeMessage);

                // Now Prepare voice hooks  (PROGRAM, GAME, APPLICATION, ENGINE   EXIT|QUIT|TERMIATE|ABORT)
                Speech.NewSpeechPattern();
                // Each pattern is one word followed by one choice, such as "game exit". The last
                // pattern is the single word "exit".
                Speech.AddPhrase("program");
                Speech.AddChoice("quit", "exit", "terminate", "abort");
                Speech.FinishSpeechPattern();
                Speech.NewSpeechPattern();
                Speech.AddPhrase("game");
                Speech.AddChoice("quit", "exit", "terminate", "abort");
                Speech.FinishSpeechPattern();
                Speech.NewSpeechPattern();
                Speech.AddPhrase("application");
                Speech.AddChoice("quit", "exit", "terminate", "abort");
                Speech.FinishSpeechPattern();
                Speech.NewSpeechPattern();
                Speech.AddPhrase("engine");
                Speech.AddChoice("quit", "exit", "terminate", "abort");
                Speech.FinishSpeechPattern();
                Speech.NewSpeechPattern();
                Speech.AddPhrase("exit");
                Speech.FinishSpeechPattern();

                // Add Built in hook for fast shutdown
                AddSpeechProcessor(new pSP_System());

                // Tell them to get ready to launch as the program is ready
                Host = new pHost();
                // Host and its Engine are replaced on every call, so running setup twice discards
                // the first host.
                Host.Engine = new pEngine();

                // Gui stuc
                pGuiManager.InitGui();
            }

            public static void DisableVSync()
            {
                Glfw.glfwSwapInterval(0);
            }

            /// <summary>
            /// Opens no window. A GL context must already be current, since Transform2D and
            /// SetupInternals issue GL calls.
            /// </summary>
            public static void InitControl(int w, int h)
            {
                pEngine.Screen.Info = new ScreenParameters();
                pEngine.Screen.Info.Width = w;
                pEngine.Screen.Info.Height = h;
                pEngine.Screen.Info.Bpp = 32;
                pEngine.Screen.Info.VSync = false;
                pEngine.Screen.Info.Windowed = false;
                Screen.Transform2D();
                SetupInternals();
            }

            public static void Transform2D()
            {
                Gl.glClearColor(0.0f, 0.7f, 0.7f, 1.0f);					// Turquoise Blue Background
                Gl.glViewport(0, 0, Screen.Info.Width, Screen.Info.Height);			// Reset The Current Viewport

                Gl.glMatrixMode(Gl.GL_PROJECTION);							// Select The Projection Matrix
                Gl.glLoadIdentity();										// Reset The Projection Matrix
                // The ortho projection plus the y flip and shift put the origin at the top left
                // with y growing downward. With Height 512, y=0 is the top edge and y=512 the
                // bottom.
                Glu.gluOrtho2D(0.0, Screen.Info.Width, 0.0, Screen.Info.Height);
                Gl.glScaled(1.0, -1.0, 1.0);
                Gl.glTranslatef(0.0f, -Screen.Info.Height, 0.0f);
                Gl.glMatrixMode(Gl.GL_MODELVIEW);							// Select The Modelview Matrix
                Gl.glLoadIdentity();			

                Gl.glDisable(Gl.GL_SCISSOR_TEST);
                Gl.glDisable(Gl.GL_TEXTURE_2D);
                Gl.glDisable(Gl.GL_DEPTH_TEST);
                Gl.glDisable(Gl.GL_ALPHA_TEST);
                Gl.glEnable(Gl.GL_BLEND);
                Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);

            }

            #endregion
        }
        
        #endregion
    }
    #region ENGINE STRUCTS

    /// <summary>
    /// Plain settings read by OpenScreen and Transform2D. The defaults give a 512x512 window with
    /// vsync off.
    /// </summary>
    public class ScreenParameters
    {
        #region Fields

        public int Width = 512;
        public int Height = 512;
        public int Bpp = 32;
        public bool Windowed = true;
        public int Frequency;
        public bool VSync;
        #endregion
        #region Methods

        public static ScreenParameters SimpleWindow()
        {
            return new ScreenParameters();
        }

        #endregion
    }
    #endregion
}
