// Stand-in for the Tao.DevIl binding, which no package registry serves: only the functions and
// constants that this project calls, each a direct call into DevIL (libIL.so.1, Debian's
// libdevil1c2).
using System;
using System.Runtime.InteropServices;

namespace Tao.DevIl
{
    public static class Il
    {
        private const string Lib = "libIL.so.1";

        public const int IL_IMAGE_WIDTH = 0x0DE4;
        public const int IL_IMAGE_HEIGHT = 0x0DE5;
        public const int IL_IMAGE_DEPTH = 0x0DE6;
        public const int IL_IMAGE_BPP = 0x0DE8;

        [DllImport(Lib)]
        public static extern void ilInit();

        [DllImport(Lib)]
        public static extern void ilGenImages(int num, out int images);

        [DllImport(Lib)]
        public static extern void ilBindImage(int image);

        [DllImport(Lib)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ilLoadImage(string fileName);

        [DllImport(Lib)]
        public static extern int ilGetInteger(int mode);

        [DllImport(Lib)]
        public static extern IntPtr ilGetData();
    }
}
