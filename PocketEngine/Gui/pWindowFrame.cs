using PocketEngine.Engine;

namespace PocketEngine.Gui
{
    /// <summary>
    /// A window: a body with a darker title bar. The title is kept, not drawn, as the engine has
    /// no font.
    /// </summary>
    public class pWindowFrame : pWidgetGroup
    {
        public const int TitleHeight = 16;
        public string Title;

        private static readonly pColor Body = new pColor(0.25f, 0.28f, 0.35f, 0.85f);
        private static readonly pColor Bar = new pColor(0.1f, 0.12f, 0.18f, 0.95f);

        public pWindowFrame(int x, int y, int w, int h, string title, pWidgetGroup parent)
            : base(x, y, w, h, parent)
        {
            Title = title;
        }

        public override void Draw()
        {
            Fill(0, 0, Width, Height, Body);
            Fill(0, 0, Width, TitleHeight, Bar);
            base.Draw();
        }
    }
}
