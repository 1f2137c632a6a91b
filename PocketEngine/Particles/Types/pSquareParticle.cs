using PocketEngine.Engine;

namespace PocketEngine.Particles.Types
{
    /// <summary>
    /// Draws Visual as a square of side Size * Scale centred on Position.
    /// </summary>
    public class pSquareParticle : pParticle
    {
        /// <summary>
        /// Turned by Rotation, and dimmed as Alpha falls.
        /// </summary>
        public override void Draw()
        {
            int side = (int)(Size * Scale);
            pEngine.Pen.TransformedImage((int)Position.X - side / 2, (int)Position.Y - side / 2, side, side, Visual,
                new pColor(Alpha, Alpha, Alpha, Alpha), pEngine.Math.RadDeg(Rotation), 1.0f);
        }
    }
}
