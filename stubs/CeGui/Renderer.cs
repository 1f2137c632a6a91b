// Host stand-in: the GUI library that loads the renderer plug-in is not served by any package
// registry. These are only the types and members that the plug-in (GlRenderer, GlQuadInfo) uses.
using System.Drawing;

namespace CeGui
{
    /// <summary>
    /// What the host asks of a renderer plug-in.
    /// </summary>
    public abstract class Renderer
    {
        public abstract void AddQuad(Rect destRect, float z, Texture texture, Rect textureRect, ColourRect colors, QuadSplitMode quadSplitMode);
        public abstract void ClearRenderList();
        public abstract Texture CreateTexture();
        public abstract Texture CreateTexture(float size);
        public abstract Texture CreateTexture(string fileName, string resourceGroup);
        public abstract void DestroyAllTextures();
        public abstract void DestroyTexture(Texture texture);
        public abstract void DoRender();
        public abstract float Width { get; }
        public abstract float Height { get; }
        public abstract SizeF Size { get; }
        public abstract Rect Rect { get; }
        public abstract int MaxTextureSize { get; }
        public abstract int HorizontalScreenDPI { get; }
        public abstract int VerticalScreenDPI { get; }
    }

    /// <summary>
    /// A texture made by a renderer.
    /// </summary>
    public abstract class Texture
    {
    }

    public enum QuadSplitMode
    {
        TopLeftToBottomRight,
        BottomLeftToTopRight
    }

    /// <summary>
    /// A rectangle given by its edges.
    /// </summary>
    public struct Rect
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public Rect(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Width { get { return Right - Left; } }
        public float Height { get { return Bottom - Top; } }
    }

    public class Colour
    {
        public float Red;
        public float Green;
        public float Blue;
        public float Alpha;

        public Colour(float red, float green, float blue, float alpha)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }
    }

    /// <summary>
    /// One colour for each corner of a quad.
    /// </summary>
    public class ColourRect
    {
        public Colour topLeft;
        public Colour topRight;
        public Colour bottomLeft;
        public Colour bottomRight;

        public ColourRect(Colour topLeft, Colour topRight, Colour bottomLeft, Colour bottomRight)
        {
            this.topLeft = topLeft;
            this.topRight = topRight;
            this.bottomLeft = bottomLeft;
            this.bottomRight = bottomRight;
        }
    }
}
