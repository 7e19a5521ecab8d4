/*
 * A plain stand-in for the Unity engine: input that the host sets (touches, mouse, buttons, axes,
 * keys, typed text) and the screen's size.
 */
using System.Collections.Generic;

namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;

		public Touch(int fingerId, Vector2 position, TouchPhase phase) {
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
			deltaPosition = Vector2.zero;
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static ScreenOrientation orientation;
	}

	public static class Input {
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly HashSet<string> lastButtons = new HashSet<string>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touches = new Touch[0];

		/// <summary>The mouse point in screen pixels, origin at the bottom left.</summary>
		public static Vector3 mousePosition { get; set; }

		/// <summary>Text typed in this frame; the engine empties it after each frame.</summary>
		public static string inputString { get; set; }

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>
		/// A name that was never set gives false here, and GetAxis gives 0; Unity throws for a
		/// button or axis that is not set up in its input settings.
		/// </summary>
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }

		public static float GetAxis(string axisName) {
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0;
		}

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		public static void SetTouches(params Touch[] current) { touches = current; }

		public static void SetButton(string buttonName, bool down) {
			if (down) buttons.Add(buttonName); else buttons.Remove(buttonName);
		}

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static void SetKey(KeyCode key, bool down) {
			if (down) keys.Add(key); else keys.Remove(key);
		}

		internal static bool pressed, released;

		internal static void BeginFrame() {
			pressed = buttons.Contains("Fire1") && !lastButtons.Contains("Fire1");
			released = !buttons.Contains("Fire1") && lastButtons.Contains("Fire1");
		}

		internal static void EndFrame() {
			lastButtons.Clear();
			lastButtons.UnionWith(buttons);
			inputString = string.Empty;
		}

		internal static void Reset() {
			buttons.Clear();
			lastButtons.Clear();
			keys.Clear();
			axes.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
			inputString = string.Empty;
		}
	}
}
