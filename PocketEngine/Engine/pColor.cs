/*
 * Holds an RGBA color as four floats, sends it to OpenGL as the current drawing color, and blends
 * it toward another color.
 */
namespace PocketEngine.Engine
{
    public class pColor
    {
        #region data

        public float R;
        public float G;
        public float B;
        public float A;

        #endregion

        #region statics

        public static pColor White = new pColor(1, 1, 1, 1);
        public static pColor Black = new pColor(0, 0, 0, 1);
        public static pColor Red = new pColor(1, 0, 0, 1);
        public static pColor Green = new pColor(0, 1, 0, 1);
        public static pColor Blue = new pColor(0, 0, 1, 1);
        public static pColor LightBlue = new pColor(0, 1, 1, 1);

        #endregion

        #region public method

        public pColor()
        {
            // The default is opaque white.
            R = G = B = A = 1;
        }

        public pColor(float r, float g, float b, float a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public void Bind()
        {
            // Sets the current OpenGL color, which applies to vertices issued after this call.
            Tao.OpenGl.Gl.glColor4f(R, G, B, A);
        }

        public pColor Blend(pColor w, float v)
        {
            // Linear interpolation per channel, with v unclamped: v=0 copies this color and v=1
            // gives w; Black blended with White at 0.5 gives (0.5, 0.5, 0.5, 1).
            return new pColor(R + (w.R - R) * v, G + (w.G - G) * v, B + (w.B - B) * v, A + (w.A - A) * v);
        }

        #endregion
    }
}
