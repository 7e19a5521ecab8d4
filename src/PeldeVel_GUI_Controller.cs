/*
 * Draws a top bar of audio, chat, settings and help buttons with at most one panel below it, and
 * talks to a chat server over HTTP through WWW requests whose replies are awaited in coroutines.
 * Start asks the server for a user ID and name. Until a reply containing a comma arrives, sUserID
 * stays empty and the chat send, user list, meeting, document and logout requests are skipped.
 * Update polls messages and the user list every UpdateInterval seconds, but only while the chat
 * panel is open. OnGUI tells the camera control object on every call whether a panel is open, and
 * quitting posts a logout.
 */
using UnityEngine;
using System.Collections;

public class PeldeVel_GUI_Controller : MonoBehaviour {

	/// <summary>
	/// Assigned to GUI.skin at the start of every OnGUI call.
	/// </summary>
	public GUISkin skin;
	public Texture backgroundTexture;
	public Texture logoTexture;
	public Texture helpTexture;
	public Texture chatTexture;
	public Texture audioTexture;
	public Texture audioOffTexture;
	public Texture settingsTexture;
	public Texture hideTexture;
	public Texture sendTexture;
	public Texture switchOnTexture;
	public Texture switchOffTexture;
	public Texture toggleOnTexture;
	public Texture toggleOffTexture;
	public Texture chatPanelTexture;
	public Texture settingsPanelTexture;
	public Texture webhelpPanelTexture;
	public Texture iOShelpPanelTexture;
	public Texture helpPanelAboutTexture;
	public Texture helpPanelContactTexture;
	public Texture navWalkWeb;
	public Texture navWalkiOS;
	public Texture navLookWeb;
	public Texture navLookiOS;
	public Texture sentTickTexture;
	/// <summary>
	/// 0 shows the walk hint, 1 the look hint and -1 nothing; SetCurrentNavTutorialModeCompleted
	/// moves it forward.
	/// </summary>
	public int NavTutorialMode;
	/// <summary>
	/// These drive the sent ticks in the chat panel; ResetGUI clears both when the chat button is
	/// pressed.
	/// </summary>
	public bool bDocRequestSent = false;
	public bool bMeetingRequestSent = false;
	/// <summary>
	/// Help tab: 0 shows only the panel background, 1 the contact page and 2 the about page.
	/// </summary>
	int CurrentHelpPanel = 0;
	
	private bool iPhoneInUse = false;
	public GameObject LordaTraCameraControlObject;
	public GameObject CameraObject;
	/// <summary>
	/// Slider positions, seeded from MusicVolume and SoundFXVolume in Start.
	/// </summary>
	float fVolumeSliderValue = 1;
	float fFXVolumeSliderValue = 1;
	
	float fGraphicsSliderValue = 1.0f;
	
	/// <summary>
	/// Index 0 to 2 of the chosen track, which decides the toggle drawn as on.
	/// </summary>
	int nCurrentTrack = 0;
	public AudioClip musicTrack1;
	public AudioClip musicTrack2;
	public AudioClip musicTrack3;
	
	/// <summary>
	/// musicAudioSource is this object's AudioSource. fxSoundEffects is every AudioSource found in
	/// Start, captured once, so sources added later keep their own volume and enabled state.
	/// </summary>
	AudioSource musicAudioSource;
	AudioSource[] fxSoundEffects;
	
	/// <summary>
	/// Drawn near the bottom left whenever it is not empty; set from the document request reply.
	/// </summary>
	string debugText = string.Empty;
	
	public float MusicVolume = 0.33f;
	public float SoundFXVolume = 1.0f;
	/// <summary>
	/// Holds the listener volume saved when audio is muted, and restored on unmute.
	/// </summary>
	float fCurrentSoundVolume = 1.0f;
	public bool bAudioOn = true;
	public bool bMusicOn = true;
	public bool bSoundFXOn = true;
	
	int CurrentPanel = -1; // -1 = none, 0 = Chat, 1 = Settings, 2 = Help iOS, 3 = Help Web
	
	protected int nGraphicsMode = 1; // 0 = Low, 1 = Med, 2 = High
	
