/*
 * Checks the viewer and world scripts by casting screen positions into a small scene: taps and
 * clicks hit colliders, and the tests read the messages, positions, rotations, draws and flags
 * that result. Viewer puts the body at height 1 on a floor and the camera at 1.6, so the screen
 * centre (512, 384) looks at objects placed at x 0, while objects at x 2 and depth 5 are hit at
 * screen x 778. Probes record what the controller sends to GUI objects and to tapped walls.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Helper {
	[Fact]
	public void TapSendsTouchEndWithDistanceOrTutorialStepZero() {
		Probe gui = Add<Probe>("gui");
		OBREVIO_Camera_Controller c = Viewer(gui.gameObject);
		Probe wall = Add<Probe>("wall", 0, 1.6f, 5);
		// A 100-wide box puts the wall across the whole view at depth 5, its near face at z 4.5.
		Box(wall.gameObject, 100, 1, 1).gameObject.AddComponent<OBREVIO_DisableTapClick>();
		Frames(1);
		Tap(512, 384);
		// Worked distance: from the body at (0, 1, 0) to the hit on the wall's near face at (0,
		// 1.6, 4.5), sqrt(0.6² + 4.5²) ≈ 4.54.
		Assert.Equal(Math.Sqrt(0.36 + 4.5 * 4.5), (float)wall.got.Single(), 3);
		// A tap low on the screen misses the wall and sends tutorial step 0 to the GUI object
		// instead.
		Tap(512, 100);
		Assert.Equal(new object[] { 0 }, gui.got);
		wall.got.Clear();

		// None of the following touches reach the wall: a 0.3 s hold, taps at the top edge and
		// bottom-left corner, a tap inside other GUI bounds and a tap while the GUI state is on.
		Input.SetTouches(new Touch(1, new Vector2(512, 384), TouchPhase.Began));
		Seconds(0.3f);
		Input.SetTouches(new Touch(1, new Vector2(512, 384), TouchPhase.Ended));
		Frames(1);
		Tap(512, 740);
		Tap(50, 20);
		c.SetOtherGUIBounds(new Rect(400, 300, 200, 200));
		Tap(512, 384);
		c.SetGuiStateOn(true);
		Tap(512, 384);
		Assert.Empty(wall.got);
		c.SetGuiStateOn(false);
		c.ResetOtherGUIBounds();
		// With the global info-panel flag set, a centre tap is held back too; once it is cleared,
		// the same tap reaches the wall.
		OBREVIO_InfoShadow.gInfoShadowOn = true;
		Tap(512, 384);
		Assert.Empty(wall.got);
		OBREVIO_InfoShadow.gInfoShadowOn = false;
		Tap(512, 384);
		Assert.Single(wall.got);
	}

	[Fact]
	public void MoveToPositionWalksAtHalfSpeedAndIgnoresRequestsUntilItEnds() {
		Probe gui = Add<Probe>("gui");
		OBREVIO_Camera_Controller c = Viewer(gui.gameObject);
		Transform body = c.transform;
		Frames(1);
		// The first target at z 3 shows the tap marker there, and the second request to z -3 is
		// ignored while moving.
		c.gameObject.SendMessage("MoveToPosition", new Vector3(0, 1, 3));
		Assert.True(c.TapMarkerObject.active);
		Assert.Equal(3, c.TapMarkerObject.transform.position.z);
		c.MoveToPosition(new Vector3(0, 1, -3));
		// The body covers 1.5 in 2 s, 0.75 a second, staying at height 1, and reaches z 3 within 5
		// s; arrival hides the marker.
		Seconds(2);
		Assert.Equal(1.5f, body.position.z, 1);
		Assert.Equal(1, body.position.y, 3);
		Seconds(3);
		Assert.Equal(3, body.position.z, 0.1f);
		Assert.False(c.TapMarkerObject.active);

		float z = body.position.z;
		// With speed 3 the walk runs at 1.5 a second, so one second before StopMoving advances 1.5
		// and the stop holds.
		c.SetSpeed(3);
		c.MoveToPosition(new Vector3(0, 1, 10));
		Seconds(1);
		c.StopMoving();
		Seconds(1);
		Assert.Equal(z + 1.5f, body.position.z, 1);
		// StepBack from there moves back 1, to z + 0.5.
		c.StepBack();
		Seconds(2);
		Assert.Equal(z + 0.5f, body.position.z, 0.1f);

		// ResetCamera returns the body to (0, 1, 0) with yaw 0 and sends step -1 to the GUI
		// object.
		body.rotation = Quaternion.Euler(0, 90, 0);
		c.ResetCamera();
		Assert.Equal(new Vector3(0, 1, 0), body.position);
		Assert.Equal(0, body.eulerAngles.y);
		Assert.Equal(new object[] { -1 }, gui.got);
	}

	[Fact]
	public void WalkAddsGravityAndFlyDoesNot() {
		OBREVIO_Camera_Controller c = Viewer(null);
		// After Fly a body raised to 4 keeps its height; after Walk it drops to the floor height
		// 1.
		c.gameObject.SendMessage("Listen", "Fly");
		Frames(1);
		c.transform.position = new Vector3(0, 4, 0);
		Seconds(1);
		Assert.Equal(4, c.transform.position.y);
		c.Listen("Walk");
		Seconds(1);
		Assert.Equal(1, c.transform.position.y, 0.1f);
	}

	[Fact]
	public void TriggerWalksToItsTargetAndIgnoresTheNextEntry() {
		OBREVIO_Camera_Controller c = Viewer(null);
		// Facing 180 degrees, StepBack with distance 2 carries the body from z 0 toward +z into
		// the trigger box at z 2.
		c.transform.rotation = Quaternion.Euler(0, 180, 0);
		c.fStepBackDistance = 2;
		OBREVIO_TriggerWalkToTarget trigger = Add<OBREVIO_TriggerWalkToTarget>("trigger", 0, 1, 2);
		Box(trigger.gameObject, 2, 2, 1).isTrigger = true;
		trigger.MainCameraController = c.gameObject;
		trigger.Target = Make("target", 0, 1, 5);
		trigger.otherTrigger = Add<OBREVIO_TriggerWalkToTarget>("other", 0, 1, 20);
		Frames(1);
		c.StepBack();
		// The trigger walks it on to its target at z 5 and marks the other trigger to ignore its
		// next collision.
		Seconds(8);
		Assert.Equal(5, c.transform.position.z, 0.1f);
		Assert.True(trigger.otherTrigger.ignoreNextCollision);
		// Walking back into the box ends at z 2 instead of restarting the walk to the target.
		c.MoveToPosition(new Vector3(0, 1, 2));
		Seconds(6);
		Assert.Equal(2, c.transform.position.z, 0.1f);
	}

	[Theory]
	[InlineData(typeof(OBREVIO_MouseTouchLook), 40, 0.2f)]
	[InlineData(typeof(PeldeVel_MouseTouchLook), 60, 0.3f)]
	public void MouseLookTurnsOnlyWithFire1AndClampsPitch(Type type, float maxPitch, float threshold) {
		Probe gui = Add<Probe>("gui");
		GameObject eye = Make("eye");
		dynamic look = eye.AddComponent(type);
		look.PeldeVel_GuiController = gui.gameObject;
		Frames(1);
		// SetInput with CustomUpdate(true) turns 15 degrees for an input of 10, with no button
		// held.
		look.SetInput(new Vector2(10, 0));
		look.CustomUpdate(true);
		Assert.Equal(15, eye.transform.eulerAngles.y, 2);
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", 10);
		// Mouse axes do nothing without Fire1; with it held, Mouse X 1 adds 15 degrees of yaw and
		// Mouse Y 10 pitches up to the type's limit, shown as 360 - maxPitch.
		look.CustomUpdate(false);
		Assert.Equal(15, eye.transform.eulerAngles.y, 2);
		Input.SetButton("Fire1", true);
		look.CustomUpdate(false);
		Assert.Equal(30, eye.transform.eulerAngles.y, 2);
		Assert.Equal(360 - maxPitch, eye.transform.eulerAngles.x, 2);
		// That move sends tutorial step 1 once; a move below the type's threshold sends nothing
		// more.
		Assert.Equal(new object[] { 1 }, gui.got);
		Input.SetAxis("Mouse X", threshold - 0.1f);
		Input.SetAxis("Mouse Y", 0);
		look.CustomUpdate(false);
		Assert.Single(gui.got);
	}

	[Theory]
	[InlineData(typeof(OBREVIO_HoverText))]
	[InlineData(typeof(PeldeVel_InteractiveObject))]
	public void HoverTextIsDrawnBesideTheMouseWhileItIsOver(Type type) {
		Add<Camera>("camera");
		GameObject sign = Make("sign", 0, 0, 5);
		Box(sign);
		type.GetField("infoText").SetValue(sign.AddComponent(type), "Lobby");
		Input.mousePosition = new Vector3(512, 384, 0);
		Frames(1);
		// While the mouse is over the sign the label is drawn 15 pixels to its right, at x 527 for
		// a mouse at 512.
		Assert.Equal(527, GUI.drawn.Single(d => d.text == "Lobby").rect.x);
		Input.mousePosition = new Vector3(100, 384, 0);
		Frames(1);
		// Off the sign nothing is drawn.
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void InfoShadowOpensOnAClickClosesOthersAndItsX() {
		Add<Camera>("camera");
		PeldeVel_InfoShadow a = Add<PeldeVel_InfoShadow>("a", 0, 0, 5), b = Add<PeldeVel_InfoShadow>("b", 2, 0, 5);
		Box(a.gameObject);
		Box(b.gameObject);
		// Clicking b opens it; clicking a then opens a and closes b.
		Click(778, 384);
		Assert.True(b.isInfoShadowOn);
		Click(512, 384);
		Assert.True(a.isInfoShadowOn);
		Assert.False(b.isInfoShadowOn);
		// The open panel's only button is X, which closes it.
		Assert.Equal("X", GUI.drawn.Single(d => d.kind == "Button").text);
		ClickGUI(GUI.drawn.Single(d => d.kind == "Button").rect);
		Assert.False(a.isInfoShadowOn);
		// A press at x 512 released at x 520 does not open a.
		Input.mousePosition = new Vector3(512, 384, 0);
		Input.SetButton("Fire1", true);
		Frames(1);
		Input.mousePosition = new Vector3(520, 384, 0);
		Input.SetButton("Fire1", false);
		Frames(1);
		Assert.False(a.isInfoShadowOn);
	}

	[Fact]
	public void NoticePanelHoldsBackTheControllersTapsUntilItsX() {
		Viewer(null);
		Probe wall = Add<Probe>("wall", 0, 1.6f, 5);
		Box(wall.gameObject).gameObject.AddComponent<OBREVIO_DisableTapClick>();
		Box(Make("notice", 2, 1.6f, 5)).gameObject.AddComponent<PeldeVel_InfoShadow>();
		// While the notice panel is open the controller's taps do not reach the wall; after its X
		// they do.
		Click(778, 384);
		Tap(512, 384);
		Assert.Empty(wall.got);
		ClickGUI(GUI.drawn.Single(d => d.kind == "Button").rect);
		Tap(512, 384);
		Assert.Single(wall.got);
	}

	[Fact]
	public void HighlightDrawsTheHoveredObjectsMeshesOnly() {
		Camera cam = Add<Camera>("camera");
		OBREVIO_HighLightObjects h = cam.gameObject.AddComponent<OBREVIO_HighLightObjects>();
		h.highlightMaterial = new Material(Shader.Find("Outline"));
		GameObject chair = Make("chair", 0, 0, 5);
		Box(chair).gameObject.AddComponent<OBREVIO_HighLightOnMouseHover>();
		// The chair's own mesh and its child leg's mesh are drawn, in that order, each with
		// highlightMaterial.
		chair.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "seat" };
		GameObject leg = Make("leg", 0, -1, 5);
		leg.transform.parent = chair.transform;
		leg.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "leg" };
		Box(Make("table", 2, 0, 5));
		Input.mousePosition = new Vector3(512, 384, 0);
		Frames(1);
		Assert.Equal(new[] { "seat", "leg" }, Graphics.drawn.Select(d => d.mesh.name));
		Assert.All(Graphics.drawn, d => Assert.Same(h.highlightMaterial, d.material));
		// Hovering the table, which has no OBREVIO_HighLightOnMouseHover, draws nothing.
		Input.mousePosition = new Vector3(778, 384, 0);
		Frames(1);
		Assert.Empty(Graphics.drawn);
	}
}
