/*
 * When TouchEnd arrives, calls the named JavaScript function in the hosting web page and passes it
 * the configured parameter string.
 */
using UnityEngine;

public class OBREVIO_CallJavascript : MonoBehaviour {
	
	public string JavascriptFunction;
	public string JavascriptParameter;
	
	// Use this for initialization
	void Start () {
	}
	
	void TouchEnd(){
		Application.ExternalCall(JavascriptFunction, JavascriptParameter);
	}
	
}
