/*
 * Creates a fragment shader object, then loads and compiles its source from the given path.
 */
namespace PocketEngine.Effects
{
    public class pPixelShader : pShader
    {
        public pPixelShader(string path) : base()
        {
            ShaderHandle = Tao.OpenGl.Gl.glCreateShader(Tao.OpenGl.Gl.GL_FRAGMENT_SHADER);

            Path = path;

            LoadShader();
            CompileShader();
        }
    }
}
