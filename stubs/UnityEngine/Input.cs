// A stand-in for Unity: the keys, mouse button and axes that the host plays in this frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        Escape
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static float mouseX, mouseY, scrollWheel;

        internal static readonly HashSet<string> keys = new HashSet<string>(), lastKeys = new HashSet<string>();
        internal static bool mouseButton, lastMouseButton;

        // The keys and button that the host holds in the next frame; those of the frame before tell what went down or up.
        public static void Next(IEnumerable<string> held, bool button)
        {
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            keys.Clear();
            keys.UnionWith(held);
            lastMouseButton = mouseButton;
            mouseButton = button;
        }

        private static string Name(KeyCode key) => key.ToString().Replace("Arrow", "").ToLowerInvariant();

        public static bool GetKey(string name) => keys.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(Name(key));
        public static bool GetKeyDown(string name) => keys.Contains(name) && !lastKeys.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));

        public static bool GetMouseButton(int button) => button == 0 && mouseButton;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButton && !lastMouseButton;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseButton && lastMouseButton;

        public static float GetAxis(string axisName) =>
            axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : axisName == "Mouse ScrollWheel" ? scrollWheel : 0;
    }
}
