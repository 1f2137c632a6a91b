using PocketEngine.Engine;
using PocketEngine.Images;
using PocketEngine.Maths;

namespace PocketEngine.Lights
{
    /// <summary>
    /// A point light. Its Position is in screen coordinates, Z being its height above the map.
    /// </summary>
    public class pLight
    {
        /// <summary>
        /// The light that the point light effect reads; set by Activate.
        /// </summary>
        public static pLight Active;

        /// <summary>
        /// Added to every lit pass, whichever light it is for.
        /// </summary>
        public static pColor AmbientColor = new pColor(0.1f, 0.1f, 0.1f, 1.0f);

        public pVec3 Position = new pVec3(0, 0, 0);
        public pColor DiffuseColor = new pColor();
        public pColor SpecularColor = new pColor();

        /// <summary>
        /// The light fades to nothing at this distance.
        /// </summary>
        public float LightRange = 100.0f;

        /// <summary>
        /// Screen-sized, white where the light reaches. Made by pRenderer.UpdateShadowMaps.
        /// </summary>
        public pImage ShadowMap;

        public void Activate()
        {
            Active = this;
        }
    }
}
