namespace PocketEngine.Effects
{
    public class pVertexShader : pShader
    {
        /// <summary>
        /// The vertex handle and Path are set before loading and compiling.
        /// </summary>
        public pVertexShader(string path) : base()
        {
            ShaderHandle = Tao.OpenGl.Gl.glCreateShader(Tao.OpenGl.Gl.GL_VERTEX_SHADER);

            Path = path;

            LoadShader();
            CompileShader();
        }
    }
}
