// Stand-in for the Tao.Glfw binding, which no package registry serves. The project calls GLFW 2,
// which kept one window inside; Debian ships GLFW 3 (libglfw.so.3, package libglfw3), so each
// call here is mapped onto GLFW 3 with that one window kept in this class.
using System;
using System.Runtime.InteropServices;

namespace Tao.Glfw
{
    public static class Glfw
    {
        private const string Lib = "libglfw.so.3";

        // GLFW 2's window modes and glfwEnable(GLFW_STICKY_KEYS), the values the project passes.
        public const int GLFW_WINDOW = 0x00010001;
        public const int GLFW_FULLSCREEN = 0x00010002;
        public const int GLFW_STICKY_KEYS = 0x00030002;

        // GLFW 3's input mode of the same name, and its first window hint.
        private const int GLFW3_STICKY_KEYS = 0x00033002;
        private const int GLFW_RED_BITS = 0x00021001;

        private static IntPtr mWindow = IntPtr.Zero;

        [DllImport(Lib, EntryPoint = "glfwInit")]
        public static extern int glfwInit();

        [DllImport(Lib)]
        private static extern void glfwWindowHint(int hint, int value);

        [DllImport(Lib)]
        private static extern IntPtr glfwCreateWindow(int width, int height, string title, IntPtr monitor, IntPtr share);

        [DllImport(Lib)]
        private static extern IntPtr glfwGetPrimaryMonitor();

        [DllImport(Lib)]
        private static extern void glfwMakeContextCurrent(IntPtr window);

        [DllImport(Lib, EntryPoint = "glfwSwapBuffers")]
        private static extern void glfwSwapBuffers(IntPtr window);

        [DllImport(Lib)]
        private static extern void glfwPollEvents();

        [DllImport(Lib, EntryPoint = "glfwSwapInterval")]
        public static extern void glfwSwapInterval(int interval);

        [DllImport(Lib)]
        private static extern void glfwSetInputMode(IntPtr window, int mode, int value);

        [DllImport(Lib, EntryPoint = "glfwGetMouseButton")]
        private static extern int glfwGetMouseButton(IntPtr window, int button);

        [DllImport(Lib, EntryPoint = "glfwGetKey")]
        private static extern int glfwGetKey(IntPtr window, int key);

        [DllImport(Lib)]
        private static extern void glfwGetCursorPos(IntPtr window, out double x, out double y);

        [DllImport(Lib)]
        private static extern void glfwSetCursorPos(IntPtr window, double x, double y);

        /// <summary>
        /// Opens the one window with the given colour, depth and stencil bits and makes its
        /// context current. Returns 1 on success and 0 on failure, as GLFW 2 did. A full screen
        /// mode opens it on the primary monitor.
        /// </summary>
        public static int glfwOpenWindow(int width, int height, int redbits, int greenbits, int bluebits, int alphabits, int depthbits, int stencilbits, int mode)
        {
            int[] bits = { redbits, greenbits, bluebits, alphabits, depthbits, stencilbits };
            for (int i = 0; i < bits.Length; i++)
                glfwWindowHint(GLFW_RED_BITS + i, bits[i]);

            IntPtr monitor = mode == GLFW_FULLSCREEN ? glfwGetPrimaryMonitor() : IntPtr.Zero;
            mWindow = glfwCreateWindow(width, height, "Pocket Engine", monitor, IntPtr.Zero);
            if (mWindow == IntPtr.Zero)
                return 0;
            glfwMakeContextCurrent(mWindow);
            return 1;
        }

        public static void glfwEnable(int token)
        {
            if (token == GLFW_STICKY_KEYS)
                glfwSetInputMode(mWindow, GLFW3_STICKY_KEYS, 1);
        }

        /// <summary>
        /// Swaps the window's buffers, then polls events as GLFW 2 did.
        /// </summary>
        public static void glfwSwapBuffers()
        {
            glfwSwapBuffers(mWindow);
            glfwPollEvents();
        }

        public static int glfwGetMouseButton(int button)
        {
            return glfwGetMouseButton(mWindow, button);
        }

        public static int glfwGetKey(int key)
        {
            return glfwGetKey(mWindow, key);
        }

        public static void glfwGetMousePos(out int x, out int y)
        {
            double dx, dy;
            glfwGetCursorPos(mWindow, out dx, out dy);
            x = (int)dx;
            y = (int)dy;
        }

        public static void glfwSetMousePos(int x, int y)
        {
            glfwSetCursorPos(mWindow, x, y);
        }
    }
}