	/// <summary>
	/// Both come from the server's new-user reply; an empty sUserID blocks most requests.
	/// </summary>
	string sUserID = string.Empty;
	string sUserName = string.Empty;
	/// <summary>
	/// Defaults shown in the form fields until the user edits them.
	/// </summary>
	string requestName = "Name";
	string requestJob = "Job Title";
	string requestContact = "Contact Number";
	string requestEmail = "Email Address";
	/// <summary>
	/// Counts down by frame time and starts at 0, so opening the chat panel polls on the next
	/// Update.
	/// </summary>
	float Timer;
	/// <summary>
	/// Replaced by the server's message log once a download differs from it.
	/// </summary>
	string messages = "Hello and Welcome";
	string toSend = string.Empty;	
	string online = string.Empty;
    /// <summary>
    /// Each request is kept in a field; the waits for users, new user, meeting, document and logout
    /// read their field after the yield.
    /// </summary>
    WWW download;
	WWW usersDownload;

	WWW send;
	WWW logoutSend;
	WWW newUserDownload;
	WWW meetingRequestSend;
	WWW docRequestSend;
	
	Vector2 scrollPosition;
	Vector2 scrollPosition2;
	
	/// <summary>
	/// Endpoint names appended to chatBaseURL; for stand 1 the message poll is chatBaseURL followed
	/// by GetMessages.aspx?StandID=1&amp;ChatUserID= and the ID.
	/// </summary>
	public string sendChat_url = "SendMessage.aspx";
	public string getChat_url = "GetMessages.aspx";
	public string getNewUser_url = "GetNewUser.aspx";
	public string getUsers_url = "GetLoggedInUsers.aspx";
	public string logoutUser_url = "LogOutUser.aspx";
	public string docRequest_url = "DocumentRequest.aspx";
	public string meetingRequest_url = "SendMeetingRequest.aspx";
	/// <summary>
	/// Seconds between polls while the chat panel is open.
	/// </summary>
	public int UpdateInterval = 7;
	public int StandID = 1;
	public string chatBaseURL = "http://www.melmedex.example/unitychat/";

	/// <summary>
	/// Order matters: the music source must be fetched before SetMusicTrack and SetMusicVolume,
	/// which use it, and the effect list before the two effect calls. The user ID request only
	/// starts here, and its reply arrives in a later frame.
	/// </summary>
	void Start() 
	{		
		fVolumeSliderValue = MusicVolume;
		fFXVolumeSliderValue = SoundFXVolume;
		musicAudioSource = GetComponent<AudioSource>();
		fxSoundEffects = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		
		GetThisUserNameAndID();
		SetMusicTrack(musicTrack1);// start playing the first music track
		SetMusicVolume(fVolumeSliderValue);
		SetSoundFXState();
		SetSoundFXVolume(fFXVolumeSliderValue);
	}
	
	void ResetGUI()
	{
		// Reset anything about this GUI that does not need to be remembered from display instance to instance
		bMeetingRequestSent = bDocRequestSent = false;
	}
	
	/// <summary>
	/// Does nothing if this object has no AudioSource or the clip is null; otherwise it swaps the
	/// clip and plays or stops it according to bMusicOn.
	/// </summary>
	void SetMusicTrack(AudioClip musicClip)
	{
		if (musicAudioSource != null && musicClip != null)
		{
			musicAudioSource.clip = musicClip;
			PlayMusicTrack();
		}
	}
	
	/// <summary>
	/// completed 0 moves mode 0 to 1, and completed 1 moves mode 1 to -1; any other pair, such as
	/// completed 1 while the mode is 0, leaves the mode unchanged.
	/// </summary>
	void SetCurrentNavTutorialModeCompleted(int completed)
	{
		if (completed == 0 && NavTutorialMode == 0)
		{
			NavTutorialMode = 1;
		}
		if (completed == 1 && NavTutorialMode == 1)
		{
			NavTutorialMode = -1; // complete - don't show any more
		}
	}
	
	/// <summary>
	/// Called after a clip change or a music toggle, so turning music off stops the source and
	/// turning it on plays the current clip.
	/// </summary>
	void PlayMusicTrack()
	{
		if (bMusicOn)
			musicAudioSource.Play();
		else
			musicAudioSource.Stop();
	}
	
	void SetMusicVolume(float volume)
	{
		musicAudioSource.volume = volume;
	}
	
	/// <summary>
	/// Skips the music source so the effects slider never changes music volume.
	/// </summary>
	void SetSoundFXVolume(float volume)
	{
		foreach (AudioSource source in fxSoundEffects)
		{
			if (source != musicAudioSource)
				source.volume = volume;
		}
	}
	
