/*
 * Uploads a shader file's text as the source of an existing OpenGL shader object and then compiles
 * it. Neither method creates the shader object, so ShaderHandle must already hold one, and
 * LoadShader must run before CompileShader. A failed compile passes the driver's info log to
 * pEngine.Err, while a successful one is only printed to the console.
 */
using System;
using System.Text;
using PocketEngine.Engine;
using System.IO;

namespace PocketEngine.Effects
{
    public class pShader
    {
        private string mPath = String.Empty;
        private int mShaderHandle;

        #region Non-Serialized Fields
        public string Path
        {
            get { return mPath; }
            set { mPath = value; }
        }
        public int ShaderHandle
        {
            get { return mShaderHandle; }
            set { mShaderHandle = value; }
        }
        #endregion

        #region Functions
        public void LoadShader()
        {
            System.IO.FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read);
            TextReader tr = new StreamReader(fs);
            int length = 0;
            string[] lines = new string[1];
            // The whole file becomes one source string with a newline appended, and its exact
            // length is passed so the driver does not rely on a terminator.
            lines[0] = tr.ReadToEnd() + "\n";
            length = lines[0].Length;
            Tao.OpenGl.Gl.glShaderSource(mShaderHandle, 1, lines, ref length);
            tr.Close();
        }
        public void CompileShader()
        {
            Tao.OpenGl.Gl.glCompileShader(mShaderHandle);
            // The log buffer holds 102,400 characters, and a longer log is cut to fit.
            int len = 1024 * 100;
            int success=0;
            Tao.OpenGl.Gl.glGetShaderiv(mShaderHandle, Tao.OpenGl.Gl.GL_COMPILE_STATUS, out success);
            if (success == 0)
            {
                System.Text.StringBuilder message = new StringBuilder(len);
                int logLength;
                Tao.OpenGl.Gl.glGetShaderInfoLog(mShaderHandle, len, out logLength, message);
                pEngine.Err("Shader Error. Path:" + Path +"\n" +message.ToString(),"pShader.CompileShader");
            }
            else
            {
                Console.WriteLine("Succesfully compiled shader:" + Path);
            }
        }
        #endregion
    }
}
