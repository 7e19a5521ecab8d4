/*
 * Draws an immediate-mode GUI menu over a 3D scene and turns the menu's choices into object
 * visibility, shader, highlight, camera and movement-speed changes. Start puts every tally state
 * into its default and activates the objects. OnGUI first shows a load screen until its button
 * sets LoadScene to 1. After that it shows the main menu, whose mode buttons open one panel at a
 * time through Main_Menu_Mode (1 architecture, 2 services, 3 fittings, 4 navigation). The three
 * tally panels write small integer states per object row, and the end of every OnGUI call applies
 * those states to the matching GameObjects. Messages to other components go through SendMessage as
 * "Listen", "Chat" and "SetSpeed".
 */
using UnityEngine;

/// <summary>
/// All layout fields are fractions of the screen, multiplied by Screen.width or Screen.height on
/// each call, so the menu scales with resolution. Per-category object and state arrays are indexed
/// by row up to the length of the matching Y position array, so they must be at least that long.
/// </summary>
public class MainMenuController : MonoBehaviour {

 public GUISkin skin; 

//LoadScene					--------------------

      public Texture LoadSceneBackground;
			/// <summary>
			/// Fractions of the screen for the invisible load button. For example, with
			/// LoadSceneButtonX at 0.4 on a 1920-pixel-wide screen, the button's left edge lands at
			/// 768 pixels.
			/// </summary>
			public float       LoadSceneButtonW;
			public float       LoadSceneButtonH;
			public float       LoadSceneButtonX;
			public float       LoadSceneButtonY;
          /// <summary>
          /// Gate for the whole GUI: 0 shows the load screen and 1 shows the main menu. The only
          /// write in this class sets it to 1, and any other value draws neither.
          /// </summary>
          public int         LoadScene;

//Main  Menu				--------------------

			public Texture MainMenu_Background;
			/// <summary>
			/// Drawn as the content of the reset button on the main menu.
			/// </summary>
			public Texture Reset_Button;
			
			//--------------------------------
//RECTS							- -- - - ---- -- - -
	public float       MainMenu_ButtonW;
	/// <summary>
	/// MainMenu_ButtonW and this height size the mode, reset, demo, walk, fly and speed buttons
	/// alike. Only the load, exit and selection icon buttons have sizes of their own.
	/// </summary>
	public float       MainMenu_ButtonH;
	/// <summary>
	/// Each X/Y pair is the top-left corner of one main menu button, as a fraction of screen width
	/// and height. Main_Menu_Mode below holds which panel is open: 0 none, 1 architecture, 2
	/// services, 3 fittings, 4 navigation.
	/// </summary>
	public float       Architecture_Mode_ButtonX;
	public float       Architecture_Mode_ButtonY;
	public float       Services_Mode_ButtonX;
	public float       Services_Mode_ButtonY;
	public float       Fittings_Mode_ButtonX;
	public float       Fittings_Mode_ButtonY;
	public float       Nav_Mode_ButtonX;
	public float       Nav_Mode_ButtonY;
	public float       Reset_ButtonX;
	public float       Reset_ButtonY;
	
	
	
	
	
//STATES						- -- - - ---- -- - -
          public int         Main_Menu_Mode;
//Nav Mode					--------------------

           public Texture Nav_Mode_Background;
			//--------------------------------
//RECTS							- -- - - ---- -- - -
			public float       Nav_Fly_Mode_ButtonX;
			/// <summary>
			/// Corners of the walk and fly buttons, drawn only while the navigation panel (mode 4)
			/// is open.
			/// </summary>
			public float       Nav_Fly_Mode_ButtonY;
			public float       Nav_Walk_Mode_ButtonX;
			public float       Nav_Walk_Mode_ButtonY;	
		
//STATES						- -- - - ---- -- - -
          public bool        Nav_Fly_Mode_On;
          /// <summary>
          /// Nav_Fly_Mode_On picks fly or walk movement, and Nav_Speed_On shows the speed picker
          /// for that movement. Closing a panel from its main menu button clears Nav_Speed_On, and
          /// so does picking a speed.
          /// </summary>
          public bool        Nav_Speed_On;

			//Walk  Speed Menu			- - - - - ---- -- - -

			public Texture     Nav_Walk_Speed_Background;

