/*
 * Whenever a touch ends, at any distance, calls the page's openwindow JavaScript function with
 * URL.
 */
using UnityEngine;

public class OBREVIO_OpenURL : MonoBehaviour {

	public string URL;
	
	// Use this for initialization
	void Start () {
	}
	
	void TouchEnd(float distance){
		Application.ExternalCall("openwindow", URL);
	}
	
}
