using PocketEngine.Engine;
using PocketEngine.Maths;

namespace PocketEngine.Gui
{
    /// <summary>
    /// Keeps the widget tree that is drawn, and marks the widget under the mouse.
    /// </summary>
    public class pGuiManager
    {
        private static pWidgetGroup mRoot;

        /// <summary>
        /// Starts with nothing to draw. pEngine's setup calls this.
        /// </summary>
        public static void InitGui()
        {
            mRoot = null;
        }

        public static void SetRoot(pWidgetGroup root)
        {
            mRoot = root;
        }

        /// <summary>
        /// Marks the innermost widget under the mouse as hovered, and a button as pressed while
        /// the left mouse button is held over it.
        /// </summary>
        public static void Update()
        {
            if (mRoot == null)
                return;
            mRoot.Release();
            pVec2 mouse = pEngine.Input.GetMousePos();
            pWidgetGroup hit = mRoot.WidgetAt(mouse.X, mouse.Y);
            if (hit == null)
                return;
            hit.Hovered = true;
            pButton button = hit as pButton;
            if (button != null)
                button.Pressed = pEngine.Input.GetMouseDown(0);
        }

        /// <summary>
        /// Draws the root and its children as flat quads.
        /// </summary>
        public static void DrawFast()
        {
            if (mRoot != null)
                mRoot.Draw();
        }
    }
}
