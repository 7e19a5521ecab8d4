/*
 * On TouchEnd, sends its message to Controller's Listen method and logs it, unless Chat received
 * "disable touch"; "enable touch" turns sending back on.
 */
using UnityEngine;
[System.Serializable]
public class MessageButton : MonoBehaviour {
	public GameObject Controller;
	public string message;
	public bool TouchOn = true;
	public void TouchEnd() {
		if (!TouchOn)
			return;
		Controller.SendMessage("Listen", message);
		print("sent message " + message);
	}
	
	public void Chat(string message) {
		if (message == "disable touch")
			TouchOn = false;
		if (message == "enable touch")
			TouchOn = true;
	}
}