	/// <summary>
	/// Enables or disables every other source captured in Start.
	/// </summary>
	void SetSoundFXState()
	{
		foreach (AudioSource source in fxSoundEffects)
		{
			if (source != musicAudioSource)
				source.enabled = bSoundFXOn;
		}
	}
	
	void Update ()
	{
		// Counts down every frame, even while the chat panel is closed.
		Timer -= Time.deltaTime;

		// Timer is reset before the poll, so with UpdateInterval 7 the next poll comes about 7 s
		// later.
		if (Timer < 0.0f && CurrentPanel == 0) {
			Timer = UpdateInterval;
		    GetMessages ();
			GetLoggedInUsers();
		}
	}
	
	void OnGUI()
	{  
		GUI.skin = skin;

	    int nWidth   = Screen.width;
	    int nHeight  = Screen.height;

		// The debug line sits 49 px above the bottom, at y 719 on a 768-high screen.
		if (debugText != string.Empty)
		{
			GUI.Label(new Rect(10.0f, nHeight - 49.0f, 500.0f, 30.0f), debugText);
		}
		// A bar 33 px tall across the full width, with the logo drawn at its own size at the top
		// left.
		GUI.Box(new Rect(0.0f, 0.0f, nWidth, 33.0f), string.Empty);
		
		GUI.DrawTexture(new Rect(0.0f, 0.0f, logoTexture.width, logoTexture.height), logoTexture, ScaleMode.StretchToFill, true, 1.0f);
		
		// The four buttons share a 176 px area flush with the right edge.
		GUILayout.BeginArea(new Rect(nWidth - 176.0f, 3.0f, 176.0f, 33.0f)); // 3.0f is offset from top of screen
		
		GUILayout.BeginHorizontal(string.Empty, new GUILayoutOption[] {});
		
		// Muting saves the listener volume first; unmuting restores that saved value, not 1.
		if (GUILayout.Button(bAudioOn ? audioTexture : audioOffTexture))
		{
			if (bAudioOn)
			{
				fCurrentSoundVolume = AudioListener.volume;
			}
			bAudioOn = !bAudioOn;
			AudioListener.volume = bAudioOn ? fCurrentSoundVolume : 0.0f;
		}
		
		if (GUILayout.Button(chatTexture))
		{
			// Pressing a panel's button again closes it; the chat button also clears the two sent
			// ticks.
			CurrentPanel = CurrentPanel == 0 ? -1 : 0;
			ResetGUI();
		}
		
		if (GUILayout.Button(settingsTexture))
		{
			CurrentPanel = CurrentPanel == 1 ? -1 : 1;
		}
		
		if (GUILayout.Button(helpTexture))
		{
			// Help always reopens on tab 0, and iPhoneInUse picks which help panel opens.
			CurrentHelpPanel = 0;
			if (iPhoneInUse)
				CurrentPanel = CurrentPanel == 2 ? -1 : 2;
			else
				CurrentPanel = CurrentPanel == 3 ? -1 : 3;
		}
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndArea();
		// The hint is centred and placed 100 px above the bottom: a 300 x 60 walk hint on a 1024 x
		// 768 screen lands at (362, 608). The iOS hints centre on fixed widths of 182 and 212.
		if (NavTutorialMode != -1)
		{
			if (NavTutorialMode == 0)
			{
				if (iPhoneInUse)
				{
					GUI.DrawTexture(new Rect((nWidth - 182) / 2, nHeight - navWalkiOS.height - 100.0f, navWalkiOS.width, navWalkiOS.height), navWalkiOS);
				}
				else
				{
					GUI.DrawTexture(new Rect((nWidth - navWalkWeb.width) / 2, nHeight - navWalkWeb.height - 100.0f, navWalkWeb.width, navWalkWeb.height), navWalkWeb);				
				}
			}
			
			if (NavTutorialMode == 1)
			{
				if (iPhoneInUse)
				{
					GUI.DrawTexture(new Rect((nWidth - 212) / 2, nHeight - navLookiOS.height - 100.0f, navLookiOS.width, navLookiOS.height), navLookiOS);
				}
				else
				{
					GUI.DrawTexture(new Rect((nWidth - navLookWeb.width) / 2, nHeight - navLookWeb.height - 100.0f, navLookWeb.width, navLookWeb.height), navLookWeb);				
				}
			}
		}

		// Sent on every OnGUI call, true while any panel is open.
		LordaTraCameraControlObject.SendMessage("SetGuiStateOn", (CurrentPanel > -1));
		
		// Panels start 40 px down, below the 33 px bar.
		float panelY = 40.0f;

		if (CurrentPanel == 0)
		{
			int SendTextureWidth = sendTexture.width;
			int SendTextureHeight = sendTexture.height;
			int CurrentPanelTextureWidth = chatPanelTexture.width;
			int CurrentPanelTextureHeight = chatPanelTexture.height;
			// Centres the panel, so a 980-wide texture on 1024 starts 22 px from the left; the
			// coordinates inside the area below are relative to the panel.
			int nLeftOffset = Mathf.FloorToInt((nWidth - CurrentPanelTextureWidth) / 2.0f);
			// The close button sits 20 px in from the panel's right edge and 12 px down.
			Rect rHideTexturePosition = new Rect(CurrentPanelTextureWidth - hideTexture.width - 20.0f, 12.0f, hideTexture.width, hideTexture.height);
		
			GUILayout.BeginArea(new Rect(nLeftOffset, panelY, CurrentPanelTextureWidth, CurrentPanelTextureHeight), chatPanelTexture);
		
			if (GUI.Button(rHideTexturePosition, hideTexture))
			{
				CurrentPanel = -1;
			}
		
			// The chat input and its send button share the row at y 279.
			toSend = GUI.TextField(new Rect(20.0f, 279.0f, 335.0f, 25.0f), toSend);
			if (GUI.Button(new Rect(360.0f, 279.0f, SendTextureWidth, SendTextureHeight), sendTexture))
			{
				SendChatMessage();
			}
		
			// The message log scrolls in a 390 x 220 view, and the online list beside it in 195 x
			// 175, below the user's name.
			GUILayout.BeginArea(new Rect(20.0f, 47.0f, 390.0f, 220.0f));

			scrollPosition = GUILayout.BeginScrollView(scrollPosition, new GUILayoutOption[]{GUILayout.Width(390.0f), GUILayout.Height(220.0f)});
			GUILayout.Label(messages);
			GUILayout.EndScrollView();
		
			GUILayout.EndArea();
		
			GUI.Label(new Rect(430.0f, 75.0f, 195.0f, 30.0f), sUserName);
			GUILayout.BeginArea(new Rect(425.0f, 130.0f, 195.0f, 175.0f));
		
			scrollPosition2 = GUILayout.BeginScrollView(scrollPosition2, new GUILayoutOption[] {GUILayout.Width(195.0f), GUILayout.Height(175.0f)});
			GUILayout.Label(online);
			GUILayout.EndScrollView();
		
			GUILayout.EndArea();
		
			// The document request field and the meeting form's email field both edit
			// requestEmail.
			requestEmail = GUI.TextField(new Rect(655.0f, 81.0f, 255.0f, 25.0f), requestEmail);
			if (GUI.Button(new Rect(915.0f, 81.0f, SendTextureWidth, SendTextureHeight), sendTexture))
			{
				SendDocumentRequest();
			}
			// Each tick is drawn just left of its send button.
			if (bDocRequestSent)
			{
				GUI.DrawTexture(new Rect(889.0f, 81.0f, 26.0f, 26.0f), sentTickTexture);
			}
		
			requestName = GUI.TextField(new Rect(655.0f, 149.0f, 305.0f, 25.0f), requestName);
			requestJob = GUI.TextField(new Rect(655.0f, 178.0f, 305.0f, 25.0f), requestJob);
			requestContact = GUI.TextField(new Rect(655.0f, 207.0f, 305.0f, 25.0f), requestContact);
			requestEmail = GUI.TextField(new Rect(655.0f, 236.0f, 305.0f, 25.0f), requestEmail);
			if (GUI.Button(new Rect(915.0f, 270.0f, SendTextureWidth, SendTextureHeight), sendTexture))
			{
				SendMeetingRequest();
			}
			if (bMeetingRequestSent)
			{
				GUI.DrawTexture(new Rect(889.0f, 270.0f, 26.0f, 26.0f), sentTickTexture);
			}
		
			GUILayout.EndArea();
		}

		if (CurrentPanel == 1) // Settings Panel
		{
			int CurrentPanelTextureWidth = settingsPanelTexture.width;
			int CurrentPanelTextureHeight = settingsPanelTexture.height;
			int nLeftOffset = Mathf.FloorToInt((nWidth - CurrentPanelTextureWidth) / 2.0f);
			Rect rHideTexturePosition = new Rect(CurrentPanelTextureWidth - hideTexture.width - 20.0f, 12.0f, hideTexture.width, hideTexture.height);
			
			GUILayout.BeginArea(new Rect(nLeftOffset, panelY, CurrentPanelTextureWidth, CurrentPanelTextureHeight), settingsPanelTexture);
			
			if (GUI.Button(rHideTexturePosition, hideTexture))
			{
				CurrentPanel = -1;
			}
			
			// Music switch, volume slider and track toggles; the slider value is applied to the
			// music source on every OnGUI call.
			if (GUI.Button(new Rect(115.0f, 90.0f, 75.0f, 23.0f), bMusicOn ? switchOnTexture : switchOffTexture))
			{
				bMusicOn = !bMusicOn;
				PlayMusicTrack();
			}
			
			fVolumeSliderValue = GUI.HorizontalSlider(new Rect(215.0f, 95.0f, 273.0f, 30.0f), fVolumeSliderValue, 0.0f, 1.0f);
			SetMusicVolume(fVolumeSliderValue);
			
			// Each toggle loads its track and records the index, even when that clip is null and
			// SetMusicTrack does nothing.
			if (GUI.Button (new Rect(215.0f, 140.0f, 21.0f, 21.0f), nCurrentTrack == 0 ? toggleOnTexture : toggleOffTexture))
			{
				SetMusicTrack(musicTrack1);
				nCurrentTrack = 0;
			}
			if (GUI.Button (new Rect(265.0f, 140.0f, 21.0f, 21.0f), nCurrentTrack == 1 ? toggleOnTexture : toggleOffTexture))
			{
				SetMusicTrack(musicTrack2);
				nCurrentTrack = 1;
			}
			if (GUI.Button (new Rect(315.0f, 140.0f, 21.0f, 21.0f), nCurrentTrack == 2 ? toggleOnTexture : toggleOffTexture))
			{
				SetMusicTrack(musicTrack3);
				nCurrentTrack = 2;
			}
			
			if (GUI.Button(new Rect(115.0f, 210.0f, 75.0f, 23.0f), bSoundFXOn ? switchOnTexture : switchOffTexture))
			{
				bSoundFXOn = !bSoundFXOn;
				SetSoundFXState();
			}
			
			// The effects slider is likewise reapplied on every call.
			fFXVolumeSliderValue = GUI.HorizontalSlider(new Rect(215.0f, 215.0f, 273.0f, 30.0f), fFXVolumeSliderValue, 0.0f, 1.0f);
			SetSoundFXVolume(fFXVolumeSliderValue);
			
			// Graphics
			if (GUI.Button(new Rect(655.0f, 85.0f, 21.0f, 21.0f), nGraphicsMode == 0 ? toggleOnTexture : toggleOffTexture))
			{
				// The graphics toggles map 0, 1 and 2 to the Fast, Good and Fantastic quality
				// levels.
				nGraphicsMode = 0;
				QualitySettings.currentLevel = QualityLevel.Fast;
			}
			if (GUI.Button(new Rect(705.0f, 85.0f, 21.0f, 21.0f), nGraphicsMode == 1 ? toggleOnTexture : toggleOffTexture))
			{
				nGraphicsMode = 1;
				QualitySettings.currentLevel = QualityLevel.Good;
			}
			if (GUI.Button(new Rect(755.0f, 85.0f, 21.0f, 21.0f), nGraphicsMode == 2 ? toggleOnTexture : toggleOffTexture))
			{
				nGraphicsMode = 2;
				QualitySettings.currentLevel = QualityLevel.Fantastic;
			}
			
			GUI.Label(new Rect(40.0f, 280.0f, 500.0f, 300.0f), "Music: Kevin MacLeod (incompetech.com)");

			GUILayout.EndArea();
		}

		if (CurrentPanel == 2) // iOS Help Panel
		{
			int CurrentPanelTextureWidth = iOShelpPanelTexture.width;
			int CurrentPanelTextureHeight = iOShelpPanelTexture.height;
			int nLeftOffset = Mathf.FloorToInt((nWidth - CurrentPanelTextureWidth) / 2.0f);
			Rect rHideTexturePosition = new Rect(CurrentPanelTextureWidth - hideTexture.width - 20.0f, 12.0f, hideTexture.width, hideTexture.height);
			
			GUILayout.BeginArea(new Rect(nLeftOffset, panelY, CurrentPanelTextureWidth, CurrentPanelTextureHeight), iOShelpPanelTexture);
			if (GUI.Button(rHideTexturePosition, hideTexture))
			{
				CurrentPanel = -1;
			}
			// Both help panels draw the same tabs and pages through HelpPanelControl, inside the
			// area that is open.
			HelpPanelControl();
			GUILayout.EndArea();
		}
		
		if (CurrentPanel == 3) // Web Help Panel
		{
			int CurrentPanelTextureWidth = webhelpPanelTexture.width;
			int CurrentPanelTextureHeight = webhelpPanelTexture.height;
			int nLeftOffset = Mathf.FloorToInt((nWidth - CurrentPanelTextureWidth) / 2.0f);
			Rect rHideTexturePosition = new Rect(CurrentPanelTextureWidth - hideTexture.width - 20.0f, 12.0f, hideTexture.width, hideTexture.height);
			
			GUILayout.BeginArea(new Rect(nLeftOffset, panelY, CurrentPanelTextureWidth, CurrentPanelTextureHeight), webhelpPanelTexture);

			if (GUI.Button(rHideTexturePosition, hideTexture))
			{
				CurrentPanel = -1;
			}
			HelpPanelControl();
			GUILayout.EndArea();
		}
	}

