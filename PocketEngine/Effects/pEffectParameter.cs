using Tao.OpenGl;
using PocketEngine.Maths;
using PocketEngine.Engine;

namespace PocketEngine.Effects
{
    /// <summary>
    /// Wraps one uniform location. Each setter writes to the shader program that is currently in
    /// use.
    /// </summary>
    public class pEffectParameter
    {
        private int mHandle;
        /// <summary>
        /// Gets or sets the unique id of this effect parameter.
        /// </summary>
        public int Handle
        {
            get
            {
                return mHandle;
            }
            set
            {
                mHandle = value;
            }
        }

        /// <summary>
        /// Set a float for this parameter.
        /// </summary>
        public void SetFloat(float v)
        {
            // Under OpenGL rules, a location of -1 (uniform not found) makes this call do nothing.
            Gl.glUniform1f(mHandle, v);
        }

        /// <summary>
        /// Set a 2D vector for this parameter.
        /// </summary>
        public void SetVec2(pVec2 v)
        {
            Gl.glUniform2f(mHandle, v.X, v.Y);
        }

        /// <summary>
        /// Set a 3D vector for this parameter.
        /// </summary>
        public void SetVec3(pVec3 v)
        {
            Gl.glUniform3f(mHandle, v.X, v.Y, v.Z);
        }

        /// <summary>
        /// Set a color parameter.
        /// </summary>
        public void SetCol(pColor c)
        {
            // Sends four floats, so the matching uniform must be a vec4.
            Gl.glUniform4f(mHandle, c.R, c.G, c.B, c.A);
        }

        /// <summary>
        /// Set an integer for this parameter.
        /// </summary>
        public void SetInt(int v)
        {
            // Also used for sampler unit numbers and for the 0/1 mapping flags.
            Gl.glUniform1i(mHandle, v);
        }
    }
}
