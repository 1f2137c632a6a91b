using PocketEngine.Engine;
using PocketEngine.Materials;
using Tao.OpenGl;

namespace PocketEngine.Effects
{
    /// <summary>
    /// A shader program linked from a vertex and a pixel shader.
    /// </summary>
    public class pEffect
    {
        private int mProgram;

        public int Program
        {
            get { return mProgram; }
        }

        public pEffect(pVertexShader vs, pPixelShader ps)
        {
            mProgram = Gl.glCreateProgram();
            Gl.glAttachShader(mProgram, vs.ShaderHandle);
            Gl.glAttachShader(mProgram, ps.ShaderHandle);
            Gl.glLinkProgram(mProgram);

            int success = 0;
            Gl.glGetProgramiv(mProgram, Gl.GL_LINK_STATUS, out success);
            if (success == 0)
                pEngine.Err("Effect could not be linked. Shaders:" + vs.Path + ", " + ps.Path, "pEffect.pEffect");
        }

        /// <summary>
        /// The uniform of that name. A name the program does not use gets location -1, and setting
        /// it does nothing.
        /// </summary>
        public pEffectParameter GetParameter(string name)
        {
            pEffectParameter p = new pEffectParameter();
            p.Handle = Gl.glGetUniformLocation(mProgram, name);
            return p;
        }

        /// <summary>
        /// Puts the program in use. The material may be null for effects that do not read one.
        /// </summary>
        public virtual void Bind(pMaterial mat)
        {
            Gl.glUseProgram(mProgram);
        }

        public virtual void Unbind(pMaterial mat)
        {
            Gl.glUseProgram(0);
        }
    }
}
