// Stand-ins for UnityEngine.Screen (a 1024x768 window; fullScreen kept) and UnityEngine.Cursor (SetCursor keeps
// the texture and prints which cursor is now used).
using System;

namespace UnityEngine
{
    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
        public static bool fullScreen { get; set; }
    }

    public static class Cursor
    {
        /// <summary>The cursor's texture; null for the system's arrow.</summary>
        public static Texture2D texture { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Console.WriteLine(texture == null ? "cursor default" : "cursor " + texture.name);
        }
    }
}
