using UnityEngine;

public class OBREVIO_HighLightOnMouseHover : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
