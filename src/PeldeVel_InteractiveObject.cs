/*
 * Shows colored text beside the cursor while it hovers over this object's collider; the enter and
 * exit events set the flag that OnGUI reads.
 */
using UnityEngine;

public class PeldeVel_InteractiveObject : MonoBehaviour {
	
	private bool isInfoShadowOn = false;
	public string infoText = "Text Here";
	public Color textColor = Color.black;
	
	public int infoShadowWidth = 200;
	public int infoShadowHeight = 40;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseEnter() {
		isInfoShadowOn = true;
	}
	
	void OnMouseExit() {
		isInfoShadowOn = false;
	}
	
	void OnGUI() {
		if (isInfoShadowOn) {
			// A copy of the label style, so setting its color leaves the skin's own style
			// unchanged.
			GUIStyle lblStyle = new GUIStyle(GUI.skin.label);
			
			lblStyle.normal.textColor = textColor;
			
			int startX = Mathf.FloorToInt(Input.mousePosition.x) + 15;
			// Flips mouse y into GUI y; mouse (100, 700) on a 768-high screen gives 115, 58.
			int startY = Mathf.FloorToInt(Screen.height - Input.mousePosition.y) - 10;
			
			GUILayout.BeginArea(new Rect(startX, startY, infoShadowWidth, infoShadowHeight), string.Empty, GUI.skin.label);
			GUILayout.Label(infoText, lblStyle);
			GUILayout.EndArea();
		}
	}
}
