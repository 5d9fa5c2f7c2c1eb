// Stand-in for Unity's engine: the immediate-mode GUI. Each control of a pass is recorded with its
// screen rect, and a click the host queues is delivered to a control in the next pass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public static class GUI
    {
        /// <summary>One control drawn in a pass; rect is in screen coordinates (origin top left).</summary>
        public class Drawn
        {
            public string kind;
            public Rect rect;
            public string text;
            public float value;
            public Color color;
            public Texture texture;
        }

        // The controls of the last complete pass.
        public static List<Drawn> LastPass = new List<Drawn>();

        private static List<Drawn> current = new List<Drawn>();
        private static readonly Queue<Vector2> clicks = new Queue<Vector2>();
        private static bool clickOpen;
        private static Vector2 click;
        private static Drawn target;

        public static GUISkin skin { get; set; } = new GUISkin();
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static Color color { get; set; } = Color.white;

        /// <summary>Host side: a mouse click at a screen point, delivered in the next pass.</summary>
        public static void QueueClick(float x, float y) => clicks.Enqueue(new Vector2(x, y));

        internal static void BeginPass()
        {
            current = new List<Drawn>();
            matrix = Matrix4x4.identity;
            color = Color.white;
            clickOpen = clicks.Count > 0;
            target = null;
            if (!clickOpen) return;
            click = clicks.Dequeue();
            // The topmost control under the point, i.e. the last one drawn there in the last pass,
            // is the one that gets the click when it is drawn again.
            for (int i = LastPass.Count - 1; i >= 0 && target == null; i--)
                if (TakesClicks(LastPass[i].kind) && LastPass[i].rect.Contains(click)) target = LastPass[i];
        }

        internal static void EndPass()
        {
            LastPass = current;
            clickOpen = false;
        }

        internal static void Clear()
        {
            LastPass = new List<Drawn>();
            current = new List<Drawn>();
            clicks.Clear();
            clickOpen = false;
            matrix = Matrix4x4.identity;
            color = Color.white;
        }

        private static bool TakesClicks(string kind) => kind != "Label" && kind != "Texture";

        private static Drawn Record(string kind, Rect r, string text, Texture tex, out bool hit)
        {
            // The bounding box of the rect's corners through the matrix.
            Matrix4x4 m = matrix;
            Vector3 a = m.MultiplyPoint3x4(new Vector3(r.x, r.y, 0f)), b = m.MultiplyPoint3x4(new Vector3(r.xMax, r.y, 0f));
            Vector3 c = m.MultiplyPoint3x4(new Vector3(r.x, r.yMax, 0f)), d = m.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax, 0f));
            float x0 = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), x1 = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x));
            float y0 = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y)), y1 = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
            var drawn = new Drawn { kind = kind, rect = new Rect(x0, y0, x1 - x0, y1 - y0), text = text, color = color, texture = tex };
            current.Add(drawn);
            hit = false;
            if (clickOpen && TakesClicks(kind))
            {
                // Without a control there in the last pass, the first one drawn under the point takes it.
                hit = target != null
                    ? target.kind == kind && Math.Abs(target.rect.x - x0) < 0.5f && Math.Abs(target.rect.y - y0) < 0.5f
                        && Math.Abs(target.rect.width - drawn.rect.width) < 0.5f && Math.Abs(target.rect.height - drawn.rect.height) < 0.5f
                    : drawn.rect.Contains(click);
                if (hit) clickOpen = false;
            }
            return drawn;
        }

        // Where the click falls across the control, 0 at its left edge and 1 at its right.
        private static float ClickAcross(Drawn d) => d.rect.width > 0f ? Mathf.Clamp01((click.x - d.rect.x) / d.rect.width) : 0f;

        public static void DrawTexture(Rect position, Texture image) => Record("Texture", position, null, image, out _);

        public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, text, null, out _);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Drawn d = Record("Button", position, text, null, out bool hit);
            d.value = hit ? 1f : 0f;
            return hit;
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Drawn d = Record("Toggle", position, text, null, out bool hit);
            if (hit) value = !value;
            d.value = value ? 1f : 0f;
            return value;
        }

        public static int Toolbar(Rect position, int selected, string[] texts, GUIStyle style)
        {
            Drawn d = Record("Toolbar", position, string.Join("|", texts), null, out bool hit);
            if (hit && texts.Length > 0) selected = Math.Min(texts.Length - 1, (int)(ClickAcross(d) * texts.Length));
            d.value = selected;
            return selected;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            Drawn d = Record("Slider", position, null, null, out bool hit);
            if (hit) value = leftValue + (rightValue - leftValue) * ClickAcross(d);
            d.value = value;
            return value;
        }
    }

    public static class GUIUtility
    {
        // Turns the GUI by angle degrees (clockwise on screen) around a screen point.
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            Vector3 p = new Vector3(pivot.x, pivot.y, 0f);
            GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, Vector3.one)
                * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, angle), Vector3.one)
                * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    public class GUISkin
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle { alignment = TextAnchor.MiddleCenter };
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = new Color(0.9f, 0.9f, 0.9f, 1f);
    }

    public class GUIContent
    {
        public string text { get; set; }
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public bool wordWrap { get; set; }
        public TextAnchor alignment { get; set; }
        public FontStyle fontStyle { get; set; }
        public Font font { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            wordWrap = other.wordWrap;
            alignment = other.alignment;
            fontStyle = other.fontStyle;
            font = other.font;
            normal = new GUIStyleState { textColor = other.normal.textColor };
        }

        // About half the font size per character, wrapped at width when wordWrap is on, and 1.2
        // times the font size per line; a font size of 0 means 13.
        public float CalcHeight(GUIContent content, float width)
        {
            float size = fontSize > 0 ? fontSize : 13f;
            int lines = 0;
            foreach (string line in (content?.text ?? "").Split('\n'))
                lines += wordWrap && width > 0f ? Math.Max(1, (int)Math.Ceiling(line.Length * 0.5f * size / width)) : 1;
            return lines * 1.2f * size;
        }
    }
}