	void HelpPanelControl()
	{
		// Three unlabelled tab buttons are stacked 71 px apart along the panel's right side.
		if (GUI.Button(new Rect(799.0f, 101.0f, 159.0f, 42.0f), string.Empty))
		{
			CurrentHelpPanel = 0;
		}
		if (GUI.Button(new Rect(799.0f, 172.0f, 159.0f, 42.0f), string.Empty))
		{
			CurrentHelpPanel = 1;
		}
		if (GUI.Button(new Rect(799.0f, 243.0f, 159.0f, 42.0f), string.Empty))
		{
			CurrentHelpPanel = 2;
		}
		
		// Contact tab: three unlabelled buttons over the texture open a phone link, a mail link
		// and a web link.
		if (CurrentHelpPanel == 1) // Contact Help Panel
		{
			GUI.DrawTexture(new Rect(28.0f, 64.0f, 760.0f, 221.0f), helpPanelContactTexture);
			if (GUI.Button(new Rect(72.0f, 135.0f, 282.0f, 31.0f), string.Empty))
			{
				Application.OpenURL("tel:+441632960000");
			}	
			if (GUI.Button(new Rect(72.0f, 175.0f, 282.0f, 31.0f), string.Empty))
			{
				Application.OpenURL("mailto:info@melmedex.example");
			}	
			if (GUI.Button(new Rect(72.0f, 215.0f, 282.0f, 31.0f), string.Empty))
			{
				Application.OpenURL("http://www.melmedex.example");
			}	
		}
		
		// About tab: a single button opens the web link.
		if (CurrentHelpPanel == 2) // About Help Panel
		{
			GUI.DrawTexture(new Rect(28.0f, 64.0f, 760.0f, 221.0f), helpPanelAboutTexture);

			if (GUI.Button(new Rect(290.0f, 200.0f, 160.0f, 31.0f), string.Empty))
			{
				Application.OpenURL("http://www.melmedex.example");
			}		
		}
	}

	
	/// <summary>
	/// The reply is awaited in WaitForUserNameAndID.
	/// </summary>
	void GetThisUserNameAndID() // Gets a unique User Name and ID from the server
	{	
		string url = chatBaseURL + getNewUser_url + "?StandID=" + StandID;
		newUserDownload = new WWW(url);	
		StartCoroutine(WaitForUserNameAndID());
	}
	
