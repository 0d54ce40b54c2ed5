// Stand-in for UnityEngine.WWW: reads a file:// address (or a plain path) at once: text, bytes, texture, and error
// when the file can't be read. Other addresses fail: there is no network. A coroutine may yield it; it is done.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : IWaitable, IDisposable
    {
        private readonly byte[] data;
        private readonly string failure;
        private Texture2D textureValue;

        public WWW(string url)
        {
            string path = url;
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) path = path.Substring("file://".Length);
            else if (path.Contains("://"))
            {
                failure = "Could not resolve host: " + url;
                return;
            }
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                failure = "Couldn't open file " + path;
            }
        }

        bool IWaitable.IsDone { get { return isDone; } }

        /// <summary>True: the file was read at once.</summary>
        public bool isDone { get { return true; } }

        /// <summary>Lets go of the request; nothing is held here.</summary>
        public void Dispose() { }

        /// <summary>Null when the address was read, else what went wrong.</summary>
        public string error { get { return failure; } }

        public byte[] bytes { get { return data ?? new byte[0]; } }

        /// <summary>The bytes as UTF-8 text, without a byte order mark.</summary>
        public string text
        {
            get
            {
                if (data == null) return "";
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        /// <summary>A texture made from the bytes (size 8x8 when they are no PNG image); null when nothing was read.</summary>
        public Texture2D texture
        {
            get
            {
                if (data == null) return null;
                if (textureValue == null)
                {
                    textureValue = new Texture2D(8, 8);
                    textureValue.LoadImage(data);
                }
                return textureValue;
            }
        }
    }
}
