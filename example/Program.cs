/*
 * The start: builds one scene from the scripts in src/, wired as their fields say, and runs
 * the stand-in engine's frame loop (frames of 1/30 s) on commands read from standard input, one a
 * line. Textures, clips and meshes are blank placeholders with a name and a size or length.
 *
 * Usage: dotnet run --project example -- http://127.0.0.1:8080/
 * where the address is the replacement chat and music server (stubs/ChatServer).
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program {
	/// <summary>
	/// One frame lasts 1/30 s, and Frame also sleeps (int)(Dt * 1000) = 33 ms, so the scene runs at
	/// roughly real pace.
	/// </summary>
	const float Dt = 1 / 30f;
	/// <summary>
	/// Printed once at start, and again for any line whose command is unknown or whose arguments
	/// fail the guards in Run.
	/// </summary>
	const string Usage = "commands: tap X Y | click X Y | move X Y | drag DX DY | scroll V | key NAME | type TEXT | wait SECONDS | screen | objects | quit";

	/// <summary>
	/// Takes exactly one argument; any other count prints usage and exits with 2. The loop ends
	/// either when Run returns false, after it has already called Quit, or at end of input, where
	/// Quit is called below, so Quit runs once on either path.
	/// </summary>
	static int Main(string[] args) {
		if (args.Length != 1) {
			Console.Error.WriteLine("usage: Example SERVER_URL, for example http://127.0.0.1:8080/");
			return 2;
		}
		// Trailing slashes are trimmed and one is added back, so a base given with none, one or
		// several ends with exactly one before names such as unitychat/ are appended.
		Build(args[0].TrimEnd('/') + "/");
		// One frame is stepped before the first command is read, so the built scene has been
		// updated once before any input arrives.
		Frame();
		Console.WriteLine("The scene is running. " + Usage);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Run(line.Trim())) return 0;
		Quit();
		return 0;
	}

	/// <summary>
	/// Creates a named object and sets its position to x, y, z before the optional parent is
	/// attached; a null parent leaves it at the root.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// A blank texture whose only traits are its name and size; the GUI code reads width and height
	/// from these to lay out its bar, hints and panels.
	/// </summary>
	static Texture2D Tex(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }

	/// <summary>
	/// Adds a Renderer with a single material on the Diffuse shader; used for the architecture,
	/// services and fittings objects and the water feature.
	/// </summary>
	static Renderer Painted(GameObject go) {
		Renderer r = go.AddComponent<Renderer>();
		r.materials = new[] { new Material(Shader.Find("Diffuse")) };
		return r;
	}

	// A box in front of the viewer's start: columns -2..2 from the left, rows 0..2 from the floor.
	static GameObject Slot(int column, int row, string name, bool tap = true) {
		// Column c maps to x = c - 2 and row r to y = 0.6 + r, all at z = 5; for example Slot(3,
		// 2) sits at (1, 2.6, 5).
		GameObject go = Make(name, column - 2, 0.6f + row, 5);
		// A 0.8 box leaves a 0.2 gap between neighbouring slots, which are 1 apart on both axes.
		go.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.8f);
		// With tap false the slot gets no OBREVIO_DisableTapClick, so the notice and plant slots
		// can take other handlers instead.
		if (tap) go.AddComponent<OBREVIO_DisableTapClick>();
		return go;
	}

	/// <summary>
	/// Builds the whole scene in one pass; objects are only created and wired here, and no frame
	/// runs until Main steps the first one.
	/// </summary>
	static void Build(string server) {
		// A fixed 1024 x 768 screen; the GUI centres its 980-wide panels at (1024 - 980) / 2 = 22
		// pixels from the left.
		Screen.width = 1024;
		Screen.height = 768;
		Texture2D black = Tex("black", 4, 4);

		// The viewer: a character controller on a box floor, its camera and look scripts.
		Make("floor", 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
		// The camera is made a child of the player and placed 0.6 above it.
		GameObject player = Make("player", 0, 1, -2);
		player.AddComponent<CharacterController>();
		GameObject cam = Make("camera", 0, 1.6f, -2, player.transform);
		cam.AddComponent<Camera>();
		cam.AddComponent<OBREVIO_SetupCullingDistances>();
		cam.AddComponent<OBREVIO_HighLightObjects>().highlightMaterial = new Material(Shader.Find("Outline"));
		// look1 sits on the player set to MouseX and look2 on the camera set to MouseY, so
		// horizontal and vertical look are split between the two objects.
		OBREVIO_Camera_Controller controller = player.AddComponent<OBREVIO_Camera_Controller>();
		controller.cameraObject = cam;
		controller.look1 = player.AddComponent<OBREVIO_MouseTouchLook>();
		controller.look1.axes = OBREVIO_MouseTouchLook.RotationAxes.MouseX;
		controller.look2 = cam.AddComponent<OBREVIO_MouseTouchLook>();
		controller.look2.axes = OBREVIO_MouseTouchLook.RotationAxes.MouseY;
		controller.TapMarkerObject = Make("tap marker", 0, 0, 0);
		Make("viewer shadow", 0, 0, 0).AddComponent<FollowTransform>().targetTransform = player.transform;
		// A 2 x 2 x 2 trigger box at the player's start position, wired to the player and to a
		// target at (0, 1, 0).
		OBREVIO_TriggerWalkToTarget entrance = Make("entrance trigger", 0, 1, -2).AddComponent<OBREVIO_TriggerWalkToTarget>();
		BoxCollider entranceBox = entrance.gameObject.AddComponent<BoxCollider>();
		entranceBox.size = new Vector3(2, 2, 2);
		entranceBox.isTrigger = true;
		entrance.MainCameraController = player;
		entrance.Target = Make("entrance target", 0, 1, 0);

		// The stand's GUI with its music tracks.
		GameObject guiObject = Make("stand GUI", 0, 0, 0);
		guiObject.AddComponent<AudioSource>();
		PeldeVel_GUI_Controller gui = guiObject.AddComponent<PeldeVel_GUI_Controller>();
		// Fills every public Texture field by name: names containing Panel get 980 x 320, names
		// starting with nav get 300 x 60, all others 32 x 28. So chatPanelTexture and
		// helpPanelAboutTexture are 980 x 320, navWalkWeb is 300 x 60 and logoTexture is 32 x 28.
		foreach (var f in typeof(PeldeVel_GUI_Controller).GetFields().Where(f => f.FieldType == typeof(Texture)))
			f.SetValue(gui, f.Name.Contains("Panel") ? Tex(f.Name, 980, 320) : f.Name.StartsWith("nav") ? Tex(f.Name, 300, 60) : Tex(f.Name, 32, 28));
		gui.musicTrack1 = new AudioClip("Windswept", 180);
		gui.musicTrack2 = new AudioClip("Deliberate Thought", 180);
		gui.musicTrack3 = new AudioClip("Cold Funk", 180);
		// The GUI appends its endpoint names, such as GetMessages.aspx, to this base.
		gui.chatBaseURL = server + "unitychat/";
		gui.LordaTraCameraControlObject = player;
		gui.CameraObject = cam;
		// The chained assignment gives the same GUI object to the controller and to both look
		// scripts.
		controller.PeldeVel_GuiController = controller.look1.PeldeVel_GuiController = controller.look2.PeldeVel_GuiController = guiObject;
		OBREVIO_StreamBackgroundMusicFromWWW music = Make("music", 0, 0, 0).AddComponent<OBREVIO_StreamBackgroundMusicFromWWW>();
		// Spaces in the file names are escaped as %20; the three URLs follow the order of the
		// GUI's three tracks.
		music.sAudioTrackURLs = new[] { server + "Windswept.ogg", server + "Deliberate%20Thought.ogg", server + "Cold%20Funk.ogg" };

		// The lift, with its call and order buttons on the bottom row.
		Animation liftAnim = Make("lift", 4, 1, 8).AddComponent<Animation>();
		liftAnim.AddClip("LiftUp", 3);
		foreach (string clip in new[] { "LiftDoor", "Door0", "Door1" }) liftAnim.AddClip(clip, 1.5f);
		// The controller sits on the same object as the Animation and names that object as Lift;
		// its clip names match the ones just added.
		LiftController lift = liftAnim.gameObject.AddComponent<LiftController>();
		lift.Lift = lift.gameObject;
		lift.LiftBodyAnim = new[] { "LiftUp" };
		lift.LiftBodyDoorAnim = "LiftDoor";
		lift.LiftFloorDoorAnim = new[] { "Door0", "Door1" };
		lift.CountdownPeriod = 5;
		// Each message becomes one bottom-row button whose column is its index, so the four fill
		// columns 0 to 3; each holds its text and points at the lift object. The array is handed
		// to the menu further down.
		string[] messages = { "request from ground floor", "request from 1st floor", "ordered 1st floor", "ordered ground floor" };
		GameObject[] buttons = messages.Select((m, i) => {
			MessageButton b = Slot(i, 0, "lift button: " + m).AddComponent<MessageButton>();
			b.Controller = lift.gameObject;
			b.message = m;
			return b.gameObject;
		}).ToArray();

		// The main menu and its objects, cameras and lift buttons.
		MainMenuController menu = Make("main menu", 0, 0, 0).AddComponent<MainMenuController>();
		// Every Texture field of the menu gets a 64 x 64 texture.
		foreach (var f in typeof(MainMenuController).GetFields().Where(f => f.FieldType == typeof(Texture))) f.SetValue(menu, Tex(f.Name, 64, 64));
		menu.LoadSceneButtonX = .4f;
		menu.LoadSceneButtonY = .6f;
		menu.LoadSceneButtonW = .2f;
		menu.LoadSceneButtonH = .1f;
		menu.MainMenu_ButtonW = .08f;
		menu.MainMenu_ButtonH = .05f;
		menu.Architecture_Mode_ButtonX = .01f;
		menu.Services_Mode_ButtonX = .1f;
		menu.Fittings_Mode_ButtonX = .19f;
		// The main row sits at Y .06, walk and fly at .12 and both speed rows at .18, in columns
		// .28, .37 and .46, which are .09 apart.
		menu.Nav_Mode_ButtonX = menu.Nav_Walk_Mode_ButtonX = menu.Nav_Walk_Slow_ButtonX = menu.Nav_Fly_Slow_ButtonX = .28f;
		menu.Reset_ButtonX = menu.Nav_Fly_Mode_ButtonX = menu.Nav_Walk_Med_ButtonX = menu.Nav_Fly_Med_ButtonX = .37f;
		menu.Demo_ButtonX = menu.Nav_Walk_Fast_ButtonX = menu.Nav_Fly_Fast_ButtonX = .46f;
		menu.Architecture_Mode_ButtonY = menu.Services_Mode_ButtonY = menu.Fittings_Mode_ButtonY = menu.Nav_Mode_ButtonY = menu.Reset_ButtonY = menu.Demo_ButtonY = .06f;
		menu.Nav_Walk_Mode_ButtonY = menu.Nav_Fly_Mode_ButtonY = .12f;
		menu.Nav_Walk_Slow_ButtonY = menu.Nav_Walk_Med_ButtonY = menu.Nav_Walk_Fast_ButtonY = .18f;
		menu.Nav_Fly_Slow_ButtonY = menu.Nav_Fly_Med_ButtonY = menu.Nav_Fly_Fast_ButtonY = .18f;
		// Walk speeds .75, 1.5, 3 and fly speeds 1.5, 3, 6 each double from one step to the next.
		menu.Nav_Walk_Speed_Slow = .75f;
		menu.Nav_Walk_Speed_Med = 1.5f;
		menu.Nav_Walk_Speed_Fast = 3;
		menu.Nav_Fly_Speed_Slow = 1.5f;
		menu.Nav_Fly_Speed_Med = 3;
		menu.Nav_Fly_Speed_Fast = 6;
		menu.SubMenuExitButtonX = .9f;
		menu.SubMenuExitButtonY = .06f;
		menu.SubMenuExitButtonW = menu.SubMenuExitButtonH = .05f;
		menu.Selection_Button_Icon_W = menu.Selection_Button_Icon_H = .03f;
		// One array instance is shared by all three tally X fields, since arrays are references,
		// so changing an element through one field changes it for the others; the same holds for
		// the two Y fields assigned together below.
		menu.Architecture_Tally_X_position = menu.Services_Tally_X_position = menu.Fittings_Tally_X_position = new[] { .01f, .045f, .08f, .115f, .15f };
		string[] architecture = { "roof", "outer walls", "interior" }, services = { "lighting", "ventilation", "plumbing" };
		menu.Architecture_Tally_Y_position = menu.Services_Tally_Y_position = new[] { .2f, .25f, .3f };
		// Thirteen rows from .2 in steps of .05; the last, i = 12, sits at .2 + .6 = .8.
		menu.Fittings_Tally_Y_position = Enumerable.Range(0, 13).Select(i => .2f + .05f * i).ToArray();
		// Each state array has one entry per object in its group: 3, 3 and 13.
		menu.Architecture_Tally_Object_State = new int[3];
		menu.Services_Tally_Object_State = new int[3];
		menu.Fittings_Tally_Object_State = new int[13];
		// Only the architecture objects get a MaterialHighlighter, set to yellow with a duration
		// of 1.
		menu.Architecture_Objects = architecture.Select(n => {
			GameObject go = Make(n, 0, 0, 0);
			Painted(go);
			MaterialHighlighter h = go.AddComponent<MaterialHighlighter>();
			h.highlightcolour = new Color(1, 1, 0);
			h.duration = 1;
			return go;
		}).ToArray();
		menu.Services_Objects = services.Select(n => Painted(Make(n, 0, 0, 0)).gameObject).ToArray();
		menu.Fittings_Objects = Enumerable.Range(0, 13).Select(i => Painted(Make("fitting " + i, 0, 0, 0)).gameObject).ToArray();
		menu.POVcameraController = player;
		// The Camera component that was added to the camera object.
		menu.POVCamera = cam.camera;
		// The demo camera sits 6 up and 8 back, pitched 30 degrees about X.
		GameObject demo = Make("demo camera", 0, 6, -8);
		demo.transform.rotation = Quaternion.Euler(30, 0, 0);
		menu.DemoCamera = demo.AddComponent<Camera>();
		demo.AddComponent<PeldeVel_SetupCullingDistances>();
		demo.AddComponent<PeldeVel_MouseTouchLook>();
		menu.EnableDisableTouchEnds = buttons;

		// The wall toggles along the bottom of the screen.
		WallToggler walls = Make("wall toggles", 0, 0, 0).AddComponent<WallToggler>();
		// A skin with two custom styles named active and inactive.
		walls.skin = new GUISkin { customStyles = new[] { new GUIStyle { name = "active" }, new GUIStyle { name = "inactive" } } };
		// Nine walls with matching icon labels W0 to W8. Their X runs from .3 to .3 + .06 * 8 =
		// .78, all at Y .93, and wallOn starts all false.
		walls.walls = Enumerable.Range(0, 9).Select(i => Make("wall " + i, 0, 0, 0)).ToArray();
		walls.icon = Enumerable.Range(0, 9).Select(i => "W" + i).ToArray();
		walls.iconX = Enumerable.Range(0, 9).Select(i => .3f + .06f * i).ToArray();
		walls.iconY = Enumerable.Repeat(.93f, 9).ToArray();
		walls.iconW = walls.iconH = .05f;
		walls.wallOn = new bool[9];

		// The objects that answer a tap, on the top and middle rows.
		AudioSource bell = Slot(0, 2, "bell").AddComponent<AudioSource>();
		bell.clip = new AudioClip("bell", 2);
		bell.gameObject.AddComponent<OBREVIO_ClickToPlayAudio>();
		AudioSource radio = Slot(1, 2, "radio").AddComponent<AudioSource>();
		radio.clip = new AudioClip("radio", 0);
		radio.gameObject.AddComponent<OBREVIO_ClickToToggleAudio>();
		GameObject fountain = Slot(2, 2, "fountain");
		// The spray is a child of the fountain, placed above it at y 3.2.
		GameObject spray = Make("fountain spray", 0, 3.2f, 5, fountain.transform);
		spray.AddComponent<ParticleEmitter>();
		fountain.AddComponent<OBREVIO_ClickToToggleParticleSystem>().objectWithParticles = spray;
		// The brochure holds a function name and a parameter to pass to it.
		OBREVIO_CallJavascript brochure = Slot(3, 2, "brochure").AddComponent<OBREVIO_CallJavascript>();
		brochure.JavascriptFunction = "showBrochure";
		brochure.JavascriptParameter = "stand1";
		Slot(4, 2, "website").AddComponent<OBREVIO_OpenURL>().URL = "http://www.melmedex.example/stand1";
		Slot(0, 1, "book").AddComponent<OBREVIO_SelectObjectAndHighlight>();
		// The door slot is re-parented under the cabinet after Slot has placed it. Both objects
		// carry a clip named open, and the door's PlayAnimation names that clip.
		GameObject cabinet = Make("cabinet", -1, 1.6f, 5.6f);
		cabinet.AddComponent<Animation>().AddClip("open", 1);
		GameObject door = Slot(1, 1, "cabinet door");
		door.transform.parent = cabinet.transform;
		door.AddComponent<Animation>().AddClip("open", 1);
		door.AddComponent<OBREVIO_PlayAnimation>().anim = "open";
		// The info skin supplies styles named title and text.
		OBREVIO_InfoShadow boiler = Slot(2, 1, "boiler").AddComponent<OBREVIO_InfoShadow>();
		boiler.customSkin = new GUISkin { customStyles = new[] { new GUIStyle { name = "title" }, new GUIStyle { name = "text" } } };
		boiler.infoTitle = "Boiler";
		boiler.infoText = "A condensing boiler heats the whole building.";
		// The chair preview links the player, a separate preview camera and the GUI object.
		OBREVIO_ProductPreview chair = Slot(3, 1, "chair").AddComponent<OBREVIO_ProductPreview>();
		chair.MainCameraController = player;
		GameObject preview = Make("preview camera", 1, 1.6f, 2.5f);
		preview.AddComponent<Camera>();
		preview.AddComponent<SetupCullingDistances>();
		chair.PreviewCameraController = preview;
		chair.GuiController = guiObject;
		GameObject marker = Make("chair marker", 1, 2.2f, 5);
		marker.AddComponent<ParticleEmitter>();
		marker.AddComponent<OBREVIO_InteractionMarker_Controller>();
		// Created with new GameObject rather than Make, then registered in Resources under a path
		// so it can be looked up by that name.
		GameObject crossFade = new GameObject("crossfade");
		crossFade.AddComponent<OBREVIO_CrossFadeScene>().theTexture = black;
		Resources.Add("MelmeDex/PeldeVel-CrossFadeScene", crossFade);

		// The objects that answer the mouse.
		GameObject notice = Slot(4, 1, "notice", false);
		notice.AddComponent<PeldeVel_DisableTapClick>();
		PeldeVel_InfoShadow noticeInfo = notice.AddComponent<PeldeVel_InfoShadow>();
		noticeInfo.infoTitle = "Opening hours";
		noticeInfo.infoText = "9:00 to 17:00, every day of the fair.";
		notice.AddComponent<PeldeVel_InteractiveObject>().infoText = "Notice board";
		GameObject plant = Slot(4, 0, "plant", false);
		plant.AddComponent<OBREVIO_HoverText>().infoText = "Olive tree";
		plant.AddComponent<OBREVIO_HighLightOnMouseHover>();
		// The plant and its child pot each carry a named mesh; the pot sits at (2, 0.3, 5) under
		// the plant.
		plant.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "plant" };
		Make("pot", 2, 0.3f, 5, plant.transform).AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "pot" };

		// What moves by itself, the plug-in objects and the fades over everything.
		Make("turntable logo", -3, 3.5f, 6).AddComponent<OBREVIO_RotateObject_YAxis>();
		Make("stand sign", 3, 3.5f, 6).AddComponent<PeldeVel_RotateObject_YAxis>();
		GameObject water = Make("water feature", 0, 3.5f, 6);
		Painted(water);
		water.AddComponent<OBREVIO_AnimatedUVs>();
		GameObject plugins = Make("plugins", 0, 0, 0);
		plugins.AddComponent<EtceteraManager>();
		plugins.AddComponent<EtceteraEventListener>();
		// The two fades share the black 4 x 4 texture made at the start of Build.
		Make("fade in", 0, 0, 0).AddComponent<OBREVIO_FadeInScene>().theTexture = black;
		Make("fade in 2", 0, 0, 0).AddComponent<PeldeVel_FadeInScene>().theTexture = black;
	}

	static void Frame() {
		// Advances the scene by one Dt, then sleeps about 33 ms so commands play out at roughly
		// real pace.
		Host.Step(Dt);
		Thread.Sleep((int)(Dt * 1000));
	}

	/// <summary>
	/// Runs ceil(seconds / Dt - 0.001) frames. The 0.001 absorbs float error, so wait 1 gives 30
	/// frames rather than 31 and 0.5 s gives 15; zero or negative seconds run no frame.
	/// </summary>
	static void Frames(float seconds) { for (int i = 0; i < Math.Ceiling(seconds / Dt - 1e-3); i++) Frame(); }

	static float[] Numbers(string text, int count) {
		// Splits on spaces, dropping empties, and parses each word in the invariant culture so a
		// dot is always the decimal point. Any bad word, or a word count other than count, gives
		// null; empty text gives zero words and so null for any positive count.
		string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = new float[words.Length];
		for (int i = 0; i < words.Length; i++)
			if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return null;
		return words.Length == count ? numbers : null;
	}

	// Runs one command; false when it is quit.
	static bool Run(string line) {
		// Splits off only the command word, so rest keeps its inner spaces for type.
		string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = words.Length > 1 ? words[1] : string.Empty;
		// Both parses are tried up front and each case guard uses the one it needs; a failed guard
		// drops to default and prints usage. For example, drag 5 -3 gives two = {5, -3} and one =
		// null.
		float[] two = Numbers(rest, 2), one = Numbers(rest, 1);
		KeyCode key;
		switch (words[0]) {
		case "tap" when two != null:
			// A tap is a touch with id 1 that begins in one frame and ends in the next; the touch
			// list is then emptied, so the frame after the switch runs with no touch.
			Input.SetTouches(new Touch(1, new Vector2(two[0], two[1]), TouchPhase.Began));
			Frame();
			Input.SetTouches(new Touch(1, new Vector2(two[0], two[1]), TouchPhase.Ended));
			Frame();
			Input.SetTouches();
			break;
		case "click" when two != null:
			// Moves the pointer, holds Fire1 for one frame and releases it for the next.
			Input.mousePosition = new Vector3(two[0], two[1], 0);
			Input.SetButton("Fire1", true);
			Frame();
			Input.SetButton("Fire1", false);
			Frame();
			break;
		case "move" when two != null:
			// Only moves the pointer; the shared frame after the switch runs with the new
			// position.
			Input.mousePosition = new Vector3(two[0], two[1], 0);
			break;
		case "drag" when two != null:
			// Holds Fire1 with the given mouse axis deltas for one frame, then zeroes them and
			// releases the button.
			Input.SetButton("Fire1", true);
			Input.SetAxis("Mouse X", two[0]);
			Input.SetAxis("Mouse Y", two[1]);
			Frame();
			Input.SetAxis("Mouse X", 0);
			Input.SetAxis("Mouse Y", 0);
			Input.SetButton("Fire1", false);
			Frame();
			break;
		case "scroll" when one != null:
			// The scroll value lasts one frame and is zeroed before the frame after the switch.
			Input.SetAxis("Mouse ScrollWheel", one[0]);
			Frame();
			Input.SetAxis("Mouse ScrollWheel", 0);
			break;
		// Enum.TryParse ignores case, so key escape and key Escape both work; numeric text also
		// parses to a KeyCode value.
		case "key" when Enum.TryParse(rest, true, out key):
			Input.SetKey(key, true);
			Frame();
			Input.SetKey(key, false);
			break;
		case "type" when rest.Length > 0:
			// inputString is set but not cleared here, so the frame after the switch sees the
			// text.
			Input.inputString = rest;
			break;
		case "wait" when one != null:
			// wait, screen and objects return early and so skip the extra frame after the switch.
			Frames(one[0]);
			return true;
		case "screen":
			foreach (Drawn d in GUI.drawn) Console.WriteLine(d);
			return true;
		case "objects":
			// One tab-separated line per object: name, active state and position.
			foreach (GameObject go in Host.sceneObjects)
				Console.WriteLine(go.name + "\t" + (go.active ? "active" : "inactive") + "\t" + go.transform.position);
			return true;
		case "quit":
			Quit();
			return false;
		default:
			Console.WriteLine(Usage);
			return true;
		}
		// Every command that breaks out of the switch ends with one more frame, so a tap takes
		// three frames in all.
		Frame();
		return true;
	}

	// Sends OnApplicationQuit, then gives the logout request half a second to go out.
	static void Quit() {
		Host.Quit();
		// Half a second is 15 frames of 1/30 s.
		Frames(0.5f);
	}
}
