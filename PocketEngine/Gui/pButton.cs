using PocketEngine.Engine;

namespace PocketEngine.Gui
{
    /// <summary>
    /// A button whose face is lighter while the mouse is over it and darker while it is pressed.
    /// The caption is kept, not drawn, as the engine has no font.
    /// </summary>
    public class pButton : pWidgetGroup
    {
        public string Text;

        /// <summary>
        /// Set by pGuiManager.Update while the left mouse button is held over this button.
        /// </summary>
        public bool Pressed;

        private static readonly pColor Face = new pColor(0.45f, 0.5f, 0.6f, 1.0f);
        private static readonly pColor HoverFace = new pColor(0.65f, 0.72f, 0.85f, 1.0f);
        private static readonly pColor PressedFace = new pColor(0.2f, 0.25f, 0.35f, 1.0f);

        public pButton(int x, int y, int w, int h, string text, pWidgetGroup parent)
            : base(x, y, w, h, parent)
        {
            Text = text;
        }

        public override void Release()
        {
            Pressed = false;
            base.Release();
        }

        public override void Draw()
        {
            Fill(0, 0, Width, Height, Pressed ? PressedFace : Hovered ? HoverFace : Face);
            base.Draw();
        }
    }
}
