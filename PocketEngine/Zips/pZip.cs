using System;
using System.Linq;
using System.Text;
using PocketEngine.Images;
using PocketEngine.Engine;
using System.IO;
using PocketEngine.Text;

namespace PocketEngine.Zips
{
    /// <summary>
    /// Zip handling.
    /// </summary>
    public class pZip
    {

        // Zip platform
        Ionic.Zip.ZipFile Zip;

        // Security
        string mPassword;

        // Text is stored one byte a char, as GetString reads it back.
        static readonly Encoding TextEncoding = Encoding.GetEncoding(28591);

        /// <summary>
        /// Setup a zip to read.
        /// </summary>
        /// <param name="path">Path of the file to read.</param>
        public pZip(string path)
        {
            // Opens an existing archive for reading.
            Zip = new Ionic.Zip.ZipFile(path);
        }

        /// <summary>
        /// Builds a zip file with the specified comment.
        /// </summary>
        /// <param name="path">The path where the zip will be saved at.</param>
        /// <param name="comment">The comment.</param>
        public pZip(string path, string comment)
        {
            // Delete old one if it exists.
            if (new FileInfo(path).Exists)
            {
                FileInfo old = new FileInfo(path);
                old.Delete();
            }

            // Create Output
            Zip = new Ionic.Zip.ZipFile(path);
            Zip.Comment = comment;

            // Setup Event Handling
            Zip.SaveProgress += new EventHandler<Ionic.Zip.SaveProgressEventArgs>(zip_SaveProgress);
        }

        /// <summary>
        /// Saves the zip.
        /// </summary>
        public void Save()
        {
            // Zip is disposed after saving, so this instance cannot be used again after Save.
            using (Ionic.Zip.ZipFile zip = this.Zip)
            {
                System.Console.WriteLine("Saving Zip.");
                zip.Save();
                System.Console.WriteLine("Saved");
            }
        }

        /// <summary>
        /// Saves the zip and keeps it open, so it can still be read and added to.
        /// </summary>
        public void SaveProgress()
        {
            Zip.Save();
        }

        /// <summary>
        /// Clears the console on each progress event, so only the latest count stays visible.
        /// </summary>
        void zip_SaveProgress(object sender, Ionic.Zip.SaveProgressEventArgs e)
        {
            System.Console.Clear();
            System.Console.WriteLine("Saving Zip. " + e.EntriesSaved + "/" + e.EntriesTotal);
        }

        /// <summary>
        /// Adds a string to the zip.
        /// </summary>
        /// <param name="id">Name of the file.</param>
        /// <param name="content">The string to save to the file.</param>
        /// <param name="comment">The file's comment.</param>
        public void Add(string id, string content, string comment)
        {
            // The entry is named "Text/" plus id, which is where GetString looks for it.
            Zip.AddEntry("Text/" + id, content, TextEncoding);
        }

        /// <summary>
        /// Gets a string at the specified id.
        /// </summary>
        /// <param name="id">Identification of string.</param>
        /// <returns>String at specified id.</returns>
        public string GetString(string id)
        {
            // Must match the directory Add uses for strings.
            string path = "Text/";
            Stream stream = _Get(id, path);

            // Each byte becomes one char, so only text whose characters each fit in one byte comes
            // back unchanged.
            char[] chars = new char[stream.Length];
            for (int i = 0; i < chars.Length;i++)
            {
                chars[i] = (char)stream.ReadByte();
            }
            return new String(chars);
        }

        /// <summary>
        /// Rebuilds the image that Add(id, pImage) stored, with its normal and specular images.
        /// </summary>
        public pImage GetImage(string id)
        {
            // Get the info that Add wrote.
            string str = new StreamReader(_Get(id, "Images/"), TextEncoding).ReadToEnd();

            // Decypher the method: Path, Width, Height and BytesPerPixel with their values, then
            // true and the same for the normals, or false, then the same for the speculars.
            string[] pieces = pTokenizer.Tokenize(str);
            int at = 0;
            pImage img = _GetImage(pieces, ref at, "Images/Diffuse/");
            if (pieces[at++] == "true")
                img.Normals = _GetImage(pieces, ref at, "Images/Normal/");
            if (pieces[at++] == "true")
                img.Speculars = _GetImage(pieces, ref at, "Images/Specular/");
            return img;
        }

