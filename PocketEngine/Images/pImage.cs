/*
 * Wraps a 2D OpenGL texture made in one of three ways: decoded from a file through DevIL,
 * allocated empty as a render target, or uploaded from a caller's byte array. The file constructor
 * also looks beside the file for _NRM and _SPEC companions and loads each one found as its own
 * pImage, so one path can create up to three textures. Each constructor enables GL_TEXTURE_2D,
 * creates and binds a texture, uploads, sets filters, then unbinds and disables again. Bind and
 * Unbind pick a texture unit as an offset from GL_TEXTURE0, and Unbind undoes Bind on the same
 * unit.
 */
using System;
using System.Linq;
using PocketEngine.Engine;
using System.Runtime.InteropServices;
using System.IO;


namespace PocketEngine.Images
{
    public class pImage
    {
        /// <summary>
        /// Set only by the file constructor; the other constructors leave it empty.
        /// </summary>
        public string Path = string.Empty;
        /// <summary>
        /// Companion images filled by the file constructor; they stay null when no companion file
        /// exists or when this image is itself a companion.
        /// </summary>
        private pImage mNormals;
        private pImage mSpeculars;
        private int mWidth;
        private int mHeight;
        /// <summary>
        /// Read from DevIL by the file constructor only; the other constructors leave it zero.
        /// </summary>
        private int mDepth;
        /// <summary>
        /// Comes from DevIL for files; otherwise it is 3 for Rgb or 4 for Rgba, and it stays zero
        /// for any other format.
        /// </summary>
        private int mBpp;
        private pImageFormat mFormat;
        private int mGL;
        /// <summary>
        /// Pixel pointer read by ToStream: DevIL's data for file images, the pinned array for
        /// byte-buffer images, and IntPtr.Zero for render targets.
        /// </summary>
        public IntPtr Data = IntPtr.Zero;
        /// <summary>
        /// Pins the caller's array so Data keeps pointing at it after the upload; only the
        /// byte-buffer constructor allocates it.
        /// </summary>
        private GCHandle Handle;

        /// <summary>
        /// The texture id is handed to pEngine.Garbage instead of being deleted here. A buffer
        /// pinned by the byte buffer constructor is released.
        /// </summary>
        ~pImage()
        {
            pEngine.Garbage.AddTexture(mGL);
            if (Handle.IsAllocated)
                Handle.Free();
        }
        public pImage Normals
        {
            get { return mNormals; }
            set { mNormals = value; }
        }
        public pImage Speculars
        {
            get { return mSpeculars; }
            set { mSpeculars = value; }
        }
        public int Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        public int Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }

        public int Depth
        {
            get { return mDepth; }
            set { mDepth = value; }
        }

        public int BytesPerPixel
        {
            get { return mBpp; }
            set { mBpp = value; }
        }

        public pImageFormat Format
        {
            get { return mFormat; }
            set { mFormat = value; }
        }

        public int GLTexture
        {
            get { return mGL; }
            set { mGL = value; }
        }
        
