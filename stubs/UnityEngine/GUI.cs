// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI. Each call in OnGUI adds what it draws to the frame's list;
// a click goes to the one control on top at that point (by GUI.depth, then drawing order), as the player saw it in the last frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextClipping { Overflow, Clip }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public bool richText = true;
		public TextClipping clipping;
		public ImagePosition imagePosition;
		public Vector2 contentOffset;
		public float fixedWidth, fixedHeight;
		public bool stretchWidth, stretchHeight;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public RectOffset padding = new RectOffset(), margin = new RectOffset(), border = new RectOffset(), overflow = new RectOffset();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			// stretchWidth and stretchHeight are not copied, so a copy keeps them false, unlike
			// Unity, where the copy constructor takes over every setting of the other style.
			name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; richText = other.richText; clipping = other.clipping; imagePosition = other.imagePosition;
			contentOffset = other.contentOffset; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active); focused = Copy(other.focused);
			onNormal = Copy(other.onNormal); onHover = Copy(other.onHover); onActive = Copy(other.onActive); onFocused = Copy(other.onFocused);
			padding = Copy(other.padding); margin = Copy(other.margin); border = Copy(other.border); overflow = Copy(other.overflow);
		}

		private static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { background = s.background, textColor = s.textColor }; }
		private static RectOffset Copy(RectOffset o) { return new RectOffset(o.left, o.right, o.top, o.bottom); }

		public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }
		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }

		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 12f;
			string text = content != null ? content.text ?? "" : "";
			// Unity measures the text with the style's font and content; this stub only estimates
			// 0.6 of the font size per character, e.g. "Play" with fontSize 0 (taken as 12) gives
			// 4 × 7.2 = 28.8 wide and 14.4 high, plus padding.
			return new Vector2(text.Length * size * 0.6f + padding.horizontal, size * 1.2f + padding.vertical);
		}

		/// <summary>
		/// The width is ignored, so word-wrapped text never grows taller here, unlike Unity, which
		/// wraps the content to the given width.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) { return CalcSize(content).y; }
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public static GUIContent none { get { return new GUIContent(""); } }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" };
		public GUIStyle toggle = new GUIStyle { name = "toggle" }, textField = new GUIStyle { name = "textfield" }, textArea = new GUIStyle { name = "textarea" };
		public GUIStyle window = new GUIStyle { name = "window" }, horizontalSlider = new GUIStyle { name = "horizontalslider" }, horizontalSliderThumb = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle(), horizontalScrollbar = new GUIStyle(), scrollView = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle(string styleName)
		{
			// Only these eight named styles and the custom ones are searched, and an unknown name
			// gives a new empty style; Unity also finds its scrollbar, slider thumb and other
			// built-in styles by name.
			foreach (GUIStyle s in new[] { box, label, button, toggle, textField, textArea, window, horizontalSlider }.Concat(customStyles))
				if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			return new GUIStyle { name = styleName };
		}
	}

	// One thing drawn in a frame.
	public class GUIItem
	{
		public string kind;
		public string text;
		public Rect rect;
		public int depth;
		public int order;
		public float alpha;
		public bool control;
		internal MonoBehaviour owner;
		internal int index;

		public override string ToString()
		{
			string r = string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", rect.x, rect.y, rect.width, rect.height);
			return kind + " " + text + " " + r + (alpha < 1f ? string.Format(CultureInfo.InvariantCulture, " alpha {0:0.##}", alpha) : "");
		}
	}

	public static class GUI
	{
		private static GUISkin skin_;
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static Color contentColor = Color.white;
		public static bool enabled = true;
		public static bool changed;
		public static int depth;
		public static string tooltip = "";

		public static GUISkin skin { get { return skin_ ?? (skin_ = new GUISkin { name = "builtin skin" }); } set { skin_ = value; } }

		private static List<GUIItem> items = new List<GUIItem>();
		private static List<GUIItem> lastItems = new List<GUIItem>();
		private static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		private static Vector2 offset;
		private static MonoBehaviour owner;
		private static int controlIndex;
		private static GUIItem hot;
		private static GUIItem focus;
		private static int pass;
		internal const int Layout = 0, Event = 1, Repaint = 2;
		private static string typed;

		// What the last frame drew, back to front.
		public static IList<GUIItem> drawn
		{
			get { return lastItems.OrderByDescending(i => i.depth).ThenBy(i => i.order).ToList(); }
		}

		// The host's side: text typed into the text field last clicked, taken in the next frame.
		public static void Type(string text) { typed = (typed ?? "") + text; }

		internal static void Reset()
		{
			items = new List<GUIItem>(); lastItems = new List<GUIItem>();
			hot = null; focus = null; typed = null; skin_ = null; depth = 0; color = Color.white;
		}

		// A frame with a click or typing runs OnGUI three times, as Unity does: layout (finds the control on top), the event
		// (only that control answers), then the repaint that the frame shows. Other frames only repaint.
		internal static bool HasEvent() { return Input.GetMouseButtonDown(0) || typed != null; }

		internal static void BeginPass(int kind)
		{
			pass = kind;
			items = new List<GUIItem>();
		}

		internal static void EndLayout()
		{
			hot = null;
			if (!Input.GetMouseButtonDown(0)) return;
			Vector2 p = MouseGUI();
			hot = items.Where(i => i.control && i.rect.Contains(p)).OrderBy(i => i.depth).ThenByDescending(i => i.order).FirstOrDefault();
			focus = hot != null && (hot.kind == "TextField" || hot.kind == "TextArea") ? hot : null;
		}

		internal static void BeginBehaviour(MonoBehaviour b)
		{
			owner = b;
			controlIndex = 0;
			depth = 0;
			offsets.Clear();
			offset = Vector2.zero;
			color = Color.white;
			backgroundColor = Color.white;
			contentColor = Color.white;
			enabled = true;
		}

		// A GUIText draws under the OnGUI controls, at its viewport position plus its pixel offset.
		internal static void AddGUIText(GUIText t)
		{
			Vector3 p = t.transform.position;
			Rect r = new Rect(p.x * Screen.width + t.pixelOffset.x, (1f - p.y) * Screen.height - t.pixelOffset.y, 0f, 0f);
			items.Add(new GUIItem { kind = "GUIText", text = "\"" + (t.text ?? "").Replace("\n", "\\n") + "\"", rect = r, depth = int.MaxValue, order = items.Count, alpha = t.material.color.a });
		}

		internal static void EndFrame()
		{
			lastItems = items;
			owner = null;
			hot = null;
			typed = null;
		}

		private static Vector2 MouseGUI() { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }

		private static GUIItem Add(string kind, string text, Rect position, bool control)
		{
			Rect r = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			GUIItem item = new GUIItem { kind = kind, text = text, rect = r, depth = depth, order = items.Count, alpha = color.a, control = control && enabled, owner = owner, index = controlIndex++ };
			items.Add(item);
			return item;
		}

		private static bool Is(GUIItem a, GUIItem b) { return a != null && b != null && a.owner == b.owner && a.index == b.index && a.kind == b.kind; }

		private static bool Clicked(GUIItem item) { return pass == Event && Is(hot, item) && item.rect.Contains(MouseGUI()); }

		private static string Describe(string text, GUIStyle style)
		{
			if (!string.IsNullOrEmpty(text)) return "\"" + text.Replace("\n", "\\n") + "\"";
			if (style != null && style.normal.background != null) return "[" + style.normal.background.name + "]";
			return "\"\"";
		}

		private static string Describe(GUIContent content, GUIStyle style)
		{
			if (content != null && content.image != null && string.IsNullOrEmpty(content.text)) return "[" + content.image.name + "]";
			return Describe(content != null ? content.text : "", style);
		}

		public static void Label(Rect position, string text) { Add("Label", Describe(text, null), position, false); }
		public static void Label(Rect position, string text, GUIStyle style) { Add("Label", Describe(text, style), position, false); }
		public static void Label(Rect position, Texture image) { Add("Label", "[" + (image != null ? image.name : "") + "]", position, false); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Label(position, image); }
		public static void Label(Rect position, GUIContent content) { Add("Label", Describe(content, null), position, false); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Add("Label", Describe(content, style), position, false); }
		public static void Box(Rect position, string text) { Add("Box", Describe(text, null), position, false); }
		public static void Box(Rect position, string text, GUIStyle style) { Add("Box", Describe(text, style), position, false); }
		public static void Box(Rect position, Texture image) { Add("Box", "[" + (image != null ? image.name : "") + "]", position, false); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { Add("Box", Describe(content, style), position, false); }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true, 0f); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image, scaleMode, alphaBlend, 0f); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Add("DrawTexture", "[" + (image != null ? image.name : "") + "]", position, false);
		}

		/// <summary>
		/// Unity's Button returns true when the mouse is released over it; here it is true in the
		/// event pass of the frame the mouse button goes down.
		/// </summary>
		public static bool Button(Rect position, string text) { return Clicked(Add("Button", Describe(text, null), position, true)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Add("Button", Describe(text, style), position, true)); }
		public static bool Button(Rect position, Texture image) { return Clicked(Add("Button", "[" + (image != null ? image.name : "") + "]", position, true)); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, image); }
		public static bool Button(Rect position, GUIContent content) { return Clicked(Add("Button", Describe(content, null), position, true)); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Clicked(Add("Button", Describe(content, style), position, true)); }
		/// <summary>
		/// Unity returns true on every frame the button is held; here it is true only on the frame
		/// of the press, the same as Button.
		/// </summary>
		public static bool RepeatButton(Rect position, string text) { return Button(position, text); }
		public static bool RepeatButton(Rect position, string text, GUIStyle style) { return Button(position, text, style); }

		public static bool Toggle(Rect position, bool value, string text) { return Toggle(position, value, text, null); }

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			GUIItem item = Add("Toggle", Describe(text, style) + (value ? " on" : " off"), position, true);
			if (!Clicked(item)) return value;
			changed = true;
			return !value;
		}

		public static bool Toggle(Rect position, bool value, GUIContent content) { return Toggle(position, value, content != null ? content.text : "", null); }
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) { return Toggle(position, value, content != null ? content.text : "", style); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return HorizontalSlider(position, value, leftValue, rightValue, null, null);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			GUIItem item = Add("Slider", value.ToString("0.##", CultureInfo.InvariantCulture), position, true);
			// Only the press sets the value, from where it lands on the track; dragging the thumb
			// afterwards changes nothing here, unlike Unity.
			if (!Clicked(item)) return value;
			float t = Mathf.Clamp01((MouseGUI().x - item.rect.x) / item.rect.width);
			changed = true;
			return leftValue + (rightValue - leftValue) * t;
		}

		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			GUIItem item = Add("Slider", value.ToString("0.##", CultureInfo.InvariantCulture), position, true);
			// Unlike HorizontalSlider here and Unity's slider, a value set by this click does not
			// set GUI.changed.
			if (!Clicked(item)) return value;
			float t = Mathf.Clamp01((MouseGUI().y - item.rect.y) / item.rect.height);
			return topValue + (bottomValue - topValue) * t;
		}

		public static string TextField(Rect position, string text) { return Field("TextField", position, text, -1, null); }
		public static string TextField(Rect position, string text, GUIStyle style) { return Field("TextField", position, text, -1, style); }
		public static string TextField(Rect position, string text, int maxLength) { return Field("TextField", position, text, maxLength, null); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field("TextField", position, text, maxLength, style); }
		public static string TextArea(Rect position, string text) { return Field("TextArea", position, text, -1, null); }
		public static string TextArea(Rect position, string text, GUIStyle style) { return Field("TextArea", position, text, -1, style); }
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { return Field("TextArea", position, text, maxLength, style); }

		private static string Field(string kind, Rect position, string text, int maxLength, GUIStyle style)
		{
			text = text ?? "";
			GUIItem item = Add(kind, "\"" + text.Replace("\n", "\\n") + "\"", position, true);
			if (pass == Event && Is(focus, item))
			{
				if (typed != null)
				{
					// Typed text is always appended at the end, and Backspace removes the last
					// character; Unity edits at the cursor and supports selection and arrow keys.
					text += typed;
					typed = null;
					if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
					changed = true;
					item.text = "\"" + text + "\"";
				}
				if (Input.GetKeyDown(KeyCode.Backspace) && text.Length > 0) { text = text.Substring(0, text.Length - 1); changed = true; }
			}
			return text;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return BeginScrollView(position, scrollPosition, viewRect, false, false);
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			Add("ScrollView", "", position, false);
			Rect r = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			// No scrollbars are drawn or dragged and the content is not clipped to the view; only
			// the mouse wheel scrolls, and only vertically, unlike Unity.
			float wheel = Input.GetAxis("Mouse ScrollWheel");
			if (wheel != 0f && r.Contains(MouseGUI()))
				scrollPosition.y = Mathf.Clamp(scrollPosition.y - wheel * 100f, 0f, Mathf.Max(0f, viewRect.height - position.height));
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView() { EndGroup(); }
		/// <summary>
		/// handleScrollWheel is ignored in this stub.
		/// </summary>
		public static void EndScrollView(bool handleScrollWheel) { EndGroup(); }

		public static void BeginGroup(Rect position)
		{
			offsets.Push(offset);
			// Only shifts the controls drawn after it; Unity also clips them to the group's
			// rectangle.
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void BeginGroup(Rect position, GUIStyle style) { BeginGroup(position); }
		public static void BeginGroup(Rect position, string text, GUIStyle style) { BeginGroup(position); }
		public static void EndGroup() { offset = offsets.Count > 0 ? offsets.Pop() : Vector2.zero; }
		/// <summary>
		/// Empty in this stub: Unity moves keyboard focus to the control named by
		/// SetNextControlName, but here names are dropped and focus only follows clicks.
		/// </summary>
		public static void FocusControl(string name) { }
		public static void SetNextControlName(string name) { }
	}
}
