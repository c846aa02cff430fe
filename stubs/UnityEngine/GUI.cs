// A stand-in for Unity: the immediate-mode GUI, its hit-testing against the mouse, and what it drew in the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only MiddleLeft is defined here; Unity's TextAnchor has nine values.
    /// </summary>
    public enum TextAnchor
    {
        MiddleLeft
    }

    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public string tooltip = "";

        public GUIContent(string text)
        {
            this.text = text ?? "";
        }

        public GUIContent(Texture image, string tooltip)
        {
            this.image = image;
            this.tooltip = tooltip;
        }
    }

    public class GUIStyle
    {
        public Font font;
        public TextAnchor alignment;

        // Eight pixels a character and sixteen a line.
        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = content.text.Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Math.Max(longest, line.Length);
            return new Vector2(longest * 8, lines.Length * 16);
        }
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle label = new GUIStyle();
    }

    public class Event
    {
    }

    // One thing that GUI drew in this frame.
    public class Drawn
    {
        public string kind, text, tooltip;
        public Rect rect;
        public Texture image;
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static string tooltip = "";
        public static readonly List<Drawn> drawn = new List<Drawn>();

        private static Vector3 Mouse => new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);

        private static bool Hover(Rect rect, string tip)
        {
            drawn.Add(new Drawn { kind = "control", rect = rect, tooltip = tip });
            if (!rect.Contains(Mouse)) return false;
            tooltip = tip;
            return true;
        }

        /// <summary>
        /// Returns true in the frame the left button goes down over the rect, whereas Unity's
        /// GUI.Button returns true when the button is released over it.
        /// </summary>
        public static bool Button(Rect position, GUIContent content) => Hover(position, content.tooltip) && Input.GetMouseButtonDown(0);

        public static void Box(Rect position, string text) => drawn.Add(new Drawn { kind = "box", rect = position, text = text });

        public static void Label(Rect position, string text) => drawn.Add(new Drawn { kind = "label", rect = position, text = text });

        public static void DrawTexture(Rect position, Texture image) => drawn.Add(new Drawn { kind = "texture", rect = position, image = image });

        public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
        {
            if (Hover(position, "") && Input.GetMouseButton(0))
                value = topValue + (Mouse.y - position.y) / position.height * (bottomValue - topValue);
            return Mathf.Clamp(value, Math.Min(topValue, bottomValue), Math.Max(topValue, bottomValue) - size);
        }
    }
}
