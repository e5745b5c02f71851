// Stand-in for the Unity engine: Input whose keys, buttons and axes are set by the host (SetKey, SetButton, SetAxis).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds host-set key, button and axis state; Down/Up queries compare it with the copies
    /// EndFrame takes, so an edge lasts until the next EndFrame.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Input
    {
        static readonly Dictionary<string, KeyCode> keyNames = new Dictionary<string, KeyCode> {
            { "escape", KeyCode.Escape }, { "space", KeyCode.Space },
            { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "right", KeyCode.RightArrow }, { "left", KeyCode.LeftArrow }
        };

        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();
        static HashSet<string> buttons = new HashSet<string>(), prevButtons = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
        public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        // Called by the frame loop after each frame, so that the Down/Up queries are edges between two frames.
        internal static void EndFrame()
        {
            prevKeys = new HashSet<KeyCode>(keys);
            prevButtons = new HashSet<string>(buttons);
        }

        internal static void Reset()
        {
            keys.Clear(); prevKeys.Clear(); buttons.Clear(); prevButtons.Clear(); axes.Clear();
        }

        static KeyCode Key(string name)
        {
            if (keyNames.TryGetValue(name, out KeyCode key)) return key;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !prevKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && prevKeys.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Key(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Key(name)); }

        // Unity's default input settings map the "Jump" button to the space key as well.
        static bool Button(string name, HashSet<string> b, HashSet<KeyCode> k)
        {
            return b.Contains(name) || (name == "Jump" && k.Contains(KeyCode.Space));
        }

        public static bool GetButton(string name) { return Button(name, buttons, keys); }
        public static bool GetButtonDown(string name) { return Button(name, buttons, keys) && !Button(name, prevButtons, prevKeys); }
        public static bool GetButtonUp(string name) { return !Button(name, buttons, keys) && Button(name, prevButtons, prevKeys); }

        /// <summary>
        /// Unknown axis names give 0 here and unknown button names give false, unlike Unity, which
        /// throws for names not in its input settings.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
    }
}
