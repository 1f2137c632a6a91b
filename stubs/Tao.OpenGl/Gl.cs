// Stand-in for the Tao.OpenGl binding, which no package registry serves: only the functions and
// constants that this project calls, each a direct call into the machine's OpenGL (libGL.so.1,
// Mesa on Debian).
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Tao.OpenGl
{
    /// <summary>
    /// Gives the GL calls used by the CeGui renderer and the examples as int constants and static
    /// extern methods. The runtime looks up each method by name in libGL.so.1 when it is first
    /// called, so a name the driver library does not export throws EntryPointNotFoundException at
    /// that call, not when the class loads.
    /// </summary>
    public static class Gl
    {
        private const string Lib = "libGL.so.1";

        public const int GL_ONE = 1;
        public const int GL_QUADS = 0x0007;
        public const int GL_UNSIGNED_BYTE = 0x1401;
        public const int GL_MODELVIEW = 0x1700;
        public const int GL_PROJECTION = 0x1701;
        public const int GL_DEPTH_TEST = 0x0B71;
        public const int GL_ALPHA_TEST = 0x0BC0;
        public const int GL_BLEND = 0x0BE2;
        public const int GL_SRC_ALPHA = 0x0302;
        public const int GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const int GL_LINEAR = 0x2601;
        public const int GL_RGB = 0x1907;
        public const int GL_RGBA = 0x1908;
        public const int GL_BGRA = 0x80E1;
        public const int GL_MAX_TEXTURE_SIZE = 0x0D33;
        public const int GL_VIEWPORT = 0x0BA2;
        public const int GL_SCISSOR_TEST = 0x0C11;
        public const int GL_PACK_ALIGNMENT = 0x0D05;
        public const int GL_UNPACK_ALIGNMENT = 0x0CF5;
        public const int GL_UNPACK_ROW_LENGTH = 0x0CF2;
        public const int GL_TEXTURE_2D = 0x0DE1;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800;
        public const int GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_LINEAR_MIPMAP_LINEAR = 0x2703;
        public const int GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const int GL_COLOR_BUFFER_BIT = 0x00004000;
        public const int GL_TEXTURE0 = 0x84C0;
        public const int GL_TEXTURE1 = 0x84C1;
        public const int GL_FRAGMENT_SHADER = 0x8B30;
        public const int GL_VERTEX_SHADER = 0x8B31;
        public const int GL_COMPILE_STATUS = 0x8B81;
        public const int GL_LINK_STATUS = 0x8B82;
        public const int GL_FRAMEBUFFER_COMPLETE_EXT = 0x8CD5;
        public const int GL_COLOR_ATTACHMENT0_EXT = 0x8CE0;
        public const int GL_FRAMEBUFFER_EXT = 0x8D40;

        [DllImport(Lib)]
        public static extern void glActiveTexture(int texture);

        [DllImport(Lib)]
        public static extern void glAttachShader(int program, int shader);

        [DllImport(Lib)]
        public static extern void glBegin(int mode);

        [DllImport(Lib)]
        public static extern void glBindFramebufferEXT(int target, int framebuffer);

        [DllImport(Lib)]
        public static extern void glBindTexture(int target, int texture);

        [DllImport(Lib)]
        public static extern void glBlendFunc(int sfactor, int dfactor);

        [DllImport(Lib)]
        public static extern int glCheckFramebufferStatusEXT(int target);

        [DllImport(Lib)]
        public static extern void glClear(int mask);

        [DllImport(Lib)]
        public static extern void glClearColor(float red, float green, float blue, float alpha);

        [DllImport(Lib)]
        public static extern void glClientActiveTexture(int texture);

        [DllImport(Lib)]
        public static extern void glColor4f(float red, float green, float blue, float alpha);

        [DllImport(Lib)]
        public static extern void glCompileShader(int shader);

        [DllImport(Lib)]
        public static extern int glCreateProgram();

        [DllImport(Lib)]
        public static extern int glCreateShader(int type);

        [DllImport(Lib)]
        public static extern void glDeleteTextures(int n, ref int textures);

        [DllImport(Lib)]
        public static extern void glDisable(int cap);

        [DllImport(Lib)]
        public static extern void glEnable(int cap);

        [DllImport(Lib)]
        public static extern void glEnd();

        [DllImport(Lib)]
        public static extern void glFramebufferTexture2DEXT(int target, int attachment, int textarget, int texture, int level);

        [DllImport(Lib)]
        public static extern void glGenFramebuffersEXT(int n, out int framebuffers);

        [DllImport(Lib)]
        public static extern void glGenTextures(int n, out int textures);

        [DllImport(Lib)]
        public static extern void glGenerateMipmapEXT(int target);

        [DllImport(Lib)]
        public static extern void glGetIntegerv(int pname, int[] data);

        [DllImport(Lib)]
        public static extern void glGetProgramiv(int program, int pname, out int param);

        [DllImport(Lib)]
        public static extern void glGetShaderInfoLog(int shader, int bufSize, out int length, StringBuilder infoLog);

        [DllImport(Lib)]
        public static extern void glGetShaderiv(int shader, int pname, out int param);

        [DllImport(Lib)]
        public static extern int glGetUniformLocation(int program, string name);

        [DllImport(Lib)]
        public static extern void glLinkProgram(int program);

        [DllImport(Lib)]
        public static extern void glLoadIdentity();

        [DllImport(Lib)]
        public static extern void glMatrixMode(int mode);

        [DllImport(Lib)]
        public static extern void glMultiTexCoord2f(int target, float s, float t);

        [DllImport(Lib)]
        public static extern void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar);

        [DllImport(Lib)]
        public static extern void glPixelStorei(int pname, int param);

        [DllImport(Lib)]
        public static extern void glReadPixels(int x, int y, int width, int height, int format, int type, byte[] pixels);

        [DllImport(Lib)]
        public static extern void glScaled(double x, double y, double z);

        [DllImport(Lib)]
        public static extern void glShaderSource(int shader, int count, string[] strings, ref int length);

        [DllImport(Lib)]
        public static extern void glTexCoord2f(float s, float t);

        [DllImport(Lib)]
        public static extern void glTexImage2D(int target, int level, int internalformat, int width, int height, int border, int format, int type, IntPtr pixels);

        [DllImport(Lib)]
        public static extern void glTexParameteri(int target, int pname, int param);

        [DllImport(Lib)]
        public static extern void glTranslatef(float x, float y, float z);

        [DllImport(Lib)]
        public static extern void glUniform1f(int location, float v0);

        [DllImport(Lib)]
        public static extern void glUniform1i(int location, int v0);

        [DllImport(Lib)]
        public static extern void glUniform2f(int location, float v0, float v1);

        [DllImport(Lib)]
        public static extern void glUniform3f(int location, float v0, float v1, float v2);

        [DllImport(Lib)]
        public static extern void glUniform4f(int location, float v0, float v1, float v2, float v3);

        [DllImport(Lib)]
        public static extern void glUseProgram(int program);

        [DllImport(Lib)]
        public static extern void glVertex2f(float x, float y);

        [DllImport(Lib)]
        public static extern void glViewport(int x, int y, int width, int height);
    }
}