			//--------------------------------
//RECTS							- -- - - ---- -- - -
		 public float       Nav_Walk_Slow_ButtonX;
		 /// <summary>
		 /// Corners of the three walk speed buttons drawn over Nav_Walk_Speed_Background.
		 /// </summary>
		 public float       Nav_Walk_Slow_ButtonY;
		 public float       Nav_Walk_Med_ButtonX;
		 public float       Nav_Walk_Med_ButtonY;
		 public float       Nav_Walk_Fast_ButtonX;
		 public float       Nav_Walk_Fast_ButtonY;
		
//STATES						- -- - - ---- -- - -
		 public int         Nav_Walk_Speed_Mode;
//VALUES						- -- - - ---- -- - -
		 public float       Nav_Walk_Speed_Slow;
		 /// <summary>
		 /// Nav_Walk_Speed_Mode 0, 1 or 2 selects the Slow, Med or Fast value. The chosen value is
		 /// sent with SetSpeed when a walk speed button is pressed, or when switching from fly back
		 /// to walk. Any other mode value sends nothing.
		 /// </summary>
		 public float       Nav_Walk_Speed_Med;
		 public float       Nav_Walk_Speed_Fast; 

//Nav Fly Mode				--------------------
          public Texture     Nav_Fly_Speed_Background;
			
//--------------------------------
//RECTS							- -- - - ---- -- - -
		   public float       Nav_Fly_Slow_ButtonX;
		   /// <summary>
		   /// Corners of the three fly speed buttons drawn over Nav_Fly_Speed_Background.
		   /// </summary>
		   public float       Nav_Fly_Slow_ButtonY;
		   public float       Nav_Fly_Med_ButtonX;
		   public float       Nav_Fly_Med_ButtonY;
		   public float       Nav_Fly_Fast_ButtonX;
		   public float       Nav_Fly_Fast_ButtonY;
		
//STATES						- -- - - ---- -- - -
		   public int         Nav_Fly_Speed_Mode;
//VALUES						- -- - - ---- -- - -
		   public float       Nav_Fly_Speed_Slow;
		   /// <summary>
		   /// Same scheme as the walk speeds, indexed by Nav_Fly_Speed_Mode. The value is sent when
		   /// a fly speed is picked, or when switching from walk to fly.
		   /// </summary>
		   public float       Nav_Fly_Speed_Med;
		   public float       Nav_Fly_Speed_Fast;

//Selection Buttons			--------------------

//IMAGES						- -- - - ---- -- - -
		   public Texture     Selection_Button_Icon_On;
		   /// <summary>
		   /// A tally grid cell shows the On texture when it is the row's current choice and Off
		   /// otherwise. Only Off cells change anything when clicked.
		   /// </summary>
		   public Texture     Selection_Button_Icon_Off;

//RECTS							- -- - - ---- -- - -
		   public float       Selection_Button_Icon_W;
		   /// <summary>
		   /// Cell size as fractions of the screen, shared by all three tally panels.
		   /// </summary>
		   public float       Selection_Button_Icon_H;

//Sub Menu Exit Buttons		--------------------

		   public float     SubMenuExitButtonW;
		   /// <summary>
		   /// Fractions for the exit button drawn on each tally panel.
		   /// </summary>
		   public float     SubMenuExitButtonH;
		   public float     SubMenuExitButtonX;
		   public float     SubMenuExitButtonY;

//Main Menu Architecture	--------------------

         public Texture     Architecture_Mode_Background;
		
//--------------------------------
//X PositionArray				- -- - - ---- -- - -
         public float[]  Architecture_Tally_X_position;
		
//STATES						- -- - - ---- -- - -
         public int[]   Architecture_Tally_Object_State;
//EQUALS						- -- - - ---- -- - -
         public GameObject[]   Architecture_Objects;
//Y Position					- -- - - ---- -- - -
         public float[]  Architecture_Tally_Y_position;
//Main Menu Services		--------------------
         public Texture     Services_Mode_Background;
		
//--------------------------------
//X PositionArray				- -- - - ---- -- - -
         public float[]  Services_Tally_X_position;
//Y Position					- -- - - ---- -- - -
         public float[]  Services_Tally_Y_position;
//STATES						- -- - - ---- -- - -
         public int[]   Services_Tally_Object_State;
//EQUALS						- -- - - ---- -- - -
         public GameObject[]   Services_Objects;
//Main Menu Fittings		--------------------
         public Texture     Fittings_Mode_Background;
	
//X PositionArray				- -- - - ---- -- - -
         public float[]  Fittings_Tally_X_position;
//Y Position					- -- - - ---- -- - -
         public float[]  Fittings_Tally_Y_position;
//STATES						- -- - - ---- -- - -
         public int[]   Fittings_Tally_Object_State;
//EQUALS						- -- - - ---- -- - -
         public GameObject[]   Fittings_Objects;
//There are no rules here, only that each mode needs to have a same size array

//GameObjects					--------------------
         public GameObject POVcameraController;
         /// <summary>
         /// Each object listed here gets a "Chat" message: disable touch on the load screen, enable
         /// touch on the main menu. The message is sent on every OnGUI call.
         /// </summary>
         public GameObject[] EnableDisableTouchEnds;

//Cameras						--------------------
         public Camera POVCamera;
         /// <summary>
         /// Only one of the two cameras is enabled at a time; Start and the demo toggle always
         /// switch them together.
         /// </summary>
         public Camera DemoCamera;

//Demo Mode					--------------------
         public bool DemoMode;

//IMAGES						- -- - - ---- -- - -
         public Texture Demo_Button;
		
//RECTS							- -- - - ---- -- - -
         public float Demo_ButtonX;
         /// <summary>
         /// Demo button corner; its size comes from MainMenu_ButtonW and MainMenu_ButtonH.
         /// </summary>
         public float Demo_ButtonY;



// Use this for initialization
	public void Start () {
		// Starts outside demo mode with the POV camera live. The loops below then set the same
		// tally defaults the reset button restores.
		DemoMode = false;
		DemoCamera.camera.enabled = false;
		POVCamera.camera.enabled = true;

		// Each loop runs to the length of the category's Y position array and indexes its objects
		// and states with the same i, so those arrays must be at least as long.
		for (int i = 0; i < Architecture_Tally_Y_position.Length; i++)
		{
		                            Architecture_Objects[i].SetActive(true);
                                    // Object 2 is switched off after each activation, so after the
                                    // loop every architecture object is active except index 2.
                                    // This needs at least three objects.
                                    Architecture_Objects[2].SetActive(false);

			 Architecture_Tally_Object_State[i] = 0;

                   // Setting slot 0 to -1 on every pass leaves the final array as -1 followed by
                   // zeros; four rows give [-1, 0, 0, 0]. A -1 in slot 0 means no whole-column
                   // choice is active in the grid.
                   Architecture_Tally_Object_State[0] = -1;
		}

		// Same defaults for services: all objects active, states -1 then zeros.
		for (int i = 0; i < Services_Tally_Y_position.Length; i++)
		{
                               Services_Objects[i].SetActive(true);
           				       Services_Tally_Object_State[i] = 0;
					           Services_Tally_Object_State[0] = -1;
		}

		for (int i = 0; i < Fittings_Tally_Y_position.Length; i++)
		{
                               Fittings_Objects[i].SetActive(true);
					           Fittings_Tally_Object_State[i] = 0;

					           Fittings_Tally_Object_State[0] = -1;
                               // Fittings state 12 starts at 2, which the apply loop at the end of
                               // OnGUI turns into a deactivated object. The array needs at least
                               // 13 entries.
                               Fittings_Tally_Object_State[12] = 2;
		}
	}
	
