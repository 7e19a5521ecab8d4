/*
 * Shows an info panel when this object is touched within range, either as a centered scrolling
 * text box or as a full-width slideshow. Each touch first hides every other instance's panel, so
 * only one is open at a time, and it sets the static gInfoShadowOn flag; Close, X and Escape clear
 * that flag.
 */
using UnityEngine;

public class OBREVIO_InfoShadow : MonoBehaviour {
	
	public GUISkin customSkin;
	
	public bool isInfoShadowOn = false;
	public string infoTitle = "Title";
	public string infoText = "Text";
	
	public int infoShadowWidth = 300;
	public int infoShadowHeight = 250;
	
	public static bool gInfoShadowOn;
	
	public Texture[] slides;
	int slide;
	public bool slideshowmode;
	
	public int slideshowWidth = 735;
	public int slideshowHeight = 470;
	public int slideshowbuttonWidth = 30;
	public int slideshowbuttonHeight = 60;
	
	/// <summary>
	/// All instances share this array, and the first Start to run fills it once, so it holds only
	/// the instances that existed at that moment.
	/// </summary>
	private static OBREVIO_InfoShadow[] otherInfoShadows;
	
	public static float fSelectDistance = 10f;
	
	private int startX;
	private int startY;
	
	private Rect infoRect;
	
	private Vector2 scrollPosition;
	
	public void SetInfoShadowOn(bool on) {
		isInfoShadowOn = on;
	}
	
	
	void Start()
	{
		// Centers the panel using the screen size at Start; a 1024x768 screen and a 300x250 panel
		// give 362, 259.
		startX = Mathf.FloorToInt((Screen.width - infoShadowWidth) / 2f);
		startY = Mathf.FloorToInt((Screen.height - infoShadowHeight) / 2f);
		
		infoRect = new Rect(startX, startY, infoShadowWidth, infoShadowHeight);
		
		if(otherInfoShadows == null)
		{
			 otherInfoShadows = FindObjectsOfType(typeof(OBREVIO_InfoShadow)) as OBREVIO_InfoShadow[];
		}
	}
	
	public void TouchEnd(float distance)
	{
		if(distance < fSelectDistance)
		{
			
		    if (otherInfoShadows != null) 
			{
				foreach (OBREVIO_InfoShadow shadow in otherInfoShadows) 
				{
					shadow.isInfoShadowOn = false;
				}
		    }
			
		    isInfoShadowOn = true;
			gInfoShadowOn = true;
		}
	}
	
	public void Update()
	{
		// GetKey is true on every frame the key is held, and each instance closes its own panel.
		if(Input.GetKey(KeyCode.Escape))
		{
			isInfoShadowOn = false;
			gInfoShadowOn = false;
		}
	}
	
	void OnGUI() 
	{
		if (isInfoShadowOn && !slideshowmode) 
		{
			if(customSkin != null)
			{
				// GUI.skin is global, so the custom skin stays in effect for any GUI code drawn
				// after this.
				GUI.skin = customSkin;
			}

			GUILayout.BeginArea(infoRect, infoTitle, GUI.skin.box);
			
			if(GUI.Button(new Rect(infoShadowWidth - 50,2,46,26), "Close"))
			{
			  isInfoShadowOn = false;
		      gInfoShadowOn = false;
			}
			
			// Leaves a 10-pixel margin below the 32-pixel title strip; the current skin must have
			// at least two custom styles.
			GUILayout.BeginArea(new Rect(10, 32, infoShadowWidth-20, infoShadowHeight-42), GUI.skin.customStyles[1]);
			
			
			scrollPosition = GUILayout.BeginScrollView(
		scrollPosition, 
		GUILayout.Width(infoShadowWidth-20), 
		GUILayout.Height(infoShadowHeight-42));
		
			
			GUILayout.Label(infoText);
		
		GUILayout.EndScrollView();
				
			
			
			GUILayout.EndArea();
			
			
			GUILayout.EndArea();
		}
				
				
			if(isInfoShadowOn && slideshowmode)
			{
				GUILayout.BeginArea(new Rect(0,(Screen.height - slideshowHeight)/2f, Screen.width, slideshowHeight));
				
				
				
				if(GUI.Button(new Rect(Screen.width - slideshowbuttonWidth,0,slideshowbuttonWidth,slideshowbuttonWidth),"X"))
				{
					isInfoShadowOn = false;
					gInfoShadowOn = false;
				}
				
				if(slides.Length > 1)
				{					
					if(GUI.Button(new Rect(Screen.width - slideshowbuttonWidth,(slideshowHeight-slideshowbuttonHeight)/2f,slideshowbuttonWidth,slideshowbuttonHeight),">"))
					{					
						slide ++;
						// Wraps around: with three slides, pressing next at index 2 returns to 0.
						if(slide > slides.Length - 1) {slide = 0;}
					}
					
					if(GUI.Button(new Rect(0,(slideshowHeight-slideshowbuttonHeight)/2f,slideshowbuttonWidth,slideshowbuttonHeight),"<"))
					{					
						slide--;
						if(slide < 0) {slide = slides.Length - 1;}
					}
					
				}
				
				// slides must hold at least one texture at this point.
				GUI.DrawTexture(new Rect(Screen.width/2-slideshowWidth/2,0,slideshowWidth,slideshowHeight),slides[slide],ScaleMode.ScaleToFit,true);
				
				GUILayout.EndArea();
			}
			
		}
		
				
		
	
}
