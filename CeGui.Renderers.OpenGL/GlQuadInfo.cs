using CeGui;
using Tao.OpenGl;

namespace CeGui.Renderers.OpenGL {
	public class GlQuadInfo {
		private Rect m_DestRect;
		/// <summary>
		/// Gets or sets the dest rect.
		/// </summary>
		/// <value>The dest rect.</value>
		public Rect DestRect {
			get { return m_DestRect; }
			set { m_DestRect = value; }
		}
		private float m_Z;
		/// <summary>
		/// Gets or sets the z.
		/// </summary>
		/// <value>The z.</value>
		public float Z {
			get { return m_Z; }
			set { m_Z = value; }
		}
		private GlTexture m_Texture;
		/// <summary>
		/// Gets or sets the texture.
		/// </summary>
		/// <value>The texture.</value>
		public GlTexture Texture {
			get { return m_Texture; }
			set { m_Texture = value; }
		}
		private Rect m_TextureRect;
		/// <summary>
		/// Gets or sets the texture rect.
		/// </summary>
		/// <value>The texture rect.</value>
		public Rect TextureRect {
			get { return m_TextureRect; }
			set { m_TextureRect = value; }
		}
		private ColourRect m_Colors;
		/// <summary>
		/// Gets or sets the colors.
		/// </summary>
		/// <value>The colors.</value>
		public ColourRect Colors {
			get { return m_Colors; }
			set { m_Colors = value; }
		}
		private QuadSplitMode m_QuadSplitMode;
		/// <summary>
		/// Gets or sets the quad split mode.
		/// </summary>
		/// <value>The quad split mode.</value>
		public QuadSplitMode QuadSplitMode {
			get { return m_QuadSplitMode; }
			set { m_QuadSplitMode = value; }
		}
		/// <summary>
		/// Initializes a new instance of the GlQuadInfo class.
		/// </summary>
		public GlQuadInfo() {
			
		}
		public GlQuadInfo(Rect destRect, float z, Texture texture, Rect textureRect, ColourRect colors, QuadSplitMode quadSplitMode) {
			m_DestRect= destRect;
			m_Z= z;
			m_Texture= (GlTexture)texture;
			m_TextureRect= textureRect;
			m_Colors= colors;
			m_QuadSplitMode= quadSplitMode;
		}

		/// <summary>
		/// Draws one quad with corners in clockwise screen order: top-left, top-right,
		/// bottom-right, bottom-left.
		/// </summary>
		public void DoRender() {
			float x = m_DestRect.Left;
			float y = m_DestRect.Top;
			float width = m_DestRect.Width;
			float height = m_DestRect.Height;
			// Binding must happen before glBegin, since texture binds are not allowed inside a
			// Begin/End pair.
			m_Texture.Bind();
			// Coordinates in the texture
			float u= m_TextureRect.Left;
			float v= m_TextureRect.Top;
			float tex_width= m_TextureRect.Width;
			float tex_height= m_TextureRect.Height;

			Gl.glBegin(Gl.GL_QUADS);
			{
				Gl.glTexCoord2f(u, v);
				// Each corner's colour and texture coordinate must be set before its glVertex2f
				// call, which takes the current values.
				Gl.glColor4f(m_Colors.topLeft.Red, m_Colors.topLeft.Green, m_Colors.topLeft.Blue, m_Colors.topLeft.Alpha);
				Gl.glVertex2f(x, y);

				// For u = 0.25 and width 0.5, the right edge samples at 0.75.
				Gl.glTexCoord2f(u + tex_width, v);
				Gl.glColor4f(m_Colors.topRight.Red, m_Colors.topRight.Green, m_Colors.topRight.Blue, m_Colors.topRight.Alpha);
				Gl.glVertex2f(x + width, y);

				Gl.glTexCoord2f(u + tex_width, v + tex_height);
				Gl.glColor4f(m_Colors.bottomRight.Red, m_Colors.bottomRight.Green, m_Colors.bottomRight.Blue, m_Colors.bottomRight.Alpha);
				Gl.glVertex2f(x + width, y + height);

				Gl.glTexCoord2f(u, v + tex_height);
				Gl.glColor4f(m_Colors.bottomLeft.Red, m_Colors.bottomLeft.Green, m_Colors.bottomLeft.Blue, m_Colors.bottomLeft.Alpha);
				Gl.glVertex2f(x, y + height);
			}
			Gl.glEnd();
		}
	}
}
