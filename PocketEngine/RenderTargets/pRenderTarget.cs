using PocketEngine.Engine;
using PocketEngine.Images;
using Tao.OpenGl;
namespace PocketEngine.RenderTargets
{
    /// <summary>
    /// This class will allow you to draw graphics to an intermediate buffer for
    /// post processing or just really cool graphical effects.
    /// </summary>
    public class pRenderTarget
    {
        #region Fields

        private int mBuf;
        #endregion
        #region Properties

        /// <summary>
        /// OpenGL render buffer
        /// </summary>
        public int Buffer { get { return mBuf; } set { mBuf = value; } }

        #endregion
        #region Methods

        /// <summary>
        /// Ctor to create a new render target in OGL - Must gc for the tex after
        /// this is disposed.
        /// </summary>
        public pRenderTarget()
        {
            // Only a framebuffer name is generated here. Nothing is attached until AttachImage
            // runs.
            Gl.glGenFramebuffersEXT(1, out mBuf);
        }

        /// <summary>
        /// Bind the buffer to write to
        /// </summary>
        public void Bind()
        {
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, mBuf);
        }

        /// <summary>
        /// Utility to unbind the GL render buffer
        /// </summary>
        public void Unbind()
        {
            // Binding 0 sends drawing back to the window's own framebuffer.
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, 0);
        }

        /// <summary>
        /// Assigns an image to write to for this render target.
        /// </summary>
        /// <param name="image">Image to write to</param>
        public void AttachImage(pImage image)
        {
            // The attachment goes to whichever framebuffer is currently bound, so Bind must be
            // called first. The image is cleared as soon as it is attached.
            Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT, Gl.GL_TEXTURE_2D, image.GLTexture, 0);
            CheckStatus();
            Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
        }

        public void CheckStatus()
        {
            int CurStatus = Gl.glCheckFramebufferStatusEXT(Gl.GL_FRAMEBUFFER_EXT);//Check status of our render texture
            if (CurStatus != Gl.GL_FRAMEBUFFER_COMPLETE_EXT)              // Check FBO status
            {                              // If something wrong, report it
                // Err never returns, so an incomplete framebuffer halts the calling thread here.
                pEngine.Err("FrameBuffer incomplete.", "pRenderTarget.CheckStatus");
            }
        }
        #endregion
    }
}