        /// <summary>
        /// Builds one image from its four info pairs at pieces[at] and its bytes under path.
        /// </summary>
        private pImage _GetImage(string[] pieces, ref int at, string path)
        {
            string name = pieces[at + 1];
            int width = int.Parse(pieces[at + 3]);
            int height = int.Parse(pieces[at + 5]);
            // As in pEngine._Grab, any bpp other than 4 is Rgb.
            pImageFormat fmt = pieces[at + 7] == "4" ? pImageFormat.Rgba : pImageFormat.Rgb;
            at += 8;

            pImage img = new pImage(((MemoryStream)_Get(name, path)).ToArray(), width, height, fmt);
            img.Path = name;
            return img;
        }

        /// <summary>
        /// Reads a file from the zip.
        /// </summary>
        /// <param name="id">The file id.</param>
        /// <param name="path">The file path.</param>
        /// <returns>A stream with the files data.</returns>
        private Stream _Get(string id, string path)
        {
            // The entry key is the directory followed by the id, e.g. "Text/" and "intro" give
            // "Text/intro".
            Ionic.Zip.ZipEntry entry = Zip[path + id];
            if (entry == null)
                pEngine.Err("Unable to find zip entry:" + id, "pZip.getString");

            // 100 KB is only a starting capacity; the stream grows for larger entries.
            MemoryStream stream = new MemoryStream(1024 * 100);
            entry.Extract(stream);
            // Rewinds so the caller reads from the first byte.
            stream.Position = 0;

            return stream;
        }

        /// <summary>
        /// Adds an image to the zip.
        /// </summary>
        /// <param name="id">The id of the file.</param>
        /// <param name="img">The image to add to the file.</param>
        /// <param name="comment">The image's comment.</param>
        public void Add(string id, pImage img, string comment)
        {
            // What will be put inside of the text.
            string content = string.Empty;

            // Setup a string builder.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Diffuse Information.
            sb.AppendLine("Path(" + img.Path + ")");
            sb.AppendLine("Width(" + img.Width + ")");
            sb.AppendLine("Height(" + img.Height + ")");
            sb.AppendLine("BytesPerPixel(" + img.BytesPerPixel + ")");

            // Normal Information.
            if (img.Normals != null)
            {
                sb.AppendLine("true");
                sb.AppendLine("Path(" + img.Normals.Path + ")");
                sb.AppendLine("Width(" + img.Normals.Width + ")");
                sb.AppendLine("Height(" + img.Normals.Height + ")");
                sb.AppendLine("BytesPerPixel(" + img.Normals.BytesPerPixel + ")");
            }
            else
                sb.AppendLine("false");

            // Specular Information.
            if (img.Speculars != null)
            {
                sb.AppendLine("true");
                sb.AppendLine("Path(" + img.Speculars.Path + ")");
                sb.AppendLine("Width(" + img.Speculars.Width + ")");
                sb.AppendLine("Height(" + img.Speculars.Height + ")");
                sb.AppendLine("BytesPerPixel(" + img.Speculars.BytesPerPixel + ")");
            }
            else
                sb.AppendLine("false");

            content = sb.ToString();


            //  Add text to Zip.
            Zip.AddEntry("Images/" + id, content, TextEncoding);

            // Add diffuse image.
            Zip.AddEntry("Images/Diffuse/" + img.Path, img.ToStream());

            // Add the normal image.
            if (img.Normals != null)
                Zip.AddEntry("Images/Normal/" + img.Normals.Path, img.Normals.ToStream());

            // Add the specular image.
            if (img.Speculars != null)
                Zip.AddEntry("Images/Specular/" + img.Speculars.Path, img.Speculars.ToStream());
        }
    }

}
