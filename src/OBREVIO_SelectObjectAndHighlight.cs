/*
 * Flips bSelected on each TouchEnd message, while shelf and book are only stored values.
 */
using UnityEngine;

public class OBREVIO_SelectObjectAndHighlight : MonoBehaviour {

	public int shelf = 0;
	public int book = 0;

	public bool bSelected = false;
	// Use this for initialization
	void Start () {
	
	}
	
	void TouchEnd(float dist)
	{
		bSelected = !bSelected;
	}
	
}
