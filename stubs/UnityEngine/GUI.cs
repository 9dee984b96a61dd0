// A stand-in for the Unity engine, not the engine: immediate-mode GUI that records what is drawn and takes the host's clicks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>One control drawn in a frame: its kind, its rectangle on screen (GUI coordinates, y down) and text.</summary>
    public class GUIControl
    {
        public string kind, text, image, window;
        public Rect rect;

        public Vector2 center { get { return new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2); } }

        public override string ToString()
        {
            return kind + " \"" + text + "\"" + (string.IsNullOrEmpty(image) ? "" : " [" + image + "]") + " at " + rect
                + (window == null ? "" : " in window \"" + window + "\"") + " click " + Mathf.RoundToInt(center.x) + " " + Mathf.RoundToInt(center.y);
        }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static GUISkin current;
        static List<GUIControl> drawing = new List<GUIControl>();
        static Vector2 offset;
        static readonly Stack<(Vector2 offset, Rect clip)> stack = new Stack<(Vector2, Rect)>();
        static Rect clip;
        static string windowTitle;
        static Rect? focus;
        static Vector2? click;
        static bool clickUsed;
        static string typed;

        /// <summary>The controls drawn in the last frame.</summary>
        public static List<GUIControl> Drawn { get; private set; } = new List<GUIControl>();

        public static GUISkin skin { get { return current ?? (current = new GUISkin()); } set { current = value; } }

        /// <summary>The host's click for the next frame, in GUI coordinates (y down).</summary>
        public static void Click(float x, float y) { click = new Vector2(x, y); }

        /// <summary>Text typed for the focused text field (when no keyboard is open).</summary>
        public static void Type(string text) { typed = text; }

        internal static void ResetFrame()
        {
            click = null;
            focus = null;
            Drawn = new List<GUIControl>();
        }

        internal static void BeginFrame()
        {
            drawing = new List<GUIControl>();
            clickUsed = false;
            EndBehaviour();
        }

        internal static void EndBehaviour()
        {
            offset = Vector2.zero;
            stack.Clear();
            clip = new Rect(-100000, -100000, 200000, 200000);
            windowTitle = null;
        }

        internal static void EndFrame()
        {
            Drawn = drawing;
            click = null;
        }

        static GUIControl Record(string kind, Rect r, string text, GUIStyle style = null)
        {
            var c = new GUIControl
            {
                kind = kind,
                rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height),
                text = text,
                image = style == null || style.normal.background == null ? null : style.normal.background.name,
                window = windowTitle
            };
            drawing.Add(c);
            return c;
        }

        static bool Hit(GUIControl c)
        {
            if (click == null || clickUsed) return false;
            Vector2 p = click.Value;
            if (!c.rect.Contains(p) || !clip.Contains(p)) return false;
            if (windowTitle == null)  // windows take events first: a control drawn in one last frame keeps the click
                foreach (GUIControl w in Drawn)
                    if (w.window != null && w.kind != "label" && w.kind != "texture" && w.kind != "window" && w.rect.Contains(p)) return false;
            return true;
        }

        public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            GUIControl c = Record("button", position, string.Empty, style);
            if (image != null) c.image = image.name;
            return Press(c);
        }

        public static bool Button(Rect position, string text, GUIStyle style) { return Press(Record("button", position, text, style)); }

        static bool Press(GUIControl c)
        {
            if (!Hit(c)) return false;
            clickUsed = true;
            return true;
        }

        public static void Label(Rect position, string text) { Record("label", position, text); }

        public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, style); }

        public static void DrawTexture(Rect position, Texture image)
        {
            Record("texture", position, string.Empty).image = image == null ? null : image.name;
        }

        /// <summary>
        /// Draws exactly as the shorter overload. In this stub scaleMode, alphaBlend and
        /// imageAspect are ignored, whereas Unity uses them to stretch, crop or fit the image and
        /// to blend its alpha.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, skin.window); }

        /// <summary>
        /// Returns clientRect unchanged, so a window never moves in this stub. In Unity the
        /// returned rectangle carries any drag made through GUI.DragWindow.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Record("window", clientRect, text, style);
            string outerTitle = windowTitle;
            Vector2 outer = offset;
            Rect outerClip = clip;
            offset = new Vector2(offset.x + clientRect.x, offset.y + clientRect.y);
            clip = new Rect(offset.x, offset.y, clientRect.width, clientRect.height);
            windowTitle = text ?? string.Empty;
            try { func(id); }
            finally
            {
                windowTitle = outerTitle;
                offset = outer;
                clip = outerClip;
            }
            return clientRect;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return BeginScrollView(position, scrollPosition, viewRect, false, false); }

        /// <summary>
        /// alwaysShowHorizontal and alwaysShowVertical are ignored, and no scrollbars are drawn or
        /// recorded, so the scroll position changes only when the caller changes it. Unity draws
        /// scrollbars and lets the user drag them.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            scrollPosition = new Vector2(Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(0, viewRect.width - position.width)),
                Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(0, viewRect.height - position.height)));
            stack.Push((offset, clip));
            clip = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
            offset = new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            if (stack.Count == 0) return;
            (offset, clip) = stack.Pop();
        }

        /// <summary>
        /// The thumb style is ignored, and only a click sets the value, placed by its x across the
        /// recorded rectangle. For example, with the rectangle at x 100 and 200 wide, a click at x
        /// 150 on a 0 to 100 slider gives 0 + 50 / 200 * 100 = 25. Unity also lets the thumb be
        /// dragged.
        /// </summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            GUIControl c = Record("slider", position, string.Empty, slider);
            if (Press(c)) value = leftValue + (click.Value.x - c.rect.x) / c.rect.width * (rightValue - leftValue);
            c.text = value.ToString("0.00");
            return value;
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            GUIControl c = Record("toggle", position, text);
            if (Press(c)) value = !value;
            c.text = text + (value ? " [on]" : " [off]");
            return value;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            GUIControl c = Record("textfield", position, text);
            if (Press(c)) focus = c.rect;
            if (typed != null && focus.HasValue && focus.Value.Equals(c.rect) && !Keyboard.AnyOpen)
            {
                text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
                typed = null;
                c.text = text;
            }
            return text;
        }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(), toggle = new GUIStyle(), window = new GUIStyle(),
            verticalSlider = new GUIStyle(), verticalSliderThumb = new GUIStyle(), verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle(),
            horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class GUIContent
    {
        public string text = string.Empty;
        public Texture image;

        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    /// <summary>A style; its metric is plain and fixed: 10 pixels a character, 20 a line.</summary>
    public class GUIStyle
    {
        public const int CharWidth = 10, LineHeight = 20;
        public string name = string.Empty;
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset padding = new RectOffset(), overflow = new RectOffset();
        public Vector2 contentOffset;
        public float fixedWidth, fixedHeight;

        /// <summary>
        /// font and fontSize play no part in the size in this stub, unlike Unity, which measures
        /// the text with the style's font.
        /// </summary>
        public Vector2 CalcSize(GUIContent content)
        {
            int widest = 0;
            string[] lines = (content.text ?? string.Empty).Split('\n');
            foreach (string line in lines) widest = Math.Max(widest, line.Length);
            return new Vector2(widest * CharWidth + padding.left + padding.right, lines.Length * LineHeight + padding.top + padding.bottom);
        }

        public float CalcHeight(GUIContent content, float width)
        {
            float inner = Math.Max(CharWidth, width - padding.left - padding.right);
            int lines = 0;
            foreach (string line in (content.text ?? string.Empty).Split('\n'))
                lines += Math.Max(1, (int)Math.Ceiling(line.Length * CharWidth / inner));
            return lines * LineHeight + padding.top + padding.bottom;
        }
    }
}
