using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds objects in an empty scene and steps the stand-in engine's frames.</summary>
public abstract class Helper {
	protected const float Dt = 1 / 30f;

	protected Helper() {
		Host.Reset();
		typeof(OBREVIO_InfoShadow).GetField("otherInfoShadows", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		OBREVIO_InfoShadow.gInfoShadowOn = PeldeVel_InfoShadow.gInfoShadowOn = false;
	}

	protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	protected static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component {
		return Make(name, x, y, z).AddComponent<T>();
	}

	protected static BoxCollider Box(GameObject go, float sx = 1, float sy = 1, float sz = 1) {
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(sx, sy, sz);
		return b;
	}

	protected static Texture2D Tex(string name, int w = 32, int h = 32) { return new Texture2D(w, h) { name = name }; }

	protected static void Frames(int n) { for (int i = 0; i < n; i++) Host.Step(Dt); }

	protected static void Seconds(float s) { Frames((int)Math.Ceiling(s / Dt - 1e-3)); }

	/// <summary>Steps frames until the condition holds, for answers that come over the network.</summary>
	protected static bool Until(Func<bool> condition) {
		Stopwatch watch = Stopwatch.StartNew();
		while (!condition()) {
			if (watch.ElapsedMilliseconds > 5000) return false;
			Host.Step(Dt);
			Thread.Sleep(2);
		}
		return true;
	}

	/// <summary>The viewer as a scene wires it: a character controller on a box floor, its camera
	/// as a child, look scripts on both (yaw on the body, pitch on the camera) and the GUI object.</summary>
	protected static OBREVIO_Camera_Controller Viewer(GameObject gui) {
		Box(Make("floor", 0, -0.5f, 0), 40, 1, 40);
		GameObject player = Make("player", 0, 1, 0);
		player.AddComponent<CharacterController>();
		GameObject cam = Make("camera", 0, 1.6f, 0);
		cam.transform.parent = player.transform;
		cam.AddComponent<Camera>();
		OBREVIO_Camera_Controller c = player.AddComponent<OBREVIO_Camera_Controller>();
		c.cameraObject = cam;
		c.look1 = player.AddComponent<OBREVIO_MouseTouchLook>();
		c.look1.axes = OBREVIO_MouseTouchLook.RotationAxes.MouseX;
		c.look2 = cam.AddComponent<OBREVIO_MouseTouchLook>();
		c.look2.axes = OBREVIO_MouseTouchLook.RotationAxes.MouseY;
		c.PeldeVel_GuiController = c.look1.PeldeVel_GuiController = c.look2.PeldeVel_GuiController = gui;
		c.TapMarkerObject = Make("marker");
		return c;
	}

	/// <summary>The lift as a scene holds it: its Animation has the body and door clips.</summary>
	protected static LiftController Lift() {
		Animation anim = Add<Animation>("lift");
		foreach (string clip in new[] { "LiftDoor", "Door0", "Door1" }) anim.AddClip(clip, 1);
		anim.AddClip("LiftUp", 2);
		LiftController lift = anim.gameObject.AddComponent<LiftController>();
		lift.Lift = lift.gameObject;
		lift.LiftBodyAnim = new[] { "LiftUp" };
		lift.LiftBodyDoorAnim = "LiftDoor";
		lift.LiftFloorDoorAnim = new[] { "Door0", "Door1" };
		lift.CountdownPeriod = 3;
		return lift;
	}

	protected static MessageButton Button(LiftController lift, string message) {
		MessageButton b = Add<MessageButton>(message);
		b.Controller = lift.gameObject;
		b.message = message;
		return b;
	}

	/// <summary>A short touch at a screen point (origin bottom left).</summary>
	protected static void Tap(float x, float y) {
		Input.SetTouches(new Touch(1, new Vector2(x, y), TouchPhase.Began));
		Frames(1);
		Input.SetTouches(new Touch(1, new Vector2(x, y), TouchPhase.Ended));
		Frames(1);
		Input.SetTouches();
	}

	/// <summary>Presses and releases Fire1 at a screen point (origin bottom left).</summary>
	protected static void Click(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetButton("Fire1", true);
		Frames(1);
		Input.SetButton("Fire1", false);
		Frames(1);
	}

	/// <summary>Clicks the centre of a rect given in GUI coordinates (origin top left).</summary>
	protected static void ClickGUI(Rect r) { Click(r.x + r.width / 2, Screen.height - (r.y + r.height / 2)); }

	/// <summary>Holds Fire1 for one frame while the mouse axes move.</summary>
	protected static void Drag(float dx, float dy) {
		Input.SetButton("Fire1", true);
		Input.SetAxis("Mouse X", dx);
		Input.SetAxis("Mouse Y", dy);
		Frames(1);
		Input.SetAxis("Mouse X", 0);
		Input.SetAxis("Mouse Y", 0);
		Input.SetButton("Fire1", false);
	}
}

/// <summary>Keeps the messages that scripts send to it.</summary>
public class Probe : MonoBehaviour {
	public readonly List<object> got = new List<object>();
	void TouchEnd(float distance) { got.Add(distance); }
	void SetCurrentNavTutorialModeCompleted(int step) { got.Add(step); }
	void Listen(string message) { got.Add(message); }
}
