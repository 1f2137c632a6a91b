using PocketEngine.Images;
using PocketEngine.Materials;

namespace PocketEngine.Maps
{
    public class pTile
    {
        public pAnimImage Image;
        public pMaterial Material = new pMaterial();

        /// <summary>
        /// Whether the tile hides what lies behind it from a light.
        /// </summary>
        public bool CastShadow = false;

        /// <summary>
        /// Whether the tile is darkened by the shadows of others.
        /// </summary>
        public bool TakeShadow = true;

        /// <summary>
        /// Whether the tile is a static body that physics objects cannot pass.
        /// </summary>
        public bool Blocker = false;

        public pTile(pAnimImage image)
        {
            Image = image;
        }
    }
}
