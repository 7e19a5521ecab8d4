/*
 * Opens a centered info window when this object is clicked without dragging, after hiding every
 * other instance's window; the X button closes it. The static gInfoShadowOn flag is set on open
 * and cleared on close.
 */
using UnityEngine;

public class PeldeVel_InfoShadow : MonoBehaviour {
	
	public bool isInfoShadowOn;
	public string infoTitle = "Title";
	public string infoText = "Text";
	
	public int infoShadowWidth = 200;
	public int infoShadowHeight = 200;
	
	public static bool gInfoShadowOn;
	
	private float x, y;
	
	public void SetInfoShadowOn(bool on) {
		isInfoShadowOn = on;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    protected void OnMouseDown()
    {

        // Press position, which OnMouseUp compares against to tell a click from a drag.
        x = Input.mousePosition.x;
        y = Input.mousePosition.y;

    }

    protected void OnMouseUp()
    {
        // Counts as a click only if the pointer moved less than 5 pixels on each axis, such as 3
        // right and 4 up.
        if (Mathf.Abs(Input.mousePosition.x - x) < 5f)
        {
            if (Mathf.Abs(Input.mousePosition.y - y) < 5f)
            {


                // Looks up all instances on every click, so instances created later are included.
                PeldeVel_InfoShadow[] otherInfoShadows = FindObjectsOfType(typeof(PeldeVel_InfoShadow)) as PeldeVel_InfoShadow[];
                if (otherInfoShadows != null)
                {
                    foreach (PeldeVel_InfoShadow shadow in otherInfoShadows)
                    {
                        shadow.isInfoShadowOn = false;
                    }
                }

                isInfoShadowOn = true;
                gInfoShadowOn = true;
            }
        }
    }
	
	void OnGUI() {
		if (isInfoShadowOn) {
			int startX = Mathf.FloorToInt((Screen.width - infoShadowWidth) / 2f);
			int startY = Mathf.FloorToInt((Screen.height - infoShadowHeight) / 2f);
			
			GUILayout.BeginArea(new Rect(startX, startY, infoShadowWidth, infoShadowHeight), infoTitle, GUI.skin.window);
            if (GUI.Button(new Rect(infoShadowWidth - 16, 0, 18, 18), "X", GUI.skin.label))
            {
                isInfoShadowOn = false;
			    gInfoShadowOn = false;
            }
            // Places the text 22 pixels down, under the window title, with a 2-pixel inset at the
            // sides.
            GUI.Label(new Rect(2, 22, infoShadowWidth - 4, infoShadowHeight - 24), infoText);
			GUILayout.EndArea();

		}
	}
}
