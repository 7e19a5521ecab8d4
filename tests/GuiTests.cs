/*
 * Xunit tests that drive the stand GUI controller against a local chat server started on port 0
 * for each test with three blank music files. They click textures and panel rects, then wait for
 * server requests and drawn text. Dispose stops the server and deletes the temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuiTests : Helper, IDisposable {
	readonly string music = Directory.CreateTempSubdirectory().FullName;
	readonly ChatServer.Server server;

	public GuiTests() {
		foreach (string track in new[] { "a.ogg", "b.ogg", "c.ogg" }) File.WriteAllText(Path.Combine(music, track), "blank");
		server = ChatServer.Server.Start(0, music);
	}

	public void Dispose() {
		server.Stop();
		Directory.Delete(music, true);
	}

	/// <summary>The stand's GUI object with its AudioSource, textures named after their fields
	/// (panels 980 by 320, the rest 32 by 28) and three music tracks.</summary>
	static PeldeVel_GUI_Controller Gui(string chatBaseURL, GameObject cameraControl) {
		GameObject go = Make("gui");
		go.AddComponent<AudioSource>();
		PeldeVel_GUI_Controller g = go.AddComponent<PeldeVel_GUI_Controller>();
		foreach (var f in typeof(PeldeVel_GUI_Controller).GetFields().Where(f => f.FieldType == typeof(Texture)))
			f.SetValue(g, f.Name.Contains("Panel") ? Tex(f.Name, 980, 320) : Tex(f.Name, 32, 28));
		g.musicTrack1 = new AudioClip("track1", 60);
		g.musicTrack2 = new AudioClip("track2", 60);
		g.musicTrack3 = new AudioClip("track3", 60);
		g.chatBaseURL = chatBaseURL;
		g.LordaTraCameraControlObject = cameraControl;
		return g;
	}

	/// <summary>Clicks the first button drawn with the named texture.</summary>
	static void ClickImage(string texture) { ClickGUI(GUI.drawn.First(d => d.kind == "Button" && d.image != null && d.image.name == texture).rect); }

	PeldeVel_GUI_Controller Stand(GameObject cameraControl = null) {
		// Points the controller at the server's unitychat path. It sets UpdateInterval to 1, which
		// the fetch test relies on for its count of GetMessages requests.
		PeldeVel_GUI_Controller g = Gui(server.Url + "unitychat/", cameraControl ?? Make("camera control"));
		g.UpdateInterval = 1;
		return g;
	}

	/// <summary>
	/// Coordinates are relative to the panel's corner at 22, 40, so Panel(915, 81) clicks the rect
	/// that starts at 937, 121.
	/// </summary>
	static void Panel(float x, float y, float w = 21, float h = 21) { ClickGUI(new Rect(22 + x, 40 + y, w, h)); }

	static bool Shows(string text) { return GUI.drawn.Any(d => d.text == text); }

	static void Type(string current, string text) {
		ClickGUI(GUI.drawn.First(d => d.kind == "TextField" && d.text == current).rect);
		// Backspaces erase the shown text before typing, so a field showing Email Address gets 13
		// of them before the new text.
		Input.inputString = new string('\b', current.Length) + text;
		Frames(1);
	}

	static void SignedIn() {
		Frames(1);
		ClickImage("chatTexture");
		// Signing in counts as done once the user name Visitor1 is drawn.
		Assert.True(Until(() => Shows("Visitor1")));
	}

	/// <summary>
	/// Counts recorded requests whose text contains the page, holding a lock on the server object
	/// while reading.
	/// </summary>
	int Count(string page) { lock (server) return server.Requests.Count(r => r.Contains(page)); }

	[Fact]
	public void StartGetsAUserAndPlaysTrackOneAndWithoutOneNothingIsSent() {
		PeldeVel_GUI_Controller g = Stand();
		Frames(1);
		Assert.True(g.audio.isPlaying);
		Assert.Equal("track1", g.audio.clip.name);
		ClickImage("chatTexture");
		// The user name is drawn 430 into the panel, which is x 452 on screen.
		Assert.True(Until(() => GUI.drawn.Any(d => d.text == "Visitor1" && d.rect.x == 22 + 430)));

		Host.Reset();
		// The URL is replaced before any frame runs, so the controller asks nochat for its user.
		// After that one request and a pause for the answer, the chat, document and meeting
		// buttons must send nothing.
		Stand().chatBaseURL = server.Url + "nochat/";
		Until(() => Count("nochat/GetNewUser") == 1);
		System.Threading.Thread.Sleep(200);
		Frames(1);
		ClickImage("chatTexture");
		Type("", "hi");
		Panel(360, 279, 32, 28);
		Panel(915, 81, 32, 28);
		Panel(915, 270, 32, 28);
		Seconds(0.5f);
		Assert.Equal(0, Count("SendMessage") + Count("DocumentRequest") + Count("SendMeetingRequest"));
	}

	[Fact]
	public void TopBarMutesAndOpensOnePanelAtATime() {
		OBREVIO_Camera_Controller c = Viewer(null);
		Stand(c.gameObject);
		Frames(1);
		ClickImage("audioTexture");
		Frames(1);
		Assert.Equal(0, AudioListener.volume);
		ClickImage("audioOffTexture");
		Assert.Equal(1, AudioListener.volume);
		ClickImage("chatTexture");
		// Opening a panel also sets guiOn on the camera controller passed in as
		// LordaTraCameraControlObject.
		Assert.True(Shows(null) && GUI.drawn.Any(d => d.kind == "Area" && d.image.name == "chatPanelTexture"));
		Assert.True(c.guiOn);
		ClickImage("settingsTexture");
		// Settings replaces the chat panel, so only one imaged area is drawn. Pressing it again
		// closes every panel and clears guiOn.
		Assert.Equal(new[] { "settingsPanelTexture" }, GUI.drawn.Where(d => d.kind == "Area" && d.image != null).Select(d => d.image.name));
		ClickImage("settingsTexture");
		Frames(1);
		Assert.False(GUI.drawn.Any(d => d.kind == "Area" && d.image != null) || c.guiOn);
		ClickImage("helpTexture");
		Assert.Contains(GUI.drawn, d => d.kind == "Area" && d.image.name == "webhelpPanelTexture");
		ClickImage("hideTexture");
		Frames(1);
		Assert.False(GUI.drawn.Any(d => d.kind == "Area" && d.image != null) || c.guiOn);
	}

	[Fact]
	public void ChatFetchesEveryIntervalAndSendsTheTypedMessage() {
		Stand();
		SignedIn();
		Assert.True(Until(() => GUI.drawn.Count(d => d.text == "Visitor1") == 2));
		int fetched = Count("GetMessages");
		Seconds(3);
		// With UpdateInterval 1, three seconds give at least two more GetMessages requests.
		Assert.True(Until(() => Count("GetMessages") >= fetched + 2));
		Type("", "Is the stand open?");
		Panel(360, 279, 32, 28);
		Assert.True(Until(() => Shows("Visitor1: Is the stand open?")));
		Assert.Contains(GUI.drawn, d => d.kind == "TextField" && d.text == "");
	}

	[Fact]
	public void DocumentAndMeetingRequestsShowTheTick() {
		Stand();
		SignedIn();
		Type("Email Address", "jo@x.example");
		Panel(915, 81, 32, 28);
		Assert.True(Until(() => Shows("Debug [Document request 1 for jo@x.example recorded]")));
		// Each tick lines up with its button: y 121 is 40 plus 81, and y 310 is 40 plus 270.
		Assert.Contains(GUI.drawn, d => d.image != null && d.image.name == "sentTickTexture" && d.rect.y == 121);
		Type("Name", "Ann");
		Type("Job Title", "Buyer");
		Type("Contact Number", "555");
		Panel(915, 270, 32, 28);
		Assert.True(Until(() => GUI.drawn.Any(d => d.image != null && d.image.name == "sentTickTexture" && d.rect.y == 310)));
		// The email is sent escaped, with @ as %40.
		Assert.Equal(1, Count("SendMeetingRequest.aspx StandID=1&Email=jo%40x.example&Name=Ann&Job=Buyer&Contact=555"));
		ClickImage("chatTexture");
		ClickImage("chatTexture");
		// Closing and reopening chat clears both ticks, and the document can then be requested
		// again.
		Assert.DoesNotContain(GUI.drawn, d => d.image != null && d.image.name == "sentTickTexture");
		Panel(915, 81, 32, 28);
		Assert.True(Until(() => GUI.drawn.Any(d => d.image != null && d.image.name == "sentTickTexture" && d.rect.y == 121)));
	}

	[Fact]
	public void SettingsReachMusicSoundEffectsAndQuality() {
		AudioSource fx = Add<AudioSource>("bell");
		fx.clip = new AudioClip("bell", 60);
		PeldeVel_GUI_Controller g = Stand();
		Frames(1);
		ClickImage("settingsTexture");
		Panel(115, 90, 75, 23);
		Assert.False(g.audio.isPlaying);
		Panel(115, 90, 75, 23);
		Assert.True(g.audio.isPlaying);
		// The rect is the first half of the 273-wide slider. Its centre lies a quarter of the way
		// along, matching the expected volume of 0.25.
		ClickGUI(new Rect(22 + 215, 40 + 95, 273 / 2f, 30));
		Assert.Equal(0.25f, g.audio.volume, 2);
		Panel(265, 140);
		Assert.Equal("track2", g.audio.clip.name);
		fx.Play();
		Panel(115, 210, 75, 23);
		// The sound-effects button switches off the bell's source, which stops it, but leaves the
		// GUI's own music source enabled.
		Assert.False(fx.enabled || fx.isPlaying);
		Assert.True(g.audio.enabled);
		Panel(215, 215, 273, 30);
		// The full-width rect's centre is half way along the effects slider, giving volume 0.5,
		// while the music stays at 0.25.
		Assert.Equal(0.5f, fx.volume, 2);
		Assert.Equal(0.25f, g.audio.volume, 2);
		Panel(655, 85);
		// The three quality buttons, 50 apart, select Fast, Good and Fantastic from left to right.
		Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
		Panel(755, 85);
		Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
		Panel(705, 85);
		Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
	}

	[Fact]
	public void HelpOpensContactAndAboutLinks() {
		Stand();
		Frames(1);
		ClickImage("helpTexture");
		Panel(799, 172, 159, 42);
		Panel(72, 135, 282, 31);
		Panel(72, 175, 282, 31);
		Panel(72, 215, 282, 31);
		Panel(799, 243, 159, 42);
		Panel(290, 200, 160, 31);
		// Six clicks on the help panel leave exactly these four calls in this order: phone, email,
		// and the site twice.
		Assert.Equal(new[] { "tel:+441632960000", "mailto:info@melmedex.example", "http://www.melmedex.example", "http://www.melmedex.example" }, Application.calls);
	}

	[Fact]
	public void NavHintsFollowTheTapAndTheLookDragUntilOrbitIsDisabled() {
		OBREVIO_Camera_Controller c = Viewer(null);
		c.PeldeVel_GuiController = c.look1.PeldeVel_GuiController = c.look2.PeldeVel_GuiController = Stand(c.gameObject).gameObject;
		Frames(1);
		Assert.True(Shows(null) && GUI.drawn.Any(d => d.image != null && d.image.name == "navWalkWeb"));
		Tap(512, 100);
		// A tap swaps the walk hint for the look hint.
		Assert.Contains(GUI.drawn, d => d.image != null && d.image.name == "navLookWeb");
		Drag(1, 1);
		Frames(1);
		Assert.Equal(15, c.transform.eulerAngles.y, 2);
		// A drag of (1, 1) yaws the rig to 15 degrees, pitches the camera to 345 (minus 15), and
		// hides every nav hint.
		Assert.Equal(345, c.cameraObject.transform.localEulerAngles.x, 2);
		Assert.DoesNotContain(GUI.drawn, d => d.image != null && d.image.name.StartsWith("nav"));
		c.gameObject.SendMessage("Listen", "Disable Orbit");
		Drag(1, 1);
		Frames(1);
		// After Disable Orbit, the same drag leaves the yaw at 15.
		Assert.Equal(15, c.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void QuittingLogsTheUserOut() {
		Stand();
		SignedIn();
		Host.Quit();
		// Quitting must send LogOutUser once, after which the server lists no logged-in users.
		Assert.True(Until(() => Count("LogOutUser") == 1));
		WWW online = new WWW(server.Url + "unitychat/GetLoggedInUsers.aspx?StandID=1");
		Assert.True(Until(() => online.isDone));
		Assert.Equal(string.Empty, online.text);
	}

	[Fact]
	public void MusicStreamSwitchesTracksAndPlaysWhenDownloaded() {
		OBREVIO_StreamBackgroundMusicFromWWW stream = Add<OBREVIO_StreamBackgroundMusicFromWWW>("music");
		stream.sAudioTrackURLs = new[] { server.Url + "a.ogg", server.Url + "b.ogg", server.Url + "c.ogg" };
		stream.bAutoPlay = false;
		Seconds(0.5f);
		// With bAutoPlay false, nothing is requested until a track is chosen.
		Assert.Empty(server.Requests);
		stream.SetCurrentTrack(1);
		Assert.True(Until(() => stream.audio.isPlaying));
		AudioClip first = stream.audio.clip;
		Assert.Equal("b.ogg", first.name);
		stream.SetCurrentTrack(2);
		// Switching tracks destroys the previous clip, so it tests false, and stops playback until
		// the next download is in.
		Assert.False(first || stream.audio.isPlaying);
		Assert.True(Until(() => stream.audio.isPlaying));
		Assert.Equal("c.ogg", stream.audio.clip.name);
	}

	[Fact]
	public void MusicStreamAutoPlaysTheCurrentTrack() {
		OBREVIO_StreamBackgroundMusicFromWWW stream = Add<OBREVIO_StreamBackgroundMusicFromWWW>("music");
		stream.sAudioTrackURLs = new[] { server.Url + "a.ogg" };
		// With autoplay left on, the first URL is fetched and played without any call.
		Assert.True(Until(() => stream.audio.isPlaying));
		Assert.Equal("a.ogg", stream.audio.clip.name);
	}
}
