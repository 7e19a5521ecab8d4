/*
 * Plays this object's audio when a touch ends closer than fSelectDistance, and can ignore touches
 * while the clip is still playing.
 */
using UnityEngine;

public class OBREVIO_ClickToPlayAudio : MonoBehaviour {
	
	public float fSelectDistance = 10f;
	public bool bWaitUntilFinished;

	void Start () {
	
	}
	
	public void TouchEnd(float distance)
	{
		if(distance < fSelectDistance)
		{
			if(bWaitUntilFinished && audio != null && audio.isPlaying)
			{
				//do nothing
			}
			else if(audio != null)
			{
				audio.Play();			
			}
		}
	}
}