	IEnumerator WaitForUserNameAndID()
	{
		yield return newUserDownload;
		string s = newUserDownload.text;
		// The reply is split on commas, so 17,Guest 17 gives ID 17 and name Guest 17; a reply
		// without a comma leaves both empty, and any parts after the second are ignored.
		string[]param = s.Split(',');
		if (param.Length > 1)
		{
			sUserID = param[0];
			sUserName = param[1];
		}
	}
	
	void GetLoggedInUsers () 
	{
		// Skipped until the user ID is known.
		if (sUserID != string.Empty)
		{
			string url = chatBaseURL + getUsers_url + "?StandID=" + StandID + "&ChatUserID=" + sUserID;
			usersDownload = new WWW(url);
			StartCoroutine(WaitForLoggedInUsers());
		}
	}
	
	IEnumerator WaitForLoggedInUsers ()
	{
		yield return usersDownload;

		// Only a successful reply that differs from the current list replaces it.
		if (usersDownload.error == null && online != usersDownload.text)
		{
			online = usersDownload.text;
		}
	}
	
	void GetMessages () 
	{
		// Not gated on sUserID, so before the ID arrives ChatUserID is sent empty.
		string url = chatBaseURL + getChat_url + "?StandID=" + StandID + "&ChatUserID=" + sUserID;
	    download = new WWW(url);

		// The request is passed to the coroutine, so each wait checks its own request even after a
		// later poll has replaced the download field.
		StartCoroutine(WaitForMessages(download));
	}
	
