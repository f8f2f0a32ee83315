// Stand-in for the engine's cross-platform input add-on: virtual axes and buttons that the host sets.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // For each button held down, the frame in which it went down.
        static readonly Dictionary<string, int> held = new Dictionary<string, int>();

        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        public static bool GetButton(string name) { return held.ContainsKey(name); }
        public static bool GetButtonDown(string name) { return held.TryGetValue(name, out int f) && f == Engine.frame; }

        public static void SetAxis(string name, float value) { axes[name] = value; }
        // Between frames, the button goes down in the next frame.
        public static void SetButtonDown(string name) { if (!held.ContainsKey(name)) held[name] = Engine.frame + 1; }
        public static void SetButtonUp(string name) { held.Remove(name); }

        internal static void Clear() { axes.Clear(); held.Clear(); }
    }
}
