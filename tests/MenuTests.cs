/*
 * Checks the main menu and the wall icons by clicking their GUI rects and reading what was drawn,
 * the tally state arrays, object activity, camera flags and the messages the viewer receives. Menu
 * builds a viewer with a Probe on its body, then a MainMenuController whose button layout is given
 * in screen fractions that Press and Cell reuse, so a press at a button's own X and Y lands on its
 * centre. The menu tests open the menu through the load-screen button before pressing anything
 * else, and most of them step one more frame before checking GUI.drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Helper {
	/// <summary>
	/// Tally column X fractions shared by all three tallies and by Cell, so column 4 is the button
	/// at X 0.5.
	/// </summary>
	static readonly float[] Columns = { .1f, .2f, .3f, .4f, .5f };
	OBREVIO_Camera_Controller c;
	Probe heard;
	MainMenuController m;

	/// <summary>
	/// Each object gets a single Diffuse material and a MaterialHighlighter, which lets the tally
	/// test read shader swaps on materials[0] and the highlight flag.
	/// </summary>
	static GameObject[] Objects(string name, int n) {
		return Enumerable.Range(0, n).Select(i => {
			GameObject go = Make(name + i);
			go.AddComponent<Renderer>().materials = new[] { new Material(Shader.Find("Diffuse")) };
			go.AddComponent<MaterialHighlighter>();
			return go;
		}).ToArray();
	}

	/// <summary>
	/// Row Y fractions start at 0.3 and step by 0.05 (0.3, 0.35, 0.4 for three rows); Cell computes
	/// the same values, so row index i hits the button of object i.
	/// </summary>
	static float[] Rows(int n) { return Enumerable.Range(0, n).Select(i => .3f + .05f * i).ToArray(); }

	/// <summary>
	/// touchEnds becomes EnableDisableTouchEnds, the objects whose taps the load screen holds back.
	/// </summary>
	void Menu(params GameObject[] touchEnds) {
		c = Viewer(null);
		heard = c.gameObject.AddComponent<Probe>();
		m = Add<MainMenuController>("menu");
		// Every public Texture field gets a texture named after the field, so Shows can recognise
		// a panel by its field name.
		foreach (var f in typeof(MainMenuController).GetFields().Where(f => f.FieldType == typeof(Texture))) f.SetValue(m, Tex(f.Name));
		// Button sizes of 0.05 equal Press's default size, so pressing at a button's X and Y with
		// that size clicks the button's centre.
		m.MainMenu_ButtonW = m.MainMenu_ButtonH = m.SubMenuExitButtonW = m.SubMenuExitButtonH = .05f;
		// The load button spans 0.45 to 0.55 on both axes, so its centre is (512, 384), the same
		// rect Open presses.
		m.LoadSceneButtonX = m.LoadSceneButtonY = .45f;
		m.LoadSceneButtonW = m.LoadSceneButtonH = .1f;
		// Mode buttons are pressed at Y 0 with X 0.1 (Services), 0.2 (Fittings), 0.3 (Nav), 0.4
		// (Reset) and 0.5 (Demo); Architecture is pressed at X 0.
		m.Services_Mode_ButtonX = .1f;
		m.Fittings_Mode_ButtonX = .2f;
		m.Nav_Mode_ButtonX = m.Nav_Walk_Mode_ButtonX = m.Nav_Walk_Slow_ButtonX = m.Nav_Fly_Slow_ButtonX = .3f;
		m.Reset_ButtonX = m.Nav_Fly_Mode_ButtonX = m.Nav_Walk_Med_ButtonX = m.Nav_Fly_Med_ButtonX = .4f;
		m.Demo_ButtonX = m.Nav_Walk_Fast_ButtonX = m.Nav_Fly_Fast_ButtonX = .5f;
		// Walk and Fly open at Y 0.1; walk speeds sit at Y 0.2 and fly speeds at Y 0.9, each in
		// the slow, medium, fast columns 0.3, 0.4, 0.5.
		m.Nav_Walk_Mode_ButtonY = m.Nav_Fly_Mode_ButtonY = .1f;
		m.Nav_Walk_Slow_ButtonY = m.Nav_Walk_Med_ButtonY = m.Nav_Walk_Fast_ButtonY = .2f;
		m.Nav_Fly_Slow_ButtonY = m.Nav_Fly_Med_ButtonY = m.Nav_Fly_Fast_ButtonY = .9f;
		// Distinct speeds let the nav tests tell which button set fMovementSpeed: walk slow 1,
		// walk fast 3, fly slow 4, fly fast 6.
		m.Nav_Walk_Speed_Slow = 1;
		m.Nav_Walk_Speed_Fast = 3;
		m.Nav_Fly_Speed_Slow = 4;
		m.Nav_Fly_Speed_Fast = 6;
		m.SubMenuExitButtonX = m.SubMenuExitButtonY = .9f;
		m.Selection_Button_Icon_W = m.Selection_Button_Icon_H = .02f;
		m.Architecture_Tally_X_position = m.Services_Tally_X_position = m.Fittings_Tally_X_position = Columns;
		m.Architecture_Tally_Y_position = m.Services_Tally_Y_position = Rows(3);
		// Fittings have 13 rows against 3 for the other tallies; each state array is sized to its
		// object array.
		m.Fittings_Tally_Y_position = Rows(13);
		m.Architecture_Tally_Object_State = new int[3];
		m.Services_Tally_Object_State = new int[3];
		m.Fittings_Tally_Object_State = new int[13];
		m.Architecture_Objects = Objects("architecture", 3);
		m.Services_Objects = Objects("service", 3);
		m.Fittings_Objects = Objects("fitting", 13);
		// The menu drives the viewer through POVcameraController, so its messages land on the
		// Probe added to the same body.
		m.POVcameraController = c.gameObject;
		m.POVCamera = c.cameraObject.camera;
		m.DemoCamera = Add<Camera>("demo");
		m.EnableDisableTouchEnds = touchEnds;
		// One frame lets the load screen be drawn before the first assertion.
		Frames(1);
	}

	/// <summary>
	/// Press maps fractions to a GUI rect on a 1024 by 768 screen; Press(.45f, .45f, .1f) gives a
	/// rect at (460.8, 345.6) sized 102.4 by 76.8, whose centre (512, 384) ClickGUI flips to a
	/// bottom-left origin.
	/// </summary>
	static void Press(float x, float y, float size = .05f) { ClickGUI(new Rect(1024 * x, 768 * y, 1024 * size, 768 * size)); }

	/// <summary>
	/// Cell uses the 0.02 icon size, so Cell(3, 2) clicks the rect at X 0.4, Y 0.4.
	/// </summary>
	static void Cell(int column, int row) { Press(Columns[column], .3f + .05f * row, .02f); }

	/// <summary>
	/// True when any drawn entry has an image with this name.
	/// </summary>
	static bool Shows(string texture) { return GUI.drawn.Any(d => d.image != null && d.image.name == texture); }

	void Open() {
		Press(.45f, .45f, .1f);
		Frames(1);
	}

	[Fact]
	public void LoadScreenDisablesOrbitAndTouchUntilItsButtonOpensTheMenu() {
		Animation anim = Lift().animation;
		MessageButton call = Button(anim.GetComponent<LiftController>(), "request from ground floor");
		Menu(call.gameObject);
		// Before the menu opens only the load background and one entry without an image are drawn,
		// and orbit has been disabled.
		Assert.Equal(new[] { "LoadSceneBackground", null }, GUI.drawn.Select(d => d.image?.name));
		Assert.Equal("Disable Orbit", heard.got.Last());
		// The load screen holds back the call button's tap, so no lift clip starts.
		call.TouchEnd();
		Assert.False(anim.isPlaying);
		Open();
		Assert.True(Shows("MainMenu_Background"));
		Assert.Equal("Enable Orbit", heard.got.Last());
		// Once the menu is open the same tap reaches the lift and its ground-floor door opens.
		call.TouchEnd();
		Assert.True(anim.IsPlaying("Door0"));
	}

	[Fact]
	public void ModeButtonsOpenAndCloseTheirSubMenus() {
		Menu();
		Open();
		// Pressing a mode button a second time closes its panel.
		Press(0, 0);
		Frames(1);
		Assert.True(Shows("Architecture_Mode_Background"));
		Press(0, 0);
		Frames(1);
		Assert.False(Shows("Architecture_Mode_Background"));
		Press(.1f, 0);
		Frames(1);
		Assert.True(Shows("Services_Mode_Background"));
		// Opening Fittings while Services is open leaves only the Fittings panel drawn.
		Press(.2f, 0);
		Frames(1);
		Assert.Equal(new[] { "Fittings_Mode_Background" }, GUI.drawn.Where(d => d.image != null && d.image.name.Contains("Mode_Background")).Select(d => d.image.name));
		// The sub-menu exit button at (0.9, 0.9) closes the open panel.
		Press(.9f, .9f);
		Frames(1);
		Assert.False(Shows("Fittings_Mode_Background"));
		Press(.3f, 0);
		Frames(1);
		Assert.True(Shows("Nav_Mode_Background"));
	}

	[Fact]
	public void TallyButtonsFollowTheRowAndColumnRules() {
		Menu();
		Open();
		GameObject[] arch = m.Architecture_Objects, services = m.Services_Objects;
		Assert.False(arch[2].active || m.Fittings_Objects[12].active);
		// Press and Cell step two frames each, so the architecture panel is open before the cell
		// is clicked.
		Press(0, 0);
		// Column 1 sets all three rows to state 1, activates the hidden arch[2] and turns arch[1]
		// and arch[2] to Transparent/Specular.
		Cell(1, 0);
		Frames(1);
		Assert.Equal(new[] { 1, 1, 1 }, m.Architecture_Tally_Object_State);
		Assert.True(arch[2].active);
		Assert.All(arch.Skip(1), o => Assert.Equal("Transparent/Specular", o.renderer.materials[0].shader.name));
		// Column 3 on row 2 gives that row 3 and turns row 0 to -1, with arch[2] highlighted.
		Cell(3, 2);
		Frames(1);
		Assert.Equal(new[] { -1, 1, 3 }, m.Architecture_Tally_Object_State);
		Assert.True(arch[2].GetComponent<MaterialHighlighter>().HighlightOn);
		// Column 2 on row 1 deactivates arch[1]; column 4 then resets every row to 0 and brings
		// arch[1] back.
		Cell(2, 1);
		Frames(1);
		Assert.False(arch[1].active);
		Cell(4, 0);
		Frames(1);
		Assert.Equal(new[] { 0, 0, 0 }, m.Architecture_Tally_Object_State);
		Assert.True(arch[1].active);
		Assert.False(services.Any(o => o.active) || m.Fittings_Objects.Any(o => o.active));
		// In the Services tally column 4 on row 1 gives {-1, 4, 2}: services[1] shows, services[2]
		// hides and arch[1] is hidden too.
		Press(.1f, 0);
		Cell(4, 1);
		Frames(1);
		Assert.Equal(new[] { -1, 4, 2 }, m.Services_Tally_Object_State);
		Assert.True(services[1].active);
		Assert.False(services[2].active || arch[1].active);
		// Reset leaves architecture at {-1, 0, 0}, shows arch[1] with Diffuse again and all
		// services, and keeps arch[2] and fittings[12] hidden.
		Press(.4f, 0);
		Frames(1);
		Assert.Equal(new[] { -1, 0, 0 }, m.Architecture_Tally_Object_State);
		Assert.True(arch[1].active && services.All(o => o.active));
		Assert.False(arch[2].active || m.Fittings_Objects[12].active);
		Assert.Equal("Diffuse", arch[1].renderer.materials[0].shader.name);
	}

	[Fact]
	public void DemoSwapsTheDemoCameraForThePointOfView() {
		Menu();
		Open();
		// No extra frame is needed: the camera flags change within the click's own frames.
		Press(.5f, 0);
		Assert.True(m.DemoCamera.enabled);
		Assert.False(m.POVCamera.enabled);
		Press(.5f, 0);
		Assert.False(m.DemoCamera.enabled);
		Assert.True(m.POVCamera.enabled);
	}

	[Fact]
	public void NavWalkSpeedsSetTheControllerSpeedAndWalkIsSentEachFrame() {
		Menu();
		Open();
		Press(.3f, 0);
		// Walk opens the walk speed panel and a second press closes it.
		Press(.3f, .1f);
		Frames(1);
		Assert.True(Shows("Nav_Walk_Speed_Background"));
		Press(.3f, .1f);
		Frames(1);
		Assert.False(Shows("Nav_Walk_Speed_Background"));
		Press(.3f, .1f);
		// Fast walk sets speed 3 (Nav_Walk_Speed_Fast) and closes the panel.
		Press(.5f, .2f);
		Frames(1);
		Assert.Equal(3, c.fMovementSpeed);
		Assert.False(Shows("Nav_Walk_Speed_Background"));
		// Walk is then sent once per frame, so three frames add three.
		int walks = heard.got.Count(g => "Walk".Equals(g));
		Frames(3);
		Assert.Equal(walks + 3, heard.got.Count(g => "Walk".Equals(g)));
	}

	[Fact]
	public void FlyButtonSetsFlySpeedsAndFlightAndWalkBringsWalkingBack() {
		Menu();
		Open();
		Press(.3f, 0);
		// Fly sets fly slow speed 4 right away and opens the fly speed panel; fast fly at Y 0.9
		// sets 6.
		Press(.4f, .1f);
		Assert.Equal(4, c.fMovementSpeed);
		Frames(1);
		Assert.True(Shows("Nav_Fly_Speed_Background"));
		Press(.5f, .9f);
		Assert.Equal(6, c.fMovementSpeed);
		// Raised to height 4, the flying body keeps its height for a second.
		c.transform.position = new Vector3(0, 4, 0);
		Seconds(1);
		Assert.Equal(4, c.transform.position.y);
		Assert.Equal("Fly", heard.got.Last());
		// Walk sets walk slow speed 1 and the body falls back to its standing height 1 within 0.1.
		Press(.3f, .1f);
		Assert.Equal(1, c.fMovementSpeed);
		Seconds(1);
		Assert.Equal(1, c.transform.position.y, 0.1f);
	}

	[Fact]
	public void WallIconsHideAndShowWallsAndWallEightRulesWallZero() {
		WallToggler t = Add<WallToggler>("walls");
		// Nine walls, each icon named after its wall, icons at X 0.1 * i along Y 0, all starting
		// with wallOn false.
		t.walls = Enumerable.Range(0, 9).Select(i => Make("wall" + i)).ToArray();
		t.icon = t.walls.Select(w => w.name).ToArray();
		t.iconX = Enumerable.Range(0, 9).Select(i => .1f * i).ToArray();
		t.iconY = new float[9];
		t.iconW = t.iconH = .05f;
		t.wallOn = new bool[9];
		Frames(1);
		Assert.False(t.walls[0].active);
		// The icon of wall 3 is the fourth drawn entry; its style shows whether wall 3 is active.
		Assert.Equal("active", GUI.drawn[3].style);
		Press(.3f, 0);
		Frames(1);
		Assert.False(t.walls[3].active);
		Assert.Equal("inactive", GUI.drawn[3].style);
		Press(.3f, 0);
		Assert.True(t.walls[3].active);
		// Icon 8 toggles wall 0 rather than wall 8.
		Press(.8f, 0);
		Assert.True(t.walls[0].active);
		Press(.8f, 0);
		Assert.False(t.walls[0].active);
	}
}