    IEnumerator WaitForMessages (WWW download)
    {
    	yield return download;

		if (download.error == null && messages != download.text)
		{
	    	messages = download.text;
			// A large offset moves the log view toward its newest lines whenever new text arrives.
			scrollPosition.y = 10000.0f;
		}
	}

	void SendChatMessage() 
	{
		if (sUserID != string.Empty)
		{
        	// Posts the stand, the user ID and the typed text as form fields.
        	WWWForm form = new WWWForm();
        
			form.AddField("StandID", StandID);
			form.AddField("ChatUserID", sUserID);
			form.AddField("message", toSend);

			send = new WWW(chatBaseURL + sendChat_url, form);

			StartCoroutine(WaitForSendChatMessage(send));
		}
	}	
	
	void SendMeetingRequest()
	{	
		if (sUserID != string.Empty)
		{
			// The meeting form carries the four request fields but no user ID.
			WWWForm form = new WWWForm();
			form.AddField("StandID", StandID);
			form.AddField("Email", requestEmail);
			form.AddField("Name", requestName);
			form.AddField("Job", requestJob);
			form.AddField("Contact", requestContact);
			meetingRequestSend = new WWW(chatBaseURL + meetingRequest_url, form);
			StartCoroutine(WaitForSendMeetingRequest());
		}
	}
	
