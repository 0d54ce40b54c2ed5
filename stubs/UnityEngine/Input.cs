// Stand-in for UnityEngine.Input: no keyboard or mouse here, so the host presses keys, and GetKeyDown is true during
// the one frame that follows the press; GetMouseButtonDown reads the mouse buttons as keys (Mouse0..), never pressed.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        /// <summary>The frame in which each key (mouse buttons as Mouse0..) reads as just pressed.</summary>
        private static readonly Dictionary<KeyCode, int> downFrames = new Dictionary<KeyCode, int>();

        /// <summary>For the host: the key reads as pressed down during the next frame only.</summary>
        public static void PressKey(KeyCode key) { downFrames[key] = Time.frameCount + 1; }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return downFrames.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        /// <summary>Forgets the presses: for EngineLoop.Reset, as frames are counted again from 0.</summary>
        internal static void Reset() { downFrames.Clear(); }
    }
}