	/// <summary>
	/// Runs for every GUI event, so each branch below redraws and re-sends its messages many times
	/// per second. State changes made by a click are visible to all code that runs after them in
	/// the same call.
	/// </summary>
	public void OnGUI () {
		
		// Load screen: orbit and touch are disabled on every call while it shows, and a
		// full-screen background sits under a single invisible button.
		if (LoadScene == 0)
		{

			POVcameraController.SendMessage("Listen", "Disable Orbit");
			for (int i = 0; i < EnableDisableTouchEnds.Length; i++)
			{
			EnableDisableTouchEnds[i].SendMessage( "Chat", "disable touch" );

			}
    	GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LoadSceneBackground);
  	//Load Scene
	if (GUI.Button(new Rect( (Screen.width * LoadSceneButtonX), (Screen.height * LoadSceneButtonY), (Screen.width * LoadSceneButtonW), (Screen.height  * LoadSceneButtonH)), "", "")){
	 // Clicking the button's rect moves to the main menu. Because the LoadScene == 1 check follows
	 // this block, the main menu branch already runs in this same call.
	 LoadScene = 1;
	}
		}

		if (LoadScene == 1)
		{
			// Re-enables orbit and touch on every call while the main menu shows, undoing the load
			// screen messages.
			POVcameraController.SendMessage("Listen", "Enable Orbit");

			for (int i = 0; i < EnableDisableTouchEnds.Length; i++)
			{
			EnableDisableTouchEnds[i].SendMessage( "Chat", "enable touch" );

			}
			//Main Menu
			int width  = Screen.width;
			// Screen size is read once here and reused for every rect in the menu.
			int height  = Screen.height;
			GUI.DrawTexture(new Rect(0, 0, width, height), MainMenu_Background);

			// Each mode button toggles its panel. Pressing Architecture while mode is 1 closes it
			// to 0 and hides the speed picker; otherwise it opens mode 1, replacing whatever panel
			// was open. Services, Fittings and Nav below follow the same pattern with 2, 3 and 4.
			if (GUI.Button(new Rect( (width * Architecture_Mode_ButtonX), (height * Architecture_Mode_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
			 if (Main_Menu_Mode == 1) 
			 {
	         	Main_Menu_Mode = 0;
				Nav_Speed_On = false;
			 }
			 else
			 {
	         	Main_Menu_Mode = 1;
			 }
			}
			
			if (GUI.Button(new Rect( (width * Services_Mode_ButtonX), (height * Services_Mode_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
			 if (Main_Menu_Mode == 2) 
			 {
	         	Main_Menu_Mode = 0;
				Nav_Speed_On = false;

			 }
			 else
			 {
	         	Main_Menu_Mode = 2;
			 }
			}

			if (GUI.Button(new Rect( (width * Fittings_Mode_ButtonX), (height * Fittings_Mode_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
			 if (Main_Menu_Mode == 3) 
			 {
	         	Main_Menu_Mode = 0;
				Nav_Speed_On = false;
			 }
			 else
			 {
	         	Main_Menu_Mode = 3;
			 }
			}

			if (GUI.Button(new Rect( (width * Nav_Mode_ButtonX), (height * Nav_Mode_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
			 if (Main_Menu_Mode == 4) 
			 {
	         	Main_Menu_Mode = 0;
				Nav_Speed_On = false;
			 }
			 else
			 {
	         	Main_Menu_Mode = 4;
			 }
			}
			
			// Reset closes any panel and restores the tally defaults from Start. DemoMode, the
			// cameras and the walk/fly settings are left as they are.
			if (GUI.Button(new Rect( (width * Reset_ButtonX), (height * Reset_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), Reset_Button, "")){
                 Main_Menu_Mode = 0;
				Nav_Speed_On = false;


		// Same three default loops as Start, including object 2 switched off and fittings state 12
		// set to 2.
		for (int i = 0; i < Architecture_Tally_Y_position.Length; i++)
		{
                              Architecture_Objects[i].SetActive(true);
                              Architecture_Objects[2].SetActive(false);
			    
				 Architecture_Tally_Object_State[i] = 0;

                     Architecture_Tally_Object_State[0] = -1;
		}

		for (int i = 0; i < Services_Tally_Y_position.Length; i++)
		{
                     Services_Objects[i].SetActive(true);	
					 Services_Tally_Object_State[i] = 0;
					 Services_Tally_Object_State[0] = -1;
		}

		for (int i = 0; i < Fittings_Tally_Y_position.Length; i++)
		{
                   Fittings_Objects[i].SetActive(true);
				 Fittings_Tally_Object_State[i] = 0;
				 Fittings_Tally_Object_State[0] = -1;
                 Fittings_Tally_Object_State[12] = 2;
		}
			}

			
			// Demo Mode Button
				if (GUI.Button(new Rect( (width * Demo_ButtonX), (height * Demo_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), Demo_Button, "")){
			 // Toggles demo mode and keeps one camera enabled: demo on enables DemoCamera and
			 // disables POVCamera, demo off does the reverse.
			 if (DemoMode == false) 
			 {
					DemoMode = true;
				DemoCamera.camera.enabled = true;
		        POVCamera.camera.enabled = false; 	
			 }
			 else
			 {
					DemoMode = false;
				DemoCamera.camera.enabled = false;
		        POVCamera.camera.enabled = true; 	
			 }
				}
			
			
				// Architecture panel, drawn over the main menu. Its grid has one row per Y
				// position and one column per X position. Each row's state is the column last
				// chosen for it, and column 4 has a special meaning described below.
				if (Main_Menu_Mode == 1)
				{
					GUI.DrawTexture(new Rect(0, 0, width, height), Architecture_Mode_Background);
					//SubMenuExitButton
					if (GUI.Button(new Rect( (width * SubMenuExitButtonX), (height * SubMenuExitButtonY), (width * SubMenuExitButtonW), (height  * SubMenuExitButtonH)), "", "")){
				    // Sets the mode back to 0, but the rest of this panel still draws in this call
				    // because its check has already passed.
				    Main_Menu_Mode = 0;
				    }
					
			// Slot 0 of the state array doubles as the top row's choice. It is reread for every
			// cell, so a click earlier in this pass changes how the remaining cells draw.
			for (int i = 0; i < Architecture_Tally_Y_position.Length; i++)
			{
			 for (int o = 0; o < Architecture_Tally_X_position.Length; o++)
			 {
			 
			       // Branch for when no whole-column choice is active, the default after Start or
			       // after any single-row click.
			       if(Architecture_Tally_Object_State[0] == -1) // case if both buttons are empty or nothing already selected
				   {
					   // Row 0 is the all-rows row: picking a column there writes it into every
					   // row.
					   if (i == 0) //top row
					   {
			           // o starts at 0 and slot 0 is -1 here, so this On case never matches and
			           // every top-row cell draws Off.
			           if (o == Architecture_Tally_Object_State[0])
			     	   {
			           if (GUI.Button(new Rect( (width * Architecture_Tally_X_position[o]) , (height * Architecture_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			           }}
			           else
			           {
			           // Clicking top-row column o sets every row to o. Column 1 with four rows
			           // gives [1, 1, 1, 1], which moves drawing to the branch for an active
			           // whole-column choice.
			           if (GUI.Button(new Rect( (width * Architecture_Tally_X_position[o]) , (height * Architecture_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					   for (int u = 0; u < Architecture_Tally_Y_position.Length; u++)
					   {
					   // Column 4 in the top row shows architecture alone: all architecture states
					   // become 0 and every services and fittings state becomes 2, which hides
					   // those objects. It runs once per row u, writing the same values each time.
					   if (o == 4)
					   {
							for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 0;
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 2;
							}
					   }
					   else
					   {
					   // Only reached for columns other than 4.
					   Architecture_Tally_Object_State[u] = o;
					   
					   
					   }
					   }
				       }}
					   }
					   else
			           {
				       // Below the top row, each row lights the column stored in its own slot.
				       if (Architecture_Tally_Object_State[i] == o)
			     	   {
			           if (GUI.Button(new Rect( (width * Architecture_Tally_X_position[o]) , (height * Architecture_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			           }
					   }
			           else
			           {
			           if (GUI.Button(new Rect( (width * Architecture_Tally_X_position[o]) , (height * Architecture_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					   
					   
					   
					   
					   // Column 4 on a single row first sets every state in all three categories
					   // to 2 (hidden). The lines below then give this row state 4, so this row's
					   // object stays shown while the other rows are hidden.
					   if (o == 4)
					   {
							for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 2;
			
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 2;
							}
					   }
					   
					   
					   // Any single-row click stores the column for row i and clears the
					   // whole-column choice. Clicking row 2, column 3 on [1, 1, 1, 1] gives [-1,
					   // 1, 3, 1].
					   Architecture_Tally_Object_State[i] = o;
					   Architecture_Tally_Object_State[0] = -1;
			    	   }
					   }}
				   
				   }
				   
				   else if(Architecture_Tally_Object_State[0] >= 0) // If a button one was already selected
				   {
				   // Branch for an active whole-column choice. The top row draws the same way, but
				   // with its chosen column now lit.
				   if (i == 0)
				   {
			           if (o == Architecture_Tally_Object_State[0])
			     	   {
			           if (GUI.Button(new Rect( (width * Architecture_Tally_X_position[o]) , (height * Architecture_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			           }}
			           else
			           {
			           if (GUI.Button(new Rect( (width * Architecture_Tally_X_position[o]) , (height * Architecture_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					   // Same whole-column write as above; clicking another top-row column moves
					   // every row to that column.
					   for (int u = 0; u < Architecture_Tally_Y_position.Length; u++)
					   {
					   if (o == 4)
					   {
							for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 0;
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 2;
							}
					   }
					   else
					   {
					   Architecture_Tally_Object_State[u] = o;
					   }
					   }
					   
				       }}}
			           else
			           {
					      // While a whole-column choice is active, every lower row lights the
					      // column held in slot 0 rather than its own slot.
					      if (o == Architecture_Tally_Object_State[0])
			     	     {
			            if (GUI.Button(new Rect( (width * Architecture_Tally_X_position[o]) , (height * Architecture_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			            }}
			            else
			            {
			             // A click on a lower row leaves whole-column mode as in the earlier
			             // branch. Column 4 hides all three categories, then the row gets the
			             // column and slot 0 returns to -1.
			             if (GUI.Button(new Rect( (width * Architecture_Tally_X_position[o]) , (height * Architecture_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					     
					     			   if (o == 4)
					   {
							for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 2;
			
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 2;
							}
					   }
					     
					   Architecture_Tally_Object_State[i] = o;
					   Architecture_Tally_Object_State[0] = -1;
				         }}}
				   }}
				}
				}
				
				
				// Services panel: the same grid logic as architecture, applied to the services
				// arrays.
				if (Main_Menu_Mode == 2)
				{
					GUI.DrawTexture(new Rect(0, 0, width, height), Services_Mode_Background);
					//SubMenuExitButton
					if (GUI.Button(new Rect( (width * SubMenuExitButtonX), (height * SubMenuExitButtonY), (width * SubMenuExitButtonW), (height  * SubMenuExitButtonH)), "", "")){
				    Main_Menu_Mode = 0;
				    }
					
			for (int i = 0; i < Services_Tally_Y_position.Length; i++)
			{
			 for (int o = 0; o < Services_Tally_X_position.Length; o++)
			 {
			 
			       if(Services_Tally_Object_State[0] == -1) // case if both buttons are empty or nothing already selected
				   {
					   if (i == 0) //top row
					   {
			           if (o == Services_Tally_Object_State[0])
			     	   {
			           if (GUI.Button(new Rect( (width * Services_Tally_X_position[o]) , (height * Services_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			           }}
			           else
			           {
			           if (GUI.Button(new Rect( (width * Services_Tally_X_position[o]) , (height * Services_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					   for (int u = 0; u < Services_Tally_Y_position.Length; u++)
					   {
					   // Here column 4 shows services alone: services states become 0, while
					   // architecture and fittings become 2.
					   if (o == 4)
					   {
							for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 0;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 2;
							}
					   }
					   else
					   {
					   Services_Tally_Object_State[u] = o;
					   }
					   }
				       }}
					   }
					   else
			           {
				       if (Services_Tally_Object_State[i] == o)
			     	   {
			           if (GUI.Button(new Rect( (width * Services_Tally_X_position[o]) , (height * Services_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			           }}
			           else
			           {
			           if (GUI.Button(new Rect( (width * Services_Tally_X_position[o]) , (height * Services_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					   
					   
					   
					   
					   
					   // Single-row column 4 hides all three categories before this row is set to
					   // 4.
					   if (o == 4)
					   {
						    for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 2;
			
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 2;
							}
					   }
					   
					   
					   // Stores the row's column and drops back to no whole-column choice.
					   Services_Tally_Object_State[i] = o;
					   Services_Tally_Object_State[0] = -1;
			    	   }
					   }}
				   
				   }
				   
				   else if(Services_Tally_Object_State[0] >= 0) // If a button one was already selected
				   {
				   if (i == 0)
				   {
			           if (o == Services_Tally_Object_State[0])
			     	   {
			           if (GUI.Button(new Rect( (width * Services_Tally_X_position[o]) , (height * Services_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			           }}
			           else
			           {
			           if (GUI.Button(new Rect( (width * Services_Tally_X_position[o]) , (height * Services_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					   for (int u = 0; u < Services_Tally_Y_position.Length; u++)
					   {
					   if (o == 4)
					   {
						    for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 0;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 2;
							}
					  
					   }
					   else
					   {
					   Services_Tally_Object_State[u] = o;
					   }
					   }
					   
				       }}}
			           else
			           {
					      if (o == Services_Tally_Object_State[0])
			     	     {
			            if (GUI.Button(new Rect( (width * Services_Tally_X_position[o]) , (height * Services_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			            }}
			            else
			            {
			             if (GUI.Button(new Rect( (width * Services_Tally_X_position[o]) , (height * Services_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					     
					     			   if (o == 4)
					   {
						    for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 2;
			
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 2;
							}
					   }
					     
					   Services_Tally_Object_State[i] = o;
					   Services_Tally_Object_State[0] = -1;
				         }}}
				   }}
				}
				}
				
				
				
				
				
				//Fittings
				if (Main_Menu_Mode == 3)
				{
					// Fittings panel, drawn with the same grid logic as the other two, applied to
					// the fittings arrays.
					GUI.DrawTexture(new Rect(0, 0, width, height), Fittings_Mode_Background);
					//SubMenuExitButton
					if (GUI.Button(new Rect( (width * SubMenuExitButtonX), (height * SubMenuExitButtonY), (width * SubMenuExitButtonW), (height  * SubMenuExitButtonH)), "", "")){
				    Main_Menu_Mode = 0;
				    }
					
			for (int i = 0; i < Fittings_Tally_Y_position.Length; i++)
			{
			 for (int o = 0; o < Fittings_Tally_X_position.Length; o++)
			 {
			 
			       if(Fittings_Tally_Object_State[0] == -1) // case if both buttons are empty or nothing already selected
				   {
					   if (i == 0) //top row
					   {
			           if (o == Fittings_Tally_Object_State[0])
			     	   {
			           if (GUI.Button(new Rect( (width * Fittings_Tally_X_position[o]) , (height * Fittings_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			           }}
			           else
			           {
			           if (GUI.Button(new Rect( (width * Fittings_Tally_X_position[o]) , (height * Fittings_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					   for (int u = 0; u < Fittings_Tally_Y_position.Length; u++)
					   {
					   // Column 4 in the top row shows fittings alone: fittings become 0, while
					   // architecture and services become 2.
					   if (o == 4)
					   {
							for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 0;
							}
					   }
					   else
					   {
					   Fittings_Tally_Object_State[u] = o;
					   }
					   }
				       }}
					   }
					   else
			           {
				       if (Fittings_Tally_Object_State[i] == o)
			     	   {
			           if (GUI.Button(new Rect( (width * Fittings_Tally_X_position[o]) , (height * Fittings_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			           }}
			           else
			           {
			           if (GUI.Button(new Rect( (width * Fittings_Tally_X_position[o]) , (height * Fittings_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					   
					   
					   
					   
					   
					   if (o == 4)
					   {
						for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 2;
							}
					   }
					   
					   // Stores the row's column and returns slot 0 to -1, as in the other panels.
					   Fittings_Tally_Object_State[i] = o;
					   Fittings_Tally_Object_State[0] = -1;
			    	   }
					   }}
				   
				   }
				   
				   else if(Fittings_Tally_Object_State[0] >= 0) // If a button one was already selected
				   {
				   if (i == 0)
				   {
			           if (o == Fittings_Tally_Object_State[0])
			     	   {
			           if (GUI.Button(new Rect( (width * Fittings_Tally_X_position[o]) , (height * Fittings_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			           }}
			           else
			           {
			           if (GUI.Button(new Rect( (width * Fittings_Tally_X_position[o]) , (height * Fittings_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					   for (int u = 0; u < Fittings_Tally_Y_position.Length; u++)
					   {
					   if (o == 4)
					   {
						   	for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 0;
							}
					   }
					   else
					   {
					   Fittings_Tally_Object_State[u] = o;
					   }
					   }
					   
				       }}}
			           else
			           {
					      if (o == Fittings_Tally_Object_State[0])
			     	     {
			            if (GUI.Button(new Rect( (width * Fittings_Tally_X_position[o]) , (height * Fittings_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_On, "")){
			            }}
			            else
			            {
			             if (GUI.Button(new Rect( (width * Fittings_Tally_X_position[o]) , (height * Fittings_Tally_Y_position[i]), (width * Selection_Button_Icon_W), (height  * Selection_Button_Icon_H)), Selection_Button_Icon_Off, "")){
					     
					     			   if (o == 4)
					   {
						    for (int w = 0; w < Architecture_Tally_Y_position.Length; w++)
							{
							Architecture_Tally_Object_State[w] = 2;
			
							}
							
							for (int w = 0; w < Services_Tally_Y_position.Length; w++)
							{
							Services_Tally_Object_State[w] = 2;
							}
							
							for (int w = 0; w < Fittings_Tally_Y_position.Length; w++)
							{
							Fittings_Tally_Object_State[w] = 2;
							}
					   }
					     
					   Fittings_Tally_Object_State[i] = o;
					   Fittings_Tally_Object_State[0] = -1;
				         }}}
				   }}
				}
				}
				
				//Nav
				
				if (Main_Menu_Mode == 4)
				{
					// Navigation panel: walk and fly buttons, an optional speed picker, and the
					// movement mode message.
					GUI.DrawTexture(new Rect(0, 0, width, height), Nav_Mode_Background);
					
					//Walk Button
					if (GUI.Button(new Rect( (width * Nav_Walk_Mode_ButtonX), (height * Nav_Walk_Mode_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
				    
					// Walk while flying switches to walk, opens the walk speed picker and sends
					// the last chosen walk speed. Walk while already walking only shows or hides
					// the picker.
					if (Nav_Fly_Mode_On == true)
		            {
					             Nav_Fly_Mode_On = false;
						         Nav_Speed_On = true;
						   // Only speed modes 0 to 2 send a speed; any other value sends none.
						   if (Nav_Walk_Speed_Mode == 0)
						   {
						      POVcameraController.SendMessage( "SetSpeed", Nav_Walk_Speed_Slow );
						   }
						   if (Nav_Walk_Speed_Mode == 1)
						   {
						      POVcameraController.SendMessage( "SetSpeed", Nav_Walk_Speed_Med );
						   }
						   if (Nav_Walk_Speed_Mode == 2)
						   {
						      POVcameraController.SendMessage( "SetSpeed", Nav_Walk_Speed_Fast );
						   }
						  
								}
							  else if (Nav_Speed_On == true)
						    	   {
		                      Nav_Speed_On = false;
							   }
							  else
						       {
		                      Nav_Speed_On = true;
							   }
				    }

					//Fly Button
					if (GUI.Button(new Rect( (width * Nav_Fly_Mode_ButtonX), (height * Nav_Fly_Mode_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
				    
					// Fly mirrors Walk. Switching from walk turns fly on, opens the fly picker and
					// sends the stored fly speed; pressing it while flying toggles the picker.
					if (Nav_Fly_Mode_On == false)
		            {
					             Nav_Fly_Mode_On = true;
						         Nav_Speed_On = true;
						   if (Nav_Fly_Speed_Mode == 0)
						   {
						      POVcameraController.SendMessage( "SetSpeed", Nav_Fly_Speed_Slow );
						   }
						   if (Nav_Fly_Speed_Mode == 1)
						   {
						      POVcameraController.SendMessage( "SetSpeed", Nav_Fly_Speed_Med );
						   }
						   if (Nav_Fly_Speed_Mode == 2)
						   {
						      POVcameraController.SendMessage( "SetSpeed", Nav_Fly_Speed_Fast );
						   }
						  
								}
							  else if (Nav_Speed_On == true)
						    	   {
		                      Nav_Speed_On = false;
							   }
							  else
						       {
		                      Nav_Speed_On = true;
							   }
				    }

					// Fly speed picker over its own background. Each button stores its index in
					// Nav_Fly_Speed_Mode, sends the matching value and closes the picker.
					if (Nav_Fly_Mode_On == true && Nav_Speed_On == true)
					{
						
		              GUI.DrawTexture(new Rect(0, 0, width, height), Nav_Fly_Speed_Background);
		              //Slow Button
			          if (GUI.Button(new Rect( (width * Nav_Fly_Slow_ButtonX), (height * Nav_Fly_Slow_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
					  // The index kept here is what the fly button resends on the next switch from
					  // walk.
					  Nav_Fly_Speed_Mode = 0;
					  POVcameraController.SendMessage( "SetSpeed", Nav_Fly_Speed_Slow );
					  Nav_Speed_On = false;
				    }
					
					//Med Button
					if (GUI.Button(new Rect( (width * Nav_Fly_Med_ButtonX), (height * Nav_Fly_Med_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
					Nav_Fly_Speed_Mode = 1;
					POVcameraController.SendMessage( "SetSpeed", Nav_Fly_Speed_Med );
					Nav_Speed_On = false;
					}
					
					//Fast Button
					if (GUI.Button(new Rect( (width * Nav_Fly_Fast_ButtonX), (height * Nav_Fly_Fast_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
					Nav_Fly_Speed_Mode = 2;
					POVcameraController.SendMessage( "SetSpeed", Nav_Fly_Speed_Fast );
					Nav_Speed_On = false;
					}
					}
					// Walk speed picker, the same as the fly one but for the walk values.
					if (Nav_Fly_Mode_On == false && Nav_Speed_On == true)
					{
		              GUI.DrawTexture(new Rect(0, 0, width, height), Nav_Walk_Speed_Background);
					
		              //Slow Button
			          if (GUI.Button(new Rect( (width * Nav_Walk_Slow_ButtonX), (height * Nav_Walk_Slow_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
					  // The walk button resends this index's value on the next switch from fly.
					  Nav_Walk_Speed_Mode = 0;
					  POVcameraController.SendMessage( "SetSpeed", Nav_Walk_Speed_Slow );
					  Nav_Speed_On = false;
				    }
					
					//Med Button
					if (GUI.Button(new Rect( (width * Nav_Walk_Med_ButtonX), (height * Nav_Walk_Med_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
					Nav_Walk_Speed_Mode = 1;
					POVcameraController.SendMessage( "SetSpeed", Nav_Walk_Speed_Med );
					Nav_Speed_On = false;
					}
					
					//Fast Button
					if (GUI.Button(new Rect( (width * Nav_Walk_Fast_ButtonX), (height * Nav_Walk_Fast_ButtonY), (width * MainMenu_ButtonW), (height  * MainMenu_ButtonH)), "", "")){
					Nav_Walk_Speed_Mode = 2;
					POVcameraController.SendMessage( "SetSpeed", Nav_Walk_Speed_Fast );
					Nav_Speed_On = false;
					}		
	
					}



		// Tells the POV controller the movement mode on every call while the navigation panel is
		// open. With the panel closed, no Fly or Walk message is sent.
		if (Nav_Fly_Mode_On == true)
		{
	       POVcameraController.SendMessage( "Listen", "Fly" );
		}
		
		if (Nav_Fly_Mode_On == false)
		{
	       POVcameraController.SendMessage( "Listen", "Walk" );
		}
					
				}				
				
				
				
				
				
				
				// Applies the architecture states to their objects on every call, whichever panel
				// is open. The loop starts at 1, so slot 0 (the whole-column choice) is never
				// applied to object 0, and object 2 is handled separately.
				for (int i = 1; i < Architecture_Tally_Y_position.Length; i++)
				{
				if (i != 2)
				
				{
				// State 0: active, highlight off, every material set to the Diffuse shader.
				if (Architecture_Tally_Object_State[i] == 0)
				{
				Architecture_Objects[i].SetActive(true);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[i].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				// State 1: active, highlight off, materials set to Transparent/Specular.
				if (Architecture_Tally_Object_State[i] == 1)
				{
				Architecture_Objects[i].SetActive(true);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[i].renderer.materials[o].shader = Shader.Find ("Transparent/Specular");
				}
				}
				
					// State 2: deactivated, with materials reset to Diffuse.
					if (Architecture_Tally_Object_State[i] == 2)
					{
					  Architecture_Objects[i].SetActive(false);
					  Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[i].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				
				// State 3: active with highlight on; shaders are left as they are.
				if (Architecture_Tally_Object_State[i] == 3)
				{
				Architecture_Objects[i].SetActive(true);
				Architecture_Objects[i].SendMessage( "Chat", "HighlightOn", SendMessageOptions.DontRequireReceiver);
				}

				// State 4: shown like state 0, active with Diffuse materials. Values outside 0 to
				// 4 match no case and leave the object unchanged.
				if (Architecture_Tally_Object_State[i] == 4)
				{
				Architecture_Objects[i].SetActive(true);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[i].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				}
				
				
				else //case for the interior
				{
				// Object 2 depends on both its own state and row 1's state. With its own state at
				// 0, 1 or 3, it is shown only while row 1 is 1 or 2, and hidden while row 1 is 0
				// or 3. Here i is 2, so Architecture_Objects[i] and Architecture_Objects[2] are
				// the same object.
				if (Architecture_Tally_Object_State[2] == 0 && Architecture_Tally_Object_State[1] == 0 )
				{
				Architecture_Objects[2].SetActive(false);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				// Its state 0 with row 1 at 1 or 2: shown with Diffuse.
				if (Architecture_Tally_Object_State[2] == 0 && Architecture_Tally_Object_State[1] == 1)
				{
				Architecture_Objects[i].SetActive(true);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				if (Architecture_Tally_Object_State[2] == 0 && Architecture_Tally_Object_State[1] == 2)
				{
				Architecture_Objects[i].SetActive(true);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				if (Architecture_Tally_Object_State[2] == 0 && Architecture_Tally_Object_State[1] == 3)
				{
				Architecture_Objects[2].SetActive(false);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				
				// Its state 1: hidden when row 1 is 0 or 3, shown as Transparent/Specular when row
				// 1 is 1 or 2.
				if (Architecture_Tally_Object_State[2] == 1 && Architecture_Tally_Object_State[1] == 0 )
				{
				Architecture_Objects[2].SetActive(false);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				if (Architecture_Tally_Object_State[2] == 1 && Architecture_Tally_Object_State[1] == 1)
				{
				Architecture_Objects[i].SetActive(true);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Transparent/Specular");
				}
				}
				if (Architecture_Tally_Object_State[2] == 1 && Architecture_Tally_Object_State[1] == 2)
				{
				Architecture_Objects[i].SetActive(true);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Transparent/Specular");
				}
				}
				if (Architecture_Tally_Object_State[2] == 1 && Architecture_Tally_Object_State[1] == 3)
				{
				Architecture_Objects[2].SetActive(false);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				
					// State 2 hides object 2 whatever row 1 holds.
					if (Architecture_Tally_Object_State[2] == 2)
					{
					  Architecture_Objects[2].SetActive(false);
					  Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				
				// Its state 3: hidden when row 1 is 0 or 3, shown highlighted with Diffuse when
				// row 1 is 1 or 2.
				if (Architecture_Tally_Object_State[2] == 3 && Architecture_Tally_Object_State[1] == 0 )
				{
				Architecture_Objects[2].SetActive(false);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				if (Architecture_Tally_Object_State[2] == 3 && Architecture_Tally_Object_State[1] == 1)
				{
				Architecture_Objects[i].SetActive(true);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOn", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				if (Architecture_Tally_Object_State[2] == 3 && Architecture_Tally_Object_State[1] == 2)
				{
				Architecture_Objects[i].SetActive(true);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOn", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				if (Architecture_Tally_Object_State[2] == 3 && Architecture_Tally_Object_State[1] == 3)
				{
				Architecture_Objects[2].SetActive(false);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}


				// State 4 always shows object 2 with Diffuse. If row 1 holds 4 and object 2's
				// state is 0, 1 or 3, no case here matches and object 2 keeps its last look.
				if (Architecture_Tally_Object_State[2] == 4)
				{
				Architecture_Objects[i].SetActive(true);
                Architecture_Objects[i].SendMessage( "Chat", "HighlightOff", SendMessageOptions.DontRequireReceiver);

				for (int o = 0; o < Architecture_Objects[i].renderer.materials.Length; o++)
				{	
				Architecture_Objects[2].renderer.materials[o].shader = Shader.Find ("Diffuse");
				}
				}
				
					

				
				
				}
				

				}
				
				
				// Services and fittings states control only visibility: 2 hides the object, while
				// 0, 1, 3 and 4 show it. Slot 0 usually holds -1, which matches no case and leaves
				// object 0 as it was.
				for (int i = 0; i < Services_Tally_Y_position.Length; i++)
				{
				if (Services_Tally_Object_State[i] == 0)
				{
				Services_Objects[i].SetActive(true);
				}
				if (Services_Tally_Object_State[i] == 1)
				{
				Services_Objects[i].SetActive(true);
				}
					if (Services_Tally_Object_State[i] == 2)
					{
					  Services_Objects[i].SetActive(false);
					}
				
				if (Services_Tally_Object_State[i] == 3)
				{
				Services_Objects[i].SetActive(true);
				}

				if (Services_Tally_Object_State[i] == 4)
				{
				Services_Objects[i].SetActive(true);
				}
				}
				
				
				
				
				
				// Same visibility mapping for fittings, which is how state 12 from Start hides
				// fittings object 12.
				for (int i = 0; i < Fittings_Tally_Y_position.Length; i++)
				{
				if (Fittings_Tally_Object_State[i] == 0)
				{
				Fittings_Objects[i].SetActive(true);
				}
				if (Fittings_Tally_Object_State[i] == 1)
				{
				Fittings_Objects[i].SetActive(true);
				}
					if (Fittings_Tally_Object_State[i] == 2)
					{
					  Fittings_Objects[i].SetActive(false);
					}
				
				if (Fittings_Tally_Object_State[i] == 3)
				{
				Fittings_Objects[i].SetActive(true);
				}

				if (Fittings_Tally_Object_State[i] == 4)
				{
				Fittings_Objects[i].SetActive(true);
				}
				}
				
				

	}
	}//OnGUI
}