	void SendDocumentRequest()
	{	
		if (sUserID != string.Empty)
		{
			// Only the email is escaped for the query string; StandID is a number.
			string url = chatBaseURL + docRequest_url + "?StandID=" + StandID + "&email=" + WWW.EscapeURL(requestEmail);
			docRequestSend = new WWW(url);
			StartCoroutine(WaitForSendDocumentRequest());
		}
	}
	
	IEnumerator WaitForSendMeetingRequest()
	{
		yield return meetingRequestSend;
		
		if (meetingRequestSend.error == null && meetingRequestSend.text == string.Empty) // Meeting Request always returns an empty string
		{
			bMeetingRequestSent = true;
		}
	}
	
	IEnumerator WaitForSendDocumentRequest()
	{
		yield return docRequestSend;
		// The reply body is shown on screen as debug text. The tick follows the latest result, so
		// a failed retry clears it.
		debugText = "Debug [" + docRequestSend.text + "]";
		bDocRequestSent = docRequestSend.error == null;
	}
	
	IEnumerator WaitForSendChatMessage(WWW send)
	{
		yield return send;
	
		// Refreshes the log and restarts the poll timer whether or not the send worked; the typed
		// text is kept on failure so it can be sent again.
		GetMessages();
		Timer = UpdateInterval;
		if (send.error == null)
			toSend = string.Empty;
	}
	
	void SendLogout() 
	{
		// No logout is posted if no user ID was ever received.
		if (sUserID != string.Empty)
		{
        	WWWForm form = new WWWForm();
			form.AddField("StandID", StandID);
			form.AddField("ChatUserID", sUserID);
			logoutSend = new WWW(chatBaseURL + logoutUser_url, form);
			StartCoroutine(WaitForSendLogout());
		}
	}
	
	IEnumerator WaitForSendLogout()
	{
		// Only waits; the reply is not read.
		yield return logoutSend;
	}
	
    /// <summary>
    /// Only starts the logout post, and its coroutine needs later frames to finish.
    /// </summary>
    void OnApplicationQuit()
    { 	
		SendLogout();               
    } 
}
