/*
 * A plain stand-in for the Unity engine: its immediate-mode GUI. GUI coordinates have their origin
 * at the top left. A button, text field or slider takes the click when Fire1 is released over it
 * in that frame; what each frame draws is kept in GUI.drawn for the host to read.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState {
		public Color textColor = Color.black;
	}

	public class GUIStyle {
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other) {
			name = other.name;
			normal = new GUIStyleState { textColor = other.normal.textColor };
		}

		public static implicit operator GUIStyle(string str) { return GUI.skin.Find(str); }
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle window = new GUIStyle { name = "window" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		internal GUIStyle Find(string styleName) {
			return customStyles.Concat(new[] { label, box, window }).FirstOrDefault(s => s != null && s.name == styleName)
				?? new GUIStyle { name = styleName };
		}
	}

	public class GUILayoutOption { }

	/// <summary>One thing that a frame's GUI drew, in GUI coordinates, for the host to read.</summary>
	public class Drawn {
		public string kind, text, style;
		public Rect rect;
		public Texture image;
		public Color color;

		public override string ToString() {
			return kind + " " + rect + (text != null ? " \"" + text + "\"" : string.Empty) + (image != null ? " [" + image.name + "]" : string.Empty)
				+ (string.IsNullOrEmpty(style) ? string.Empty : " style " + style) + " " + color;
		}
	}

	public static class GUI {
		class Area {
			public Vector2 origin;
			public float y, hx, hmax;
			public int horizontal;
		}

		public static Color color = Color.white;
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current = defaultSkin;
		static readonly Stack<Area> areas = new Stack<Area>();
		static List<Drawn> frame = new List<Drawn>();
		static bool clickTaken, focusTaken;
		static Rect? focus;

		/// <summary>What the last frame's GUI drew, in order.</summary>
		public static List<Drawn> drawn = new List<Drawn>();

		public static GUISkin skin {
			get { return current; }
			set { current = value ?? defaultSkin; }
		}

		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", Abs(position), null, image, null); }
		/// <summary>
		/// scaleMode, alphaBlend and imageAspect are ignored and only the full rect is recorded;
		/// Unity fits, crops or stretches the image inside the rect by scaleMode.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }

		public static void Label(Rect position, string text) { Record("Label", Abs(position), text, null, null); }

		public static void Box(Rect position, string text) { Record("Box", Abs(position), text, null, null); }

		public static bool Button(Rect position, string text) { return Button(position, text, null, null); }
		public static bool Button(Rect position, Texture image) { return Button(position, null, image, null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text, null, style); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, null, image, style); }

		static bool Button(Rect position, string text, Texture image, GUIStyle style) {
			Rect r = Abs(position);
			Record("Button", r, text, image, style);
			return Click(r);
		}

		public static string TextField(Rect position, string text) {
			Rect r = Abs(position);
			if (Click(r)) {
				focus = r;
				focusTaken = true;
			}
			if (focus.Equals(r)) {
				foreach (char ch in Input.inputString ?? string.Empty) {
					if (ch == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
					else if (ch != '\n' && ch != '\r') text += ch;
				}
			}
			Record("TextField", r, text, null, null);
			return text;
		}

		/// <summary>
		/// Nothing is recorded in drawn, and the value moves only on a release over the slider, to
		/// the released point's share of the width; Unity draws the slider and follows a drag.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			Rect r = Abs(position);
			if (Click(r)) value = leftValue + (rightValue - leftValue) * Mathf.Clamp((MousePoint().x - r.x) / r.width, 0, 1);
			return value;
		}

		static Vector2 MousePoint() { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }

		static bool Click(Rect r) {
			if (!Input.released || clickTaken || !r.Contains(MousePoint())) return false;
			clickTaken = true;
			return true;
		}

		static Rect Abs(Rect r) {
			Vector2 o = areas.Peek().origin;
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}

		static void Record(string kind, Rect r, string text, Texture image, GUIStyle style) {
			frame.Add(new Drawn { kind = kind, rect = r, text = text, image = image, style = style != null ? style.name : null, color = color });
		}

		internal static void BeginArea(Rect screenRect, string text, Texture image) {
			Rect r = Abs(screenRect);
			if (!string.IsNullOrEmpty(text) || image != null) Record("Area", r, text, image, null);
			areas.Push(new Area { origin = new Vector2(r.x, r.y) });
		}

		internal static void EndArea() { if (areas.Count > 1) areas.Pop(); }

		// Places a layout element after the one before it, side by side inside a horizontal group.
		internal static Rect Place(string text, Texture image) {
			// A layout element is sized from its content alone: an image's own size, or 8 pixels
			// per character by 20 high, so "Send" takes 32 by 20. Unity measures text with the
			// style's font and padding.
			float w = image != null ? image.width : 8 * (text ?? string.Empty).Length, h = image != null ? image.height : 20;
			Area a = areas.Peek();
			Rect r;
			if (a.horizontal > 0) {
				r = new Rect(a.origin.x + a.hx, a.origin.y + a.y, w, h);
				a.hx += w;
				a.hmax = System.Math.Max(a.hmax, h);
			} else {
				r = new Rect(a.origin.x, a.origin.y + a.y, w, h);
				a.y += h;
			}
			return r;
		}

		internal static void Horizontal(bool begin) {
			Area a = areas.Peek();
			if (begin) {
				a.horizontal++;
				a.hx = 0;
				a.hmax = 0;
			} else if (a.horizontal > 0) {
				a.horizontal--;
				a.y += a.hmax;
			}
		}

		internal static bool LayoutButton(Texture image) {
			Rect r = Place(null, image);
			Record("Button", r, null, image, null);
			return Click(r);
		}

		internal static void LayoutLabel(string text, GUIStyle style) { Record("Label", Place(text, null), text, null, style); }

		internal static void BeginFrame() {
			frame = new List<Drawn>();
			clickTaken = focusTaken = false;
		}

		internal static void BeginOnGUI() {
			color = Color.white;
			current = defaultSkin;
			areas.Clear();
			areas.Push(new Area());
		}

		internal static void EndFrame() {
			if (Input.released && !focusTaken) focus = null;
			drawn = frame;
		}

		internal static void Reset() {
			BeginFrame();
			BeginOnGUI();
			focus = null;
			drawn = new List<Drawn>();
		}
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect) { GUI.BeginArea(screenRect, null, null); }
		public static void BeginArea(Rect screenRect, string text) { GUI.BeginArea(screenRect, text, null); }
		public static void BeginArea(Rect screenRect, Texture image) { GUI.BeginArea(screenRect, null, image); }
		public static void BeginArea(Rect screenRect, GUIStyle style) { GUI.BeginArea(screenRect, null, null); }
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) { GUI.BeginArea(screenRect, text, null); }
		public static void EndArea() { GUI.EndArea(); }

		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { GUI.Horizontal(true); }
		public static void EndHorizontal() { GUI.Horizontal(false); }

		/// <summary>
		/// No scrolling or clipping happens here: the position comes back unchanged and the
		/// contents are laid out as if there were no view.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		/// <summary>
		/// Width and Height options have no effect on layout here, unlike in Unity.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static bool Button(Texture image) { return GUI.LayoutButton(image); }

		public static void Label(string text) { GUI.LayoutLabel(text, null); }
		public static void Label(string text, GUIStyle style) { GUI.LayoutLabel(text, style); }
	}
}