        public pImage(string path)
        {
            Path = path;

            // Companion lookup is skipped when NRM or SPEC appears anywhere in the path,
            // directories included, which also keeps each companion's own construction from
            // searching for further companions.
            if (!path.Contains("NRM") && !path.Contains("SPEC"))
            {

                // Si los mapas de normales o especulares existen
                // entonces crear los correspondientes objetos para
                // ellas.
                FileInfo info = new FileInfo(path);
                string Name = info.Name;
                // Only the last extension is stripped, so "wall.tga" gives companions
                // "wall_NRM.tga" and "wall_SPEC.tga" in the same directory. A name with no dot
                // is kept whole.
                int pos = Name.LastIndexOf(".");
                if (pos >= 0)
                    Name = Name.Substring(0, pos);
                string Dir = info.DirectoryName;
                string Ext = info.Extension;
                // Ext keeps its leading dot, which is why Name had its extension removed above.
                string NPath = Dir + "/" + Name + "_NRM" + Ext;
                string SPath = Dir + "/" + Name + "_SPEC" + Ext;



                if (new FileInfo(NPath).Exists)
                {
                    Normals = new pImage(NPath);
                    Console.WriteLine("Parsed Normals.");
                }
                if (new FileInfo(SPath).Exists)
                {
                    Speculars = new pImage(SPath);
                    Console.WriteLine("Parsed Speculars.");
                }

            }
            // This method carries on to DevIL after reporting; whether construction stops depends
            // on pEngine.Err.
            if (!new FileInfo(path).Exists)
            {
                pEngine.Err("Image at path:" + path + " does not exist.","pImage.pImage(path)");
            }
            int ilid=0;
            // The new DevIL image is bound so that ilLoadImage and every ilGet call below act on
            // it, and it stays bound until the texture upload has read its pixels.
            Tao.DevIl.Il.ilGenImages(1, out ilid);
            Tao.DevIl.Il.ilBindImage(ilid);
            if (!Tao.DevIl.Il.ilLoadImage(path))
            {
                pEngine.Err("Could not load image.\nPath:" + path,"pImage.pImage(path)");
            }

            Width = Tao.DevIl.Il.ilGetInteger(Tao.DevIl.Il.IL_IMAGE_WIDTH);
            Height = Tao.DevIl.Il.ilGetInteger(Tao.DevIl.Il.IL_IMAGE_HEIGHT);
            Depth = Tao.DevIl.Il.ilGetInteger(Tao.DevIl.Il.IL_IMAGE_DEPTH);
            BytesPerPixel = Tao.DevIl.Il.ilGetInteger(Tao.DevIl.Il.IL_IMAGE_BPP);
            // One byte per pixel maps to Depth, three to Rgb and four to Rgba; two bytes or more
            // than four are reported as unsupported and Format is left unchanged.
            switch (BytesPerPixel)
            {
                case 1:
                    Format = pImageFormat.Depth;
                    break;
                case 2:
                    pEngine.Err("Unsupported internal format.path:" + path,"pImage.pImage(path)");
                    break;
                case 3:
                    Format = pImageFormat.Rgb;
                    break;
                case 4:
                    Format = pImageFormat.Rgba;
                    break;
                default:
                    pEngine.Err("Unsupported internal format>4.path:" + path,"pImage.pImage(path)");
                    break;
            }

            Console.WriteLine("Parsed Image.");
            Console.WriteLine("Path:"+path);
            Console.WriteLine("W:" + Width);
            Console.WriteLine("H:" + Height);
            Console.WriteLine("Bpp:" + BytesPerPixel);
            Console.WriteLine("Format:" + (Format.ToString()));
            
            Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_TEXTURE_2D);
            Tao.OpenGl.Gl.glGenTextures(1, out mGL);
            Tao.OpenGl.Gl.glBindTexture(Tao.OpenGl.Gl.GL_TEXTURE_2D, mGL);
            // Row length equal to Width with alignment 1 reads rows without padding; a
            // 5-pixel-wide RGB row is 15 bytes, which the default 4-byte alignment would treat as
            // 16.
            Tao.OpenGl.Gl.glPixelStorei(Tao.OpenGl.Gl.GL_UNPACK_ROW_LENGTH, Width);
            Tao.OpenGl.Gl.glPixelStorei(Tao.OpenGl.Gl.GL_UNPACK_ALIGNMENT, 1);
                // Only Rgb and Rgba reach glTexImage2D, so a Depth image gets a texture name with
                // no level 0 uploaded.
                switch (Format)
                {
                    case pImageFormat.Rgb:
                        Tao.OpenGl.Gl.glTexImage2D(Tao.OpenGl.Gl.GL_TEXTURE_2D, 0, Tao.OpenGl.Gl.GL_RGB, Width, Height, 0, Tao.OpenGl.Gl.GL_RGB, Tao.OpenGl.Gl.GL_UNSIGNED_BYTE, Tao.DevIl.Il.ilGetData());
                        break;
                    case pImageFormat.Rgba:
                        Tao.OpenGl.Gl.glTexImage2D(Tao.OpenGl.Gl.GL_TEXTURE_2D, 0, Tao.OpenGl.Gl.GL_RGBA, Width, Height, 0, Tao.OpenGl.Gl.GL_RGBA, Tao.OpenGl.Gl.GL_UNSIGNED_BYTE, Tao.DevIl.Il.ilGetData());
                        break;
                }
                // ilGetData reads the currently bound DevIL image, so Data must be taken before
                // the unbind below.
                Data = Tao.DevIl.Il.ilGetData();
            Tao.DevIl.Il.ilBindImage(0);
            // Mipmaps are built from the level 0 just uploaded, and the trilinear minifying filter
            // set next samples them.
            Tao.OpenGl.Gl.glGenerateMipmapEXT(Tao.OpenGl.Gl.GL_TEXTURE_2D);
            Tao.OpenGl.Gl.glTexParameteri(Tao.OpenGl.Gl.GL_TEXTURE_2D,Tao.OpenGl.Gl.GL_TEXTURE_MIN_FILTER , Tao.OpenGl.Gl.GL_LINEAR_MIPMAP_LINEAR);
            Tao.OpenGl.Gl.glTexParameteri(Tao.OpenGl.Gl.GL_TEXTURE_2D, Tao.OpenGl.Gl.GL_TEXTURE_MAG_FILTER, Tao.OpenGl.Gl.GL_LINEAR);
            Tao.OpenGl.Gl.glBindTexture(Tao.OpenGl.Gl.GL_TEXTURE_2D, 0);
            Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_TEXTURE_2D);
        }

        /// <summary>
        /// Copies Data into a row-major buffer. For a 4x2 RGBA image the buffer holds 32 bytes, and
        /// pixel (i=1, j=1) starts at 1*4*4 + 1*4 = 20. BytesPerPixel bytes are copied for each
        /// pixel. Data must point at pixels, which the render-target constructor does not provide.
        /// </summary>
        public unsafe MemoryStream ToStream()
        {
            // The size assumes tightly packed rows, matching the alignment of 1 used when
            // uploading.
            byte[] buffer = new byte[Width * Height * BytesPerPixel];
            byte* pByte = (byte*)Data.ToPointer();
            int offset = 0;
            // The loops run column by column, but offset is computed from both indices, so the
            // copy keeps the source's row-major order byte for byte.
            for (int i = 0; i < Width; i++)
            {
                for (int j = 0; j < Height; j++)
                {
                    offset = (j * Width * BytesPerPixel) + (i * BytesPerPixel);
                    for (int b = 0; b < BytesPerPixel; b++)
                        buffer[offset + b] = pByte[offset + b];
                }
                
            }

            return new MemoryStream(buffer, 0, buffer.Length);
        }

        //Used for render target
        public pImage(int width, int height, pImageFormat format)
        {
            // Storage is allocated with a null pixel pointer, so the contents start undefined and
            // Data stays IntPtr.Zero.
            Width = width;
            Height = height;
            Format = format;
            Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_TEXTURE_2D);
            Tao.OpenGl.Gl.glGenTextures(1, out mGL);
            Tao.OpenGl.Gl.glBindTexture(Tao.OpenGl.Gl.GL_TEXTURE_2D, mGL);
            Tao.OpenGl.Gl.glPixelStorei(Tao.OpenGl.Gl.GL_UNPACK_ROW_LENGTH, Width);
            Tao.OpenGl.Gl.glPixelStorei(Tao.OpenGl.Gl.GL_UNPACK_ALIGNMENT, 1);
            switch (Format)
            {
                case pImageFormat.Rgb:
                    mBpp = 3;
                    Tao.OpenGl.Gl.glTexImage2D(Tao.OpenGl.Gl.GL_TEXTURE_2D, 0, Tao.OpenGl.Gl.GL_RGB, Width, Height, 0, Tao.OpenGl.Gl.GL_RGB, Tao.OpenGl.Gl.GL_UNSIGNED_BYTE, IntPtr.Zero);
                    break;
                case pImageFormat.Rgba:
                    mBpp = 4;
                    Tao.OpenGl.Gl.glTexImage2D(Tao.OpenGl.Gl.GL_TEXTURE_2D, 0, Tao.OpenGl.Gl.GL_RGBA, Width, Height, 0, Tao.OpenGl.Gl.GL_RGBA, Tao.OpenGl.Gl.GL_UNSIGNED_BYTE, IntPtr.Zero);
                    break;
            }
            // Only linear filters are set and no mipmaps are built, so the single level is enough
            // for the texture to be sampled.
            Tao.OpenGl.Gl.glTexParameteri(Tao.OpenGl.Gl.GL_TEXTURE_2D, Tao.OpenGl.Gl.GL_TEXTURE_MIN_FILTER, Tao.OpenGl.Gl.GL_LINEAR);
            Tao.OpenGl.Gl.glTexParameteri(Tao.OpenGl.Gl.GL_TEXTURE_2D, Tao.OpenGl.Gl.GL_TEXTURE_MAG_FILTER, Tao.OpenGl.Gl.GL_LINEAR);
            Tao.OpenGl.Gl.glBindTexture(Tao.OpenGl.Gl.GL_TEXTURE_2D, 0);
            Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_TEXTURE_2D);
        }

        //Create Image from Byte buffer.
        public pImage(byte[] buf, int width, int height, pImageFormat format)
        {
            // buf must hold width times height times 3 bytes for Rgb or times 4 for Rgba, packed
            // row by row; a 2x2 RGBA image needs 16.
            Width = width;
            Height = height;
            Format = format;
            // The array stays pinned until the finalizer frees the handle, so Data remains a
            // usable address for ToStream for the object's whole life.
            Handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
            Data = Handle.AddrOfPinnedObject();
            Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_TEXTURE_2D);
            Tao.OpenGl.Gl.glGenTextures(1, out mGL);
            Tao.OpenGl.Gl.glBindTexture(Tao.OpenGl.Gl.GL_TEXTURE_2D, mGL);
            Tao.OpenGl.Gl.glPixelStorei(Tao.OpenGl.Gl.GL_UNPACK_ROW_LENGTH, Width);
            Tao.OpenGl.Gl.glPixelStorei(Tao.OpenGl.Gl.GL_UNPACK_ALIGNMENT, 1);
            // Any format other than Rgb or Rgba uploads nothing and leaves BytesPerPixel at zero.
            switch (Format)
            {
                case pImageFormat.Rgb:
                    mBpp = 3;
                    Tao.OpenGl.Gl.glTexImage2D(Tao.OpenGl.Gl.GL_TEXTURE_2D, 0, Tao.OpenGl.Gl.GL_RGB, Width, Height, 0, Tao.OpenGl.Gl.GL_RGB, Tao.OpenGl.Gl.GL_UNSIGNED_BYTE, Data);
                    break;
                case pImageFormat.Rgba:
                    mBpp = 4;
                    Tao.OpenGl.Gl.glTexImage2D(Tao.OpenGl.Gl.GL_TEXTURE_2D, 0, Tao.OpenGl.Gl.GL_RGBA, Width, Height, 0, Tao.OpenGl.Gl.GL_RGBA, Tao.OpenGl.Gl.GL_UNSIGNED_BYTE,Data);
                    break;
            }
            Tao.OpenGl.Gl.glTexParameteri(Tao.OpenGl.Gl.GL_TEXTURE_2D, Tao.OpenGl.Gl.GL_TEXTURE_MIN_FILTER, Tao.OpenGl.Gl.GL_LINEAR);
            Tao.OpenGl.Gl.glTexParameteri(Tao.OpenGl.Gl.GL_TEXTURE_2D, Tao.OpenGl.Gl.GL_TEXTURE_MAG_FILTER, Tao.OpenGl.Gl.GL_LINEAR);
            Tao.OpenGl.Gl.glBindTexture(Tao.OpenGl.Gl.GL_TEXTURE_2D, 0);
            Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_TEXTURE_2D);
        }

        //Bind image
        public void Bind(int unit)
        {
            // glActiveTexture picks the unit that glEnable and glBindTexture affect, and
            // glClientActiveTexture picks the unit for client texture coordinate arrays; unit 2
            // means GL_TEXTURE0 + 2.
            Tao.OpenGl.Gl.glActiveTexture(Tao.OpenGl.Gl.GL_TEXTURE0 + unit);
            Tao.OpenGl.Gl.glClientActiveTexture(Tao.OpenGl.Gl.GL_TEXTURE0 + unit);
            Tao.OpenGl.Gl.glEnable(Tao.OpenGl.Gl.GL_TEXTURE_2D);
            Tao.OpenGl.Gl.glBindTexture(Tao.OpenGl.Gl.GL_TEXTURE_2D, this.mGL);
        }
        //Unbind image
        public void Unbind(int unit)
        {
            // After unbinding, both active units remain set to this unit rather than going back to
            // unit 0.
            Tao.OpenGl.Gl.glActiveTexture(Tao.OpenGl.Gl.GL_TEXTURE0 + unit);
            Tao.OpenGl.Gl.glClientActiveTexture(Tao.OpenGl.Gl.GL_TEXTURE0 + unit);
            Tao.OpenGl.Gl.glBindTexture(Tao.OpenGl.Gl.GL_TEXTURE_2D, 0);
            Tao.OpenGl.Gl.glDisable(Tao.OpenGl.Gl.GL_TEXTURE_2D);
        }
    }
}
