/*
 * Implements the renderer with OpenGL: AddQuad queues quads, DoRender draws the queued quads in
 * insertion order on every call until ClearRenderList empties the list, and created textures are
 * tracked in a list. Screen dimensions are read from the current GL viewport on each access, so a
 * GL context must be current.
 */
using System;
using System.Collections.Generic;
using CeGui;
using System.Drawing;
using Tao.OpenGl;

namespace CeGui.Renderers.OpenGL {
	public class GlRenderer : Renderer {
		#region Private Fields
		private List<GlTexture> textures = new List<GlTexture>();
		private List<GlQuadInfo> renderList = new List<GlQuadInfo>();
		#endregion
		#region Renderer Members

		/// <summary>
		/// Z and split mode are stored, but drawing follows only the order quads were added.
		/// </summary>
		public override void AddQuad(Rect destRect, float z, Texture texture, Rect textureRect, ColourRect colors, QuadSplitMode quadSplitMode) {
			renderList.Add(new GlQuadInfo(destRect, z, texture, textureRect, colors, quadSplitMode));
		}

		public override void ClearRenderList() {
			renderList.Clear();
		}

		public override Texture CreateTexture() {
			GlTexture glTexture = new GlTexture(this);
			textures.Add(glTexture);
			return glTexture;

		}

		/// <summary>
		/// The size argument is ignored.
		/// </summary>
		public override Texture CreateTexture(float size) {
			return CreateTexture();
		}

		public override Texture CreateTexture(string fileName, string resourceGroup) {
			GlTexture glTexture= new GlTexture(fileName, this);
			textures.Add(glTexture);
			return glTexture;
		}

		public override void DestroyAllTextures() {
			textures.Clear();
		}

		public override void DestroyTexture(Texture texture) {
			// Throws InvalidCastException if the texture is not a GlTexture.
			DestroyTexture((GlTexture)texture);
		}

		public void DestroyTexture(GlTexture texture) {
			textures.Remove(texture);
		}

		public override void DoRender() {
			foreach (GlQuadInfo quad in renderList) {
				quad.DoRender();
			}
		}

		/// <summary>
		/// Index 2 of the viewport is its width, so a viewport of 0, 0, 800, 600 gives Width 800
		/// and Height 600.
		/// </summary>
		public override float Width {
			get { return Viewport()[2]; }
		}

		public override float Height {
			get { return Viewport()[3]; }
		}

		public override SizeF Size {
			get { return new SizeF(Width, Height); }
		}

		public override Rect Rect {
			get { return new Rect(0, 0, Width, Height); }
		}

		public override int MaxTextureSize {
			get {
				int[] size = new int[1];
				Gl.glGetIntegerv(Gl.GL_MAX_TEXTURE_SIZE, size);
				return size[0];
			}
		}

		/// <summary>
		/// Fixed at 96, whatever the actual display.
		/// </summary>
		public override int HorizontalScreenDPI {
			get { return 96; }
		}

		public override int VerticalScreenDPI {
			get { return 96; }
		}

		#endregion

		/// <summary>
		/// The GL viewport: x, y, width and height.
		/// </summary>
		private static int[] Viewport() {
			int[] viewport = new int[4];
			Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
			return viewport;
		}
	}
}
