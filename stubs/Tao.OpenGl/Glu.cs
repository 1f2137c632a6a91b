// Stand-in for Tao.OpenGl's Glu: gluOrtho2D is glOrtho with near -1 and far 1.
namespace Tao.OpenGl
{
    public static class Glu
    {
        public static void gluOrtho2D(double left, double right, double bottom, double top)
        {
            Gl.glOrtho(left, right, bottom, top, -1.0, 1.0);
        }
    }
}
