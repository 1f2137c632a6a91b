using System.Collections.Generic;
using PocketEngine.Images;
using PocketEngine.Engine;
using PocketEngine.Effects;
using Tao.OpenGl;

namespace PocketEngine.Batches
{
    // This will be a batch item.
    public class pRenderBatchItem : pBatchItem
    {
        public pEffect Effect;

        public List<PocketEngine.Lights.pLight> Lights;

        /// <summary>
        /// What is rendered.
        /// </summary>
        public pAnimImage Item;

        /// <summary>
        /// How its rendered.
        /// </summary>
        public pDrawParameters Info;

        public pRenderBatchItem(pAnimImage item, pDrawParameters pars, List<PocketEngine.Lights.pLight> lights, pEffect fx)
        {
            Item = item;
            Info = pars;
            Lights = lights;
            Effect = fx;
        }

        /// <summary>
        /// Draws the image once per light. The first pass is alpha-blended and later passes are
        /// added, so each light's contribution sums. With no lights nothing is drawn. Always
        /// returns true.
        /// </summary>
        public override bool Execute()
        {
            // Enables transparency/
            Gl.glEnable(Gl.GL_BLEND);

            // What type of transparency?
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);

            // Enable diffuse images.
            Info.Material.DiffuseMapping = true;

            // Enable normal maps if allowed.
            if (Item.Images[0].Normals != null)
                Info.Material.NormalMapping = true;
            else
                Info.Material.NormalMapping = false;

            // Enable specular maps if allowed.
            if (Item.Images[0].Speculars != null)
                Info.Material.SpecularMapping = true;
            else
                Info.Material.SpecularMapping = false;

            // Do Lighting.
            foreach (PocketEngine.Lights.pLight l in Lights)
            {
                // Perform setup on light.
                l.Activate();

                // Bind the shadowmap.
                if (l.ShadowMap != null)
                    l.ShadowMap.Bind(3);

                // Enable shadows if allowed.
                if (l.ShadowMap != null && Info.TakeShadow)
                    Info.Material.ShadowMapping = true;
                else
                    Info.Material.ShadowMapping = false;

                // Bind Effect and Light(s).
                Effect.Bind(Info.Material);

                // Bind Shadowmap to texture unit 3.
                if (Info.Material.ShadowMapping)
                    l.ShadowMap.Bind(3);

                // Bind Normalmap to texture unit 1.
                if (Info.Material.NormalMapping)
                    Item.Images[0].Normals.Bind(1);

                // Bind Specularmap to texture unit 2.
                if (Info.Material.SpecularMapping)
                    Item.Images[0].Speculars.Bind(2);

                // Render the object.
                pEngine.Pen.TransformedImageShadowMapping(
                    (int)Info.X,
                    (int)Info.Y,
                    Info.Width,
                    Info.Height,
                    Item.Images[0],
                    pColor.White,
                    Info.Rotation,
                    Info.Scale);

                // Unbind Stuff.
                if (Info.Material.ShadowMapping)
                    l.ShadowMap.Unbind(3);
                if (Info.Material.NormalMapping)
                    Item.Images[0].Normals.Unbind(1);
                if (Info.Material.SpecularMapping)
                    Item.Images[0].Speculars.Unbind(2);

                // Unbind Light(s) and Effect.
                Effect.Unbind(Info.Material);

                // Use additive blend for every time this is done.
                Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
            }

            return true;
        }
    }

    public class pDrawParameters
    {
        public float X;
        public float Y;
        public float Z;

        public float Rotation;
        public float Scale;

        public int Width;
        public int Height;

        public PocketEngine.Materials.pMaterial Material;

        public bool TakeShadow;
    }
}
