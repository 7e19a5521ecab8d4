/*
 * Exercises the tap-driven scripts by sending them TouchEnd with a distance and stepping frames to
 * watch audio, particles, animations, info panels, web calls, the product preview and the lift
 * respond. TouchEnd defaults to a distance of 2, close enough for every script here, while the
 * first test sends 10 and expects nothing to react. Sound, Animated and Preview build the
 * components these scripts expect on their objects; Seconds rounds up to whole 1/30 s frames, so a
 * 0.5 s wait steps 15 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TapTests : Helper {
	/// <summary>
	/// SendMessage reaches every component on the object that has a TouchEnd method, as a tap
	/// would.
	/// </summary>
	static void TouchEnd(Component c, float distance = 2) { c.gameObject.SendMessage("TouchEnd", distance); }

	/// <summary>
	/// The clip's length sets when playback ends; 1 s clips let the audio test time restarts
	/// against it.
	/// </summary>
	static AudioSource Sound(GameObject go, float length) {
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = new AudioClip("chime", length);
		return s;
	}

	/// <summary>
	/// Each clip is one second long, which the animation test's 0.5 s and 0.6 s waits rely on.
	/// </summary>
	static Animation Animated(GameObject go, params string[] clips) {
		Animation a = go.AddComponent<Animation>();
		foreach (string clip in clips) a.AddClip(clip, 1);
		return a;
	}

	/// <summary>
	/// The crossfade prefab is registered in Resources so a preview tap can spawn it; the product
	/// sits at z 5, the point the orbit and zoom distances are measured from.
	/// </summary>
	static OBREVIO_ProductPreview Preview(Probe gui) {
		GameObject fade = new GameObject("fade");
		fade.AddComponent<OBREVIO_CrossFadeScene>().theTexture = Tex("black");
		Resources.Add("MelmeDex/PeldeVel-CrossFadeScene", fade);
		OBREVIO_ProductPreview p = Add<OBREVIO_ProductPreview>("product", 0, 0, 5);
		p.MainCameraController = Add<Camera>("main rig").gameObject;
		p.PreviewCameraController = Add<Camera>("preview rig").gameObject;
		p.GuiController = gui.gameObject;
		return p;
	}

	[Fact]
	public void ATapFromFartherThanSelectDistanceChangesNothing() {
		AudioSource played = Sound(Make("a"), 1), toggled = Sound(Make("b"), 1);
		played.gameObject.AddComponent<OBREVIO_ClickToPlayAudio>();
		toggled.gameObject.AddComponent<OBREVIO_ClickToToggleAudio>();
		OBREVIO_ClickToToggleParticleSystem particles = Add<OBREVIO_ClickToToggleParticleSystem>("c");
		particles.objectWithParticles = Add<ParticleEmitter>("sparks").gameObject;
		OBREVIO_InfoShadow info = Add<OBREVIO_InfoShadow>("d");
		OBREVIO_PlayAnimation anim = Add<OBREVIO_PlayAnimation>("e");
		anim.anim = "open";
		Animated(anim.gameObject, "open");
		Probe gui = Add<Probe>("gui");
		Preview(gui);
		Frames(1);
		// Distance 10 goes to every object except the probe; DontRequireReceiver lets objects
		// without a TouchEnd handler pass.
		foreach (GameObject go in Host.sceneObjects.Where(o => o != gui.gameObject).ToList()) go.SendMessage("TouchEnd", 10f, SendMessageOptions.DontRequireReceiver);
		Frames(1);
		// None of the scripts react to the far tap, the GUI receives no tutorial step and no
		// crossfade object is spawned.
		Assert.False(played.isPlaying || toggled.isPlaying || particles.objectWithParticles.particleEmitter.emit);
		Assert.False(info.isInfoShadowOn || anim.animation.isPlaying);
		Assert.Empty(gui.got);
		Assert.DoesNotContain(Host.sceneObjects, o => o.name.Contains("fade"));
	}

	[Fact]
	public void ClickToPlayAudioWaitsUntilFinishedWhenAsked() {
		AudioSource s = Sound(Make("bell"), 1);
		OBREVIO_ClickToPlayAudio click = s.gameObject.AddComponent<OBREVIO_ClickToPlayAudio>();
		Frames(1);
		// Worked timing with a 1 s clip: a tap at 0 and a second at 0.5 s restarts playback, so it
		// is still playing 1.2 s after the first tap.
		TouchEnd(click);
		Seconds(0.5f);
		TouchEnd(click);
		Seconds(0.7f);
		Assert.True(s.isPlaying);
		// After 0.4 s more, 1.1 s since the restart, the clip has ended.
		Seconds(0.4f);
		// With bWaitUntilFinished the tap at 0.5 s is ignored, so the clip started at 0 has ended
		// by 1.2 s.
		click.bWaitUntilFinished = true;
		TouchEnd(click);
		Seconds(0.5f);
		TouchEnd(click);
		Seconds(0.7f);
		Assert.False(s.isPlaying);
	}

	[Fact]
	public void ClickToToggleAudioStartsWhenPlayingAndToggles() {
		AudioSource s = Sound(Make("radio"), 0);
		OBREVIO_ClickToToggleAudio toggle = s.gameObject.AddComponent<OBREVIO_ClickToToggleAudio>();
		// bPlaying set before the first frame makes the source start playing; each tap then flips
		// it, with no frame needed in between.
		toggle.bPlaying = true;
		Frames(1);
		Assert.True(s.isPlaying);
		TouchEnd(toggle);
		Assert.False(s.isPlaying);
		TouchEnd(toggle);
		Assert.True(s.isPlaying);
	}

	[Fact]
	public void ClickToToggleParticleSystemStartsAsSetAndToggles() {
		OBREVIO_ClickToToggleParticleSystem toggle = Add<OBREVIO_ClickToToggleParticleSystem>("fountain");
		ParticleEmitter e = Add<ParticleEmitter>("spray");
		toggle.objectWithParticles = e.gameObject;
		Frames(1);
		// Left at its default, the toggle starts with emission off.
		Assert.False(e.emit);
		TouchEnd(toggle);
		Assert.True(e.emit);
		TouchEnd(toggle);
		Assert.False(e.emit);
	}

	[Fact]
	public void WebCallsReachThePage() {
		OBREVIO_CallJavascript js = Add<OBREVIO_CallJavascript>("brochure");
		js.JavascriptFunction = "showBrochure";
		js.JavascriptParameter = "stand1";
		OBREVIO_OpenURL url = Add<OBREVIO_OpenURL>("poster");
		url.URL = "http://stand.example/";
		TouchEnd(js);
		TouchEnd(url);
		// Application.calls records each page call as name(argument) in call order.
		Assert.Equal(new[] { "showBrochure(stand1)", "openwindow(http://stand.example/)" }, Application.calls);
	}

	[Fact]
	public void SelectObjectFlipsOnEachTap() {
		OBREVIO_SelectObjectAndHighlight book = Add<OBREVIO_SelectObjectAndHighlight>("book");
		// bSelected flips on each tap, starting from false.
		TouchEnd(book);
		Assert.True(book.bSelected);
		TouchEnd(book);
		Assert.False(book.bSelected);
	}

	[Fact]
	public void PlayAnimationPlaysForwardOnObjectAndParentsThenBack() {
		Animation cabinet = Animated(Make("cabinet"), "open");
		GameObject door = Make("door");
		door.transform.parent = cabinet.transform;
		Animation doorAnim = Animated(door, "open", "creak");
		OBREVIO_PlayAnimation play = door.AddComponent<OBREVIO_PlayAnimation>();
		play.anim = "open";
		// One tap plays "open" forward on the door and on its parent cabinet.
		TouchEnd(play);
		Assert.True(doorAnim.IsPlaying("open") && cabinet.IsPlaying("open"));
		Assert.True(doorAnim["open"].speed > 0 && cabinet["open"].speed > 0);
		Seconds(0.5f);
		// A tap during playback leaves "creak" at speed 1; both clips end by 1.1 s after the first
		// tap.
		TouchEnd(play);
		Assert.Equal(1, doorAnim["creak"].speed);
		Seconds(0.6f);
		Assert.False(doorAnim.isPlaying || cabinet.isPlaying);
		// TriggerAnimation plays them back, setting speed -1 on the cabinet's "open" and also on
		// the door's "creak", which was never played.
		play.TriggerAnimation();
		Assert.True(doorAnim.IsPlaying("open") && cabinet.IsPlaying("open"));
		Assert.Equal(-1, doorAnim["creak"].speed);
		Assert.Equal(-1, cabinet["open"].speed);
		Seconds(1.1f);
		Assert.False(cabinet.isPlaying);
	}

	[Fact]
	public void InfoShadowPanelAndSlideshow() {
		// The second custom style of the skin is named "text".
		GUISkin skin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle { name = "text" } } };
		OBREVIO_InfoShadow panel = Add<OBREVIO_InfoShadow>("panel"), show = Add<OBREVIO_InfoShadow>("show");
		panel.customSkin = skin;
		panel.infoTitle = "Boiler";
		panel.infoText = "Heats the building";
		show.slideshowmode = true;
		show.slides = new Texture[] { Tex("s0"), Tex("s1"), Tex("s2") };
		Frames(1);
		TouchEnd(panel);
		Frames(1);
		Assert.True(OBREVIO_InfoShadow.gInfoShadowOn);
		// The open panel draws title, the Close button and the body text, in that order, and sets
		// the shared gInfoShadowOn flag.
		Assert.Equal(new[] { "Boiler", "Close", "Heats the building" }, GUI.drawn.Select(d => d.text));
		// drawn[1] is the Close button; clicking it clears both the panel's and the global flag.
		ClickGUI(GUI.drawn[1].rect);
		Assert.False(panel.isInfoShadowOn || OBREVIO_InfoShadow.gInfoShadowOn);
		// Tapping panel and then show leaves panel closed.
		TouchEnd(panel);
		TouchEnd(show);
		Assert.False(panel.isInfoShadowOn);
		Frames(1);
		// Slides wrap: ">" moves s0 to s1, and "<" twice goes s1, s0, then back around to s2.
		ClickGUI(GUI.drawn.Single(d => d.text == ">").rect);
		Assert.Equal("s1", GUI.drawn.Single(d => d.kind == "DrawTexture").image.name);
		ClickGUI(GUI.drawn.Single(d => d.text == "<").rect);
		ClickGUI(GUI.drawn.Single(d => d.text == "<").rect);
		Assert.Equal("s2", GUI.drawn.Single(d => d.kind == "DrawTexture").image.name);
		// X closes the slideshow; after reopening it, Escape closes it and clears the global flag.
		ClickGUI(GUI.drawn.Single(d => d.text == "X").rect);
		Assert.False(show.isInfoShadowOn);
		TouchEnd(show);
		Input.SetKey(KeyCode.Escape, true);
		Frames(1);
		Assert.False(show.isInfoShadowOn || OBREVIO_InfoShadow.gInfoShadowOn);
	}

	[Fact]
	public void ProductPreviewSwapsRigsOrbitsZoomsAndExits() {
		Probe gui = Add<Probe>("gui");
		OBREVIO_ProductPreview p = Preview(gui);
		Transform cam = p.PreviewCameraController.transform;
		Frames(1);
		TouchEnd(p);
		// The tap sends tutorial step 2 to the GUI object and spawns the crossfade.
		Assert.Equal(new object[] { 2 }, gui.got);
		Assert.Contains(Host.sceneObjects, o => o.GetComponent<OBREVIO_CrossFadeScene>() != null);
		// The main rig is still active 1.4 s after the tap; by 1.6 s it is deactivated and the
		// preview rig is active.
		Seconds(1.4f);
		Assert.True(p.MainCameraController.active);
		Seconds(0.2f);
		Assert.False(p.MainCameraController.active);
		Assert.True(p.PreviewCameraController.active);
		Seconds(1.5f);
		float yaw = cam.eulerAngles.y;
		// One frame of Fire1 drag with Mouse X 1 adds 15 degrees to the preview rig's yaw while
		// its distance to the product stays 2.5.
		Drag(1, 0);
		Assert.Equal(yaw + 15, cam.eulerAngles.y, 1);
		Assert.Equal(2.5f, Vector3.Distance(cam.position, p.transform.position), 3);
		// Fire2 with Mouse Y 10 zooms from 2.5 to 1.5; the scroll wheel at 5 then brings it to 1.
		Input.SetButton("Fire2", true);
		Input.SetAxis("Mouse Y", 10);
		Frames(1);
		Input.SetButton("Fire2", false);
		Input.SetAxis("Mouse Y", 0);
		Assert.Equal(1.5f, Vector3.Distance(cam.position, p.transform.position), 3);
		Input.SetAxis("Mouse ScrollWheel", 5);
		Frames(1);
		Input.SetAxis("Mouse ScrollWheel", 0);
		Assert.Equal(1, Vector3.Distance(cam.position, p.transform.position), 3);
		// The Exit Preview button brings the main rig back within 1.6 s.
		ClickGUI(GUI.drawn.Single(d => d.text == "Exit Preview").rect);
		Seconds(1.6f);
		Assert.True(p.MainCameraController.active);
		Assert.False(p.PreviewCameraController.active);
		Seconds(1.5f);
		// A second preview can be left with Escape; the key is released after one frame.
		TouchEnd(p);
		Seconds(3.1f);
		Input.SetKey(KeyCode.Escape, true);
		Frames(1);
		Input.SetKey(KeyCode.Escape, false);
		Seconds(1.6f);
		Assert.True(p.MainCameraController.active);
	}

	[Fact]
	public void LiftAnswersCallsAndOrdersBetweenGroundAndFirstFloor() {
		LiftController lift = Lift();
		Animation anim = lift.animation;
		MessageButton call = Button(lift, "request from ground floor"), order = Button(lift, "ordered 1st floor");
		// Worked run with 1 s door clips and a 2 s LiftUp: the ground call opens the lift door and
		// Door0 together.
		Frames(1);
		TouchEnd(call);
		Assert.True(anim.IsPlaying("LiftDoor") && anim.IsPlaying("Door0"));
		Seconds(1.1f);
		// The first-floor order after 1.1 s starts LiftUp; 2 s later the lift is on floor 1, busy,
		// with Door1 playing.
		TouchEnd(order);
		Assert.True(anim.IsPlaying("LiftUp"));
		Seconds(2);
		Assert.Equal(1, lift.LiftCurrentFloorNum);
		Assert.True(lift.Busy && anim.IsPlaying("Door1"));
		Seconds(1.1f);
		// A ground call while at floor 1 first closes Door1 (speed -1); a second of closing frees
		// the lift.
		TouchEnd(call);
		Assert.Equal(-1, anim["Door1"].speed);
		Seconds(1);
		Assert.False(lift.Busy);
		// The next ground call runs LiftUp backwards, and after 2 s the lift is on floor 0 with
		// Door0 open.
		TouchEnd(call);
		Assert.Equal(-1, anim["LiftUp"].speed);
		Seconds(2);
		Assert.Equal(0, lift.LiftCurrentFloorNum);
		Assert.True(lift.Busy && anim.IsPlaying("Door0"));
		Seconds(1.1f);
		// The first-floor order there only closes Door0; when done the lift is free and still on
		// floor 0.
		TouchEnd(order);
		Assert.Equal(-1, anim["Door0"].speed);
		Seconds(1);
		Assert.False(lift.Busy);
		Assert.Equal(0, lift.LiftCurrentFloorNum);
	}

	[Fact]
	public void LiftComesUpToTheFirstFloorAndIsOrderedDown() {
		LiftController lift = Lift();
		Animation anim = lift.animation;
		Frames(1);
		// A first-floor call from the ground brings the lift up and opens Door1.
		TouchEnd(Button(lift, "request from 1st floor"));
		Seconds(2);
		Assert.Equal(1, lift.LiftCurrentFloorNum);
		Assert.True(lift.Busy && anim.IsPlaying("Door1"));
		// Past the 3 s CountdownPeriod the lift is free again with no button pressed.
		Seconds(3.1f);
		Assert.False(lift.Busy);
		// The ground-floor order then runs LiftUp backwards to floor 0 and opens Door0.
		TouchEnd(Button(lift, "ordered ground floor"));
		Assert.Equal(-1, anim["LiftUp"].speed);
		Seconds(2);
		Assert.Equal(0, lift.LiftCurrentFloorNum);
		Assert.True(lift.Busy && anim.IsPlaying("Door0"));
	}
}
