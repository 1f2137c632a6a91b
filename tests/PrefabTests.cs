/*
 * Checks the tiling of an image into a prefab zip, the zip and image round trips, and the
 * tokenizer. Source PNGs are written to a temp folder with System.Drawing. The GL-bound image
 * loads run on the GL thread and are compared byte for byte with tiles cut from the template's own
 * pixel bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PocketEngine.Engine;
using PocketEngine.Images;
using PocketEngine.Text;
using PocketEngine.Zips;
using Xunit;

namespace Tests
{
	public class PrefabTests
	{
		static readonly string Dir = Path.Combine(Path.GetTempPath(), "PrefabTests");

		/// <summary>
		/// Writes a 5x3 PNG whose colour is given by the callback for each pixel.
		/// </summary>
		static void Save(string name, Func<int, int, Color> pixel)
		{
			using (Bitmap bitmap = new Bitmap(5, 3, PixelFormat.Format32bppArgb))
			{
				for (int x = 0; x < 5; x++)
					for (int y = 0; y < 3; y++)
						bitmap.SetPixel(x, y, pixel(x, y));
				bitmap.Save(Path.Combine(Dir, name), ImageFormat.Png);
			}
		}

		/// <summary>
		/// The bytes of the 4x2 tile (tx, ty) cut from the image as DevIL holds it, zero past its
		/// edges.
		/// </summary>
		static byte[] Cut(byte[] source, int tx, int ty)
		{
			// 4x2 pixels at 4 bytes each is 32 bytes, and the array starts zeroed.
			byte[] tile = new byte[4 * 2 * 4];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 2; j++)
				{
					int x = tx * 4 + i, y = ty * 2 + j;
					// Pixels past the 5x3 image stay zero; tile (1, 1) copies only source pixel
					// (4, 2).
					if (x < 5 && y < 3)
						Array.Copy(source, (y * 5 + x) * 4, tile, (j * 4 + i) * 4, 4);
				}
			return tile;
		}

		[Fact]
		public void MakePrefabCutsTilesThatReadBackWithTheirBytes()
		{
			Directory.CreateDirectory(Dir);
			string zip = Path.Combine(Dir, "Block.prefab");
			// Each channel changes with x or y, so every pixel in the image is different and a
			// shifted cut would not match.
			Save("Block.png", (x, y) => Color.FromArgb(255, 40 + x * 50, 10 + y * 80, 7));
			Save("Block_NRM.png", (x, y) => Color.FromArgb(255, 128, 128 + x, 255));
			// The _NRM and _SPEC images are what the template's Normals and Speculars are compared
			// against below.
			Save("Block_SPEC.png", (x, y) => Color.FromArgb(255, x * 10, y * 10, 200));

			GlThread.Run(() =>
			{
				// 5x3 in tiles of 4x2: the last column and row are partial.
				pEngine.Prefab.MakePrefab(Path.Combine(Dir, "Block.png"), 4, 2, zip, "Block\nAuthor:Jane Doe");
				pImage template = new pImage(Path.Combine(Dir, "Block.png"));

				pZip z = new pZip(zip);
				// The info reads 1 in each direction even though tiles 0 and 1 exist both ways.
				Assert.Equal("Width(1)Height(1)", z.GetString("Prefab.info"));
				for (int tx = 0; tx < 2; tx++)
					for (int ty = 0; ty < 2; ty++)
					{
						pImage tile = z.GetImage("Tile-" + tx + "-" + ty);
						Assert.Equal(4, tile.Width);
						Assert.Equal(2, tile.Height);
						Assert.Equal(pImageFormat.Rgba, tile.Format);
						Assert.Equal(Cut(template.ToStream().ToArray(), tx, ty), tile.ToStream().ToArray());
						Assert.Equal(Cut(template.Normals.ToStream().ToArray(), tx, ty), tile.Normals.ToStream().ToArray());
						Assert.Equal(Cut(template.Speculars.ToStream().ToArray(), tx, ty), tile.Speculars.ToStream().ToArray());
					}
				// The comment passed to MakePrefab, newline included, is stored as the zip
				// comment.
				Assert.Equal("Block\nAuthor:Jane Doe", Ionic.Zip.ZipFile.Read(zip).Comment);
			});
		}

		[Fact]
		public void TextAddedToAZipComesBackUnchanged()
		{
			Directory.CreateDirectory(Dir);
			string zip = Path.Combine(Dir, "Text.zip");
			pZip z = new pZip(zip, "comment");
			// The CRLF and the non-ASCII letters check that encoding and line endings survive the
			// round trip.
			z.Add("Note", "Width(1)\r\nCaf\u00e9 \u00c4", string.Empty);
			z.Save();
			Assert.Equal("Width(1)\r\nCaf\u00e9 \u00c4", new pZip(zip).GetString("Note"));
		}

		[Fact]
		public void AnOpenedZipStaysUsableAfterAnImageIsAddedOrProgressSaved()
		{
			Directory.CreateDirectory(Dir);
			string zip = Path.Combine(Dir, "Opened.zip");
			pZip z = new pZip(zip, "comment");
			z.Add("Note", "first", string.Empty);
			z.Save();

			GlThread.Run(() =>
			{
				pZip opened = new pZip(zip);
				Assert.Equal("first", opened.GetString("Note"));
				// The zip must still read after SaveProgress and after an image is added to it.
				opened.SaveProgress();
				Assert.Equal("first", opened.GetString("Note"));
				// 2x2 RGB at 3 bytes a pixel is 12 bytes.
				pImage img = new pImage(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, 2, 2, pImageFormat.Rgb);
				img.Path = "Dot";
				opened.Add("Dot", img, string.Empty);
				opened.Save();

				pZip saved = new pZip(zip);
				Assert.Equal("first", saved.GetString("Note"));
				Assert.Equal(img.ToStream().ToArray(), saved.GetImage("Dot").ToStream().ToArray());
			});
		}

		[Fact]
		public void AGreyImageStreamsOneByteAPixel()
		{
			Directory.CreateDirectory(Dir);
			string pgm = Path.Combine(Dir, "Grey.pgm");
			// A binary PGM header: width 3, height 2, maximum value 255, followed by the raw
			// pixels.
			byte[] header = System.Text.Encoding.ASCII.GetBytes("P5\n3 2\n255\n");
			byte[] pixels = { 10, 20, 30, 40, 50, 60 };
			using (FileStream file = File.Create(pgm))
			{
				file.Write(header, 0, header.Length);
				file.Write(pixels, 0, pixels.Length);
			}

			GlThread.Run(() =>
			{
				pImage grey = new pImage(pgm);
				Assert.Equal(1, grey.BytesPerPixel);
				Assert.Equal(pixels, grey.ToStream().ToArray());
			});
		}

		[Fact]
		public void AMissingTemplateWritesNothing()
		{
			string zip = Path.Combine(Dir, "Missing.prefab");
			// Removes the file first, so the check below can only pass if nothing was written.
			File.Delete(zip);
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				pEngine.Prefab.MakePrefab(Path.Combine(Dir, "Missing.png"), 4, 2, zip, "comment");
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.Equal("Template could not be opened to convert into a prefab.", output.ToString().Trim());
			Assert.False(File.Exists(zip));
		}

		[Fact]
		public void TokenizeKeepsTheOutermostParentheses()
		{
			// Only the outer parentheses are split off, so nested ones stay in the value.
			Assert.Equal(new[] { "Path", "Block(0)", "Width", "96" }, pTokenizer.Tokenize("Path(Block(0))\nWidth(96)"));
			Assert.Equal(new[] { "Width", "1", "Height", "2" }, pTokenizer.Tokenize("Width(1)Height(2)"));
			// Leading CRLFs and blank lines are dropped, while a newline inside parentheses is
			// kept.
			Assert.Equal(new[] { "true", "Path", "a(b(c))\nd" }, pTokenizer.Tokenize("\r\ntrue\r\n\nPath(a(b(c))\nd)\n"));
		}
	}
}
