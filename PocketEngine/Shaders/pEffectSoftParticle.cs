using PocketEngine.Effects;
using PocketEngine.Engine;
using PocketEngine.Materials;

namespace PocketEngine.Shaders
{
    /// <summary>
    /// Multiplies the particle's image, on texture unit 0, by Color.
    /// </summary>
    public class pEffectSoftParticle : pEffect
    {
        /// <summary>
        /// White leaves the image's colours as they are until Color is set.
        /// </summary>
        public pColor Color = pColor.White;

        private pEffectParameter ColorParam;
        private pEffectParameter Image;

        public pEffectSoftParticle()
            : base(new pVertexShader("Content/Shaders/SoftParticleVert.glsl"),
            new pPixelShader("Content/Shaders/SoftParticleFrag.glsl"))
        {
            ColorParam = GetParameter("pColor");
            Image = GetParameter("pImage");
        }

        public override void Bind(pMaterial mat)
        {
            base.Bind(mat);
            ColorParam.SetCol(Color);
            // The sampler takes the texture unit number, not a texture id, so the image must be
            // bound on unit 0.
            Image.SetInt(0);
        }
    }
}
