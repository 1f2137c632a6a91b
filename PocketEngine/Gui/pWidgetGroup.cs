using System.Collections.Generic;
using PocketEngine.Engine;

namespace PocketEngine.Gui
{
    /// <summary>
    /// A widget and the widgets inside it. Its place is relative to its parent's, and a widget made
    /// with a parent becomes one of its children.
    /// </summary>
    public class pWidgetGroup
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public pWidgetGroup Parent;
        public List<pWidgetGroup> Children = new List<pWidgetGroup>();

        /// <summary>
        /// Set by pGuiManager.Update while the mouse is over this widget and no child of it.
        /// </summary>
        public bool Hovered;

        public pWidgetGroup(int x, int y, int w, int h, pWidgetGroup parent)
        {
            X = x;
            Y = y;
            Width = w;
            Height = h;
            Parent = parent;
            if (parent != null)
                parent.Children.Add(this);
        }

        public int ScreenX
        {
            get { return Parent == null ? X : Parent.ScreenX + X; }
        }

        public int ScreenY
        {
            get { return Parent == null ? Y : Parent.ScreenY + Y; }
        }

        /// <summary>
        /// The innermost widget of this group under the screen point, or null.
        /// </summary>
        public pWidgetGroup WidgetAt(float x, float y)
        {
            if (x < ScreenX || y < ScreenY || x >= ScreenX + Width || y >= ScreenY + Height)
                return null;
            // The last child is drawn on top, so it is asked first.
            for (int i = Children.Count - 1; i >= 0; i--)
            {
                pWidgetGroup hit = Children[i].WidgetAt(x, y);
                if (hit != null)
                    return hit;
            }
            return this;
        }

        /// <summary>
        /// Clears the hover and press marks of this group.
        /// </summary>
        public virtual void Release()
        {
            Hovered = false;
            foreach (pWidgetGroup child in Children)
                child.Release();
        }

        /// <summary>
        /// A plain group draws only its children.
        /// </summary>
        public virtual void Draw()
        {
            foreach (pWidgetGroup child in Children)
                child.Draw();
        }

        /// <summary>
        /// A flat quad over this widget's place, with normal blending.
        /// </summary>
        protected void Fill(int x, int y, int w, int h, pColor col)
        {
            pEngine.Pen.RectSquareUV(ScreenX + x, ScreenY + y, w, h, col);
        }
    }
}
