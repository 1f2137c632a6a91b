using System;
using PocketEngine.Batches;
using PocketEngine.Cameras;
using PocketEngine.Engine;
using PocketEngine.Images;
using PocketEngine.Lights;
using PocketEngine.Maps;
using PocketEngine.Maths;
using PocketEngine.RenderTargets;
using Tao.OpenGl;

namespace PocketEngine.Rendering
{
    /// <summary>
    /// Draws maps as the camera sees them: the view is moved by ViewX and ViewY, then scaled by
    /// ViewScale and turned by ViewRotation about the screen's centre. Lights are placed at their
    /// Position on the screen.
    /// </summary>
    public class pRenderer
    {
        private pRenderTarget mShadowTarget;

        /// <summary>
        /// Draws the layers bottom-up, each tile on the screen once per light of the map.
        /// </summary>
        public void DrawMap(pMap map, pCam cam)
        {
            cam.Activate();
            int w = pEngine.Screen.Info.Width;
            int h = pEngine.Screen.Info.Height;
            // Half the diagonal of a tile on the screen, however it is turned.
            float reach = map.TileSize * cam.ViewScale * 0.7072f;

            for (int l = 0; l < map.Layers; l++)
                for (int x = 0; x < map.Width; x++)
                    for (int y = 0; y < map.Height; y++)
                    {
                        pTile tile = map.Tiles[x, y, l];
                        if (tile == null)
                            continue;
                        pVec2 centre = ToScreen(cam, (x + 0.5f) * map.TileSize, (y + 0.5f) * map.TileSize);
                        if (centre.X < -reach || centre.Y < -reach || centre.X > w + reach || centre.Y > h + reach)
                            continue;

                        pDrawParameters pars = new pDrawParameters();
                        pars.X = centre.X - map.TileSize / 2;
                        pars.Y = centre.Y - map.TileSize / 2;
                        pars.Z = l * map.LayerHeight;
                        pars.Width = map.TileSize;
                        pars.Height = map.TileSize;
                        pars.Rotation = cam.ViewRotation;
                        pars.Scale = cam.ViewScale;
                        pars.Material = tile.Material;
                        pars.TakeShadow = tile.TakeShadow;
                        new pRenderBatchItem(tile.Image, pars, map.Lights, pEngine.BuiltInEffects.BasicPointLight).Execute();
                    }

            ResetTextureUnits();
        }

        /// <summary>
        /// Gives each light of the map a screen-sized shadow map: white where the light reaches,
        /// black over what each CastShadow tile hides from it.
        /// </summary>
        public void UpdateShadowMaps(pMap map, pCam cam)
        {
            int w = pEngine.Screen.Info.Width;
            int h = pEngine.Screen.Info.Height;
            // Far enough to leave the screen from anywhere on it.
            float far = 4 * (w + h);

            if (mShadowTarget == null)
                mShadowTarget = new pRenderTarget();
            ResetTextureUnits();
            Gl.glDisable(Gl.GL_BLEND);
            mShadowTarget.Bind();

            foreach (pLight light in map.Lights)
            {
                if (light.ShadowMap == null)
                    light.ShadowMap = new pImage(w, h, pImageFormat.Rgba);
                mShadowTarget.AttachImage(light.ShadowMap);
                pEngine.Pen.Rect(0, 0, w, h, pColor.White);

                pColor.Black.Bind();
                Gl.glBegin(Gl.GL_QUADS);
                for (int l = 0; l < map.Layers; l++)
                    for (int x = 0; x < map.Width; x++)
                        for (int y = 0; y < map.Height; y++)
                        {
                            pTile tile = map.Tiles[x, y, l];
                            if (tile == null || !tile.CastShadow)
                                continue;
                            float s = map.TileSize;
                            pVec2[] corners = {
                                ToScreen(cam, x * s, y * s), ToScreen(cam, (x + 1) * s, y * s),
                                ToScreen(cam, (x + 1) * s, (y + 1) * s), ToScreen(cam, x * s, (y + 1) * s) };
                            // Each edge swept away from the light; together they cover the tile and
                            // all that lies behind it.
                            for (int i = 0; i < 4; i++)
                            {
                                pVec2 a = corners[i];
                                pVec2 b = corners[(i + 1) % 4];
                                pVec2 farA = Away(light, a, far);
                                pVec2 farB = Away(light, b, far);
                                Gl.glVertex2f(a.X, a.Y);
                                Gl.glVertex2f(b.X, b.Y);
                                Gl.glVertex2f(farB.X, farB.Y);
                                Gl.glVertex2f(farA.X, farA.Y);
                            }
                        }
                Gl.glEnd();
            }

            mShadowTarget.Unbind();
            Gl.glEnable(Gl.GL_BLEND);
        }

        /// <summary>
        /// Where a map point falls on the screen.
        /// </summary>
        private static pVec2 ToScreen(pCam cam, float x, float y)
        {
            pVec2 middle = new pVec2(pEngine.Screen.Info.Width / 2, pEngine.Screen.Info.Height / 2);
            return pEngine.Math.TransformPoint(new pVec2(x - cam.ViewX, y - cam.ViewY), middle, cam.ViewRotation, cam.ViewScale);
        }

        /// <summary>
        /// The point moved by distance, straight away from the light.
        /// </summary>
        private static pVec2 Away(pLight light, pVec2 point, float distance)
        {
            pVec2 dir = new pVec2(point.X - light.Position.X, point.Y - light.Position.Y);
            dir.Normalize();
            return new pVec2(point.X + dir.X * distance, point.Y + dir.Y * distance);
        }

        /// <summary>
        /// The batch items bind maps on texture units 0 to 3; this leaves them all off, with unit 0
        /// active, for the plain drawing that follows.
        /// </summary>
        private static void ResetTextureUnits()
        {
            for (int unit = 3; unit >= 0; unit--)
            {
                Gl.glActiveTexture(Gl.GL_TEXTURE0 + unit);
                Gl.glBindTexture(Gl.GL_TEXTURE_2D, 0);
                Gl.glDisable(Gl.GL_TEXTURE_2D);
            }
        }
    }
}
