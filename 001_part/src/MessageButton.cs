using UnityEngine;
[System.Serializable]
public class MessageButton : MonoBehaviour {
	public GameObject Controller;
	public string message;
	public void TouchEnd() {
		Controller.SendMessage("Listen", message);
		print("sent message " + message);
	}
}
