// Stand-ins for Unity's textures: Texture (size), Texture2D, which keeps the PNG bytes it loads (size from the PNG
// header) and its own pixels once they are written (ReadPixels reads the screen, which shows nothing: black), and
// encodes them as PNG; RenderTexture (size). Nothing is uploaded to a GPU.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        internal int widthValue;
        internal int heightValue;

        public int width { get { return widthValue; } }
        public int height { get { return heightValue; } }
    }

    public class Texture2D : Texture
    {
        private static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        private TextureFormat format = TextureFormat.RGBA32;
        private byte[] loaded;
        private byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            widthValue = width;
            heightValue = height;
            format = textureFormat;
        }

        /// <summary>Loads a PNG image: keeps its bytes and takes its size; false (texture unchanged) for other data.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            for (int i = 0; i < PngSignature.Length; i++)
                if (data[i] != PngSignature[i]) return false;
            widthValue = BigEndian(data, 16);
            heightValue = BigEndian(data, 20);
            loaded = (byte[])data.Clone();
            pixels = null;
            format = TextureFormat.RGBA32;
            return true;
        }

        /// <summary>Reads a rectangle of the screen into the texture at (destX, destY); the screen is black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            byte[] p = Pixels();
            int w = (int)source.width;
            int h = (int)source.height;
            for (int y = Math.Max(0, destY); y < Math.Min(heightValue, destY + h); y++)
            {
                for (int x = Math.Max(0, destX); x < Math.Min(widthValue, destX + w); x++)
                {
                    int i = (y * widthValue + x) * 4;
                    p[i] = p[i + 1] = p[i + 2] = 0;
                    p[i + 3] = 255;
                }
            }
        }

        /// <summary>Sends the pixels to the graphics card; there is none.</summary>
        public void Apply() { }

        /// <summary>The texture as a PNG file: the bytes it loaded, or its pixels once they were written.</summary>
        public byte[] EncodeToPNG()
        {
            if (pixels == null && loaded != null) return (byte[])loaded.Clone();
            return WritePng(Pixels());
        }

        /// <summary>The pixels, four bytes (RGBA) each, rows from the bottom; made on first use, the loaded image
        /// then given up (its pixels are not decoded).</summary>
        private byte[] Pixels()
        {
            if (pixels == null)
            {
                pixels = new byte[widthValue * heightValue * 4];
                loaded = null;
            }
            return pixels;
        }

        private byte[] WritePng(byte[] rgba)
        {
            bool alpha = format != TextureFormat.RGB24;
            int channels = alpha ? 4 : 3;
            var raw = new MemoryStream();
            for (int y = heightValue - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < widthValue; x++)
                    raw.Write(rgba, (y * widthValue + x) * 4, channels);
            }
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Fastest, true))
                raw.WriteTo(z);

            var png = new MemoryStream();
            png.Write(PngSignature, 0, PngSignature.Length);
            var header = new byte[13];
            PutBigEndian(header, 0, widthValue);
            PutBigEndian(header, 4, heightValue);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 12];
            PutBigEndian(chunk, 0, data.Length);
            for (int i = 0; i < 4; i++) chunk[4 + i] = (byte)type[i];
            Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
            PutBigEndian(chunk, 8 + data.Length, (int)Crc32.Compute(chunk, 4, data.Length + 4));
            png.Write(chunk, 0, chunk.Length);
        }

        private static int BigEndian(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        private static void PutBigEndian(byte[] b, int at, int value)
        {
            b[at] = (byte)(value >> 24);
            b[at + 1] = (byte)(value >> 16);
            b[at + 2] = (byte)(value >> 8);
            b[at + 3] = (byte)value;
        }
    }

    public class RenderTexture : Texture
    {
        private int depthValue;
        private bool created;

        public RenderTexture(int width, int height, int depth)
        {
            widthValue = width;
            heightValue = height;
            depthValue = depth;
        }

        /// <summary>Makes the texture; true once it exists.</summary>
        public bool Create()
        {
            created = true;
            return true;
        }
    }
}
