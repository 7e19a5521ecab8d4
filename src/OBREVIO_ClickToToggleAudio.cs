/*
 * Each near touch starts or stops this object's audio, and bPlaying holds the last requested
 * state; Start applies that state when the object loads.
 */
using UnityEngine;

public class OBREVIO_ClickToToggleAudio : MonoBehaviour {
	
	public float fSelectDistance = 10f;
	public bool bPlaying;

	void Start () {
		
		if(audio != null)
		{
			if(bPlaying)
			{
				audio.Play();
			}
		}
	}
	
	public void TouchEnd(float distance)
	{
		if(distance < fSelectDistance)
		{
			if(audio != null)
			{
				if(bPlaying == false)
				{
					audio.Play();
				}
				else
				{
					audio.Stop();
				}
			
				bPlaying = !bPlaying;			
			}
		}
	}
}
