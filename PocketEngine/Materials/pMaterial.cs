using PocketEngine.Engine;
namespace PocketEngine.Materials
{
    public class pMaterial
    {
        // Used in basic diffuse shader, and light shader, and any other that deal directly with the imiages color
        private pColor mDiffCol = pColor.White;
        /// <summary>
        /// Defaults are white diffuse with black specular and ambient. All mapping flags start
        /// enabled, so shaders use every map unless one is switched off.
        /// </summary>
        public pColor DiffuseColor { get { return mDiffCol; } set { mDiffCol = value; } }

        // Used in light shader
        private pColor mSpecCol = pColor.Black;
        public pColor SpecularColor { get { return mSpecCol; } set { mSpecCol = value; } }

        // Used in light shader
        private pColor mAmbCol = pColor.Black;
        public pColor AmbientColor { get { return mAmbCol; } set { mAmbCol = value; } }

        // Used in all shaders that have normals and diffusion, dictates whether or not to use
        public bool DiffuseMapping = true;

        // Used in all shaders that have normals and diffusion, dictates whether or not to use
        public bool NormalMapping = true;

        // Used in shaders with speculars
        public bool SpecularMapping = true;

        // Used in light shader, and all that do shadowmapping
        public bool ShadowMapping = true;
    }
}
