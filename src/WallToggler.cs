/*
 * Shows one toggle button per wall, sized and placed as screen fractions from iconW, iconH, iconX
 * and iconY. Each click flips that wall's GameObject and its wallOn flag, and the button's style
 * shows its state. Start turns every wall on.
 */
using UnityEngine;
[System.Serializable]
public class WallToggler : MonoBehaviour {
	public GUISkin skin;
	public GameObject[] walls;
	public string [] icon;
	public float iconW;
	public float iconH;
	public float[] iconX;
	public float[] iconY;
	public bool[] wallOn;
	public void Start () {
		for (int i = 0; i < walls.Length; i++) {
			walls[i].SetActive(true);
			wallOn[i] = true;
			// Wall 0 follows wallOn[8]: hidden while entry 8 is on, otherwise shown if entry 0 is
			// on, so wallOn needs at least nine entries.
			if (wallOn[8]) {
				walls[0].SetActive(false);
			}
			if (wallOn[0] && !wallOn[8]) {
				walls[0].SetActive(true);
			}
		}
	}

	public void OnGUI () {
		var width = Screen.width;
		var height = Screen.height;
		GUI.skin = skin;

		for (int i = 0; i < walls.Length; i++) {
			if (wallOn[i]) {
			if (GUI.Button (new Rect (width*iconX[i], height*iconY[i], width*iconW, height*iconH), icon[i], "active")) {
						wallOn[i] = false;
					walls[i].SetActive(false);
					if (wallOn[8]) {
						walls[0].SetActive(false);
					}
					if (wallOn[0] && !wallOn[8]) {
						walls[0].SetActive(true);
					}
				} 
			}
			else if (GUI.Button(new Rect (width*iconX[i], height*iconY[i], width*iconW, height*iconH), icon[i], "inactive")) {
					wallOn[i] = true;
					walls[i].SetActive(true);
					if (wallOn[8]) {
					walls[0].SetActive(false);
					}
					if (wallOn[0] && !wallOn[8]) {
					walls[0].SetActive(true);
					}					
			}
		}

}
}
