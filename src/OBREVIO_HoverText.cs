/*
 * Shows a text label beside the mouse while it is over this object's collider; OnMouseEnter and
 * OnMouseExit set the flag that OnGUI reads.
 */
using UnityEngine;

public class OBREVIO_HoverText : MonoBehaviour {
	
	private bool isInfoShadowOn = false;
	public string infoText = "Text Here";
	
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
			int startX = Mathf.FloorToInt(Input.mousePosition.x) + 15;
			// GUI y counts down from the top while mouse y counts up from the bottom, so the code
			// flips it; mouse y 700 on a 768-high screen gives 78.
			int startY = Mathf.FloorToInt(Screen.height - Input.mousePosition.y) + 10;
			GUILayout.BeginArea(new Rect(startX, startY, infoShadowWidth, infoShadowHeight), infoText, GUI.skin.label);
			GUILayout.EndArea();
		}
	}
}
