// Stand-in of the game engine's (Unity's) API for running the project's scripts here; it is not the engine.
// Immediate-mode GUI: events, controls, areas; the texts of the Repaint pass go to Engine.Drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, Repaint = 7, Layout = 8, Used = 12 }

    public class Event
    {
        public static Event current;
        public EventType type;
        /// <summary>GUI space: y grows downward from the top, relative to the current area.</summary>
        public Vector2 mousePosition;
        public int clickCount;
        /// <summary>The typed character of a KeyDown; '\b' is Backspace.</summary>
        public char character;
        public void Use() => type = EventType.Used;
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIContent
    {
        public string text;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public string name = "";
        public static implicit operator GUIStyle(string styleName) => new GUIStyle { name = styleName };
        public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) => GUI.Record(position, content.text);
        public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) => GUI.Record(position, text);
    }

    public static class GUI
    {
        internal static Rect? pressed;   // the control that took the last MouseDown, in GUI space
        internal static Rect? focused;   // the text field that has the keyboard focus, in GUI space
        internal static Vector2 offset;  // origin of the current area
        internal static float rowY, rowWidth;
        static readonly Stack<(Vector2 offset, float y, float width)> areas = new Stack<(Vector2, float, float)>();

        internal static void BeginOnGUI()
        {
            areas.Clear();
            offset = default;
            rowY = 0;
            rowWidth = Screen.width;
        }

        internal static void BeginArea(Rect r)
        {
            areas.Push((offset, rowY, rowWidth));
            offset += new Vector2(r.x, r.y);
            Event.current.mousePosition -= new Vector2(r.x, r.y);
            rowY = 0;
            rowWidth = r.width;
        }

        internal static void EndArea()
        {
            var a = areas.Pop();
            Event.current.mousePosition += offset - a.offset;
            (offset, rowY, rowWidth) = a;
        }

        static Rect Global(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);

        internal static void Record(Rect r, string text)
        {
            if (Event.current.type == EventType.Repaint && !string.IsNullOrEmpty(text)) Engine.Drawn.Add((text, Global(r)));
        }

        // Down and up both inside the same control's rect; the control uses both events.
        static bool Click(Rect r)
        {
            var e = Event.current;
            if (e.type == EventType.MouseDown && r.Contains(e.mousePosition)) { pressed = Global(r); e.Use(); }
            else if (e.type == EventType.MouseUp && pressed == Global(r))
            {
                pressed = null;
                e.Use();
                return r.Contains(e.mousePosition);
            }
            return false;
        }

        public static void Label(Rect position, string text) => Record(position, text);
        public static void Label(Rect position, string text, GUIStyle style) => Record(position, text);
        public static void Box(Rect position, string text) => Record(position, text);
        public static void Box(Rect position, string text, GUIStyle style) => Record(position, text);
        public static bool Button(Rect position, string text) => Button(position, text, null);
        public static bool Button(Rect position, string text, GUIStyle style) { Record(position, text); return Click(position); }
        public static bool Toggle(Rect position, bool value, string text) { Record(position, text); return Click(position) ? !value : value; }
        // A click in the field gives it the keyboard focus; the focused field takes the typed characters.
        public static string TextField(Rect position, string text)
        {
            Record(position, text);
            var e = Event.current;
            if (e.type == EventType.MouseDown && position.Contains(e.mousePosition)) { focused = Global(position); e.Use(); }
            else if (e.type == EventType.KeyDown && focused == Global(position))
            {
                text = e.character != '\b' ? text + e.character : text.Length > 0 ? text.Remove(text.Length - 1) : text;
                e.Use();
            }
            return text;
        }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) => GUI.BeginArea(screenRect);
        public static void EndArea() => GUI.EndArea();
    }

    public static class GUILayoutUtility
    {
        /// <summary>The next 20-pixel row of the current area, full width.</summary>
        public static Rect GetRect(GUIContent content, GUIStyle style)
        {
            var r = new Rect(0, GUI.rowY, GUI.rowWidth, 20);
            GUI.rowY += 20;
            return r;
        }
    }
}
