/*
 * Switches a legacy particle emitter on or off for each touch that ends within fSelectDistance;
 * InitialStateOn sets the emitter in Start and then holds its current state.
 */
using UnityEngine;

public class OBREVIO_ClickToToggleParticleSystem : MonoBehaviour {
	
	public float fSelectDistance = 10f;
	
	public GameObject objectWithParticles;
	
	public bool InitialStateOn;

	void Start () {
		objectWithParticles.particleEmitter.emit = InitialStateOn;
	}
	
	public void TouchEnd(float distance)
	{
		if(distance < fSelectDistance)
		{
			if(objectWithParticles != null)
			{
				InitialStateOn = !InitialStateOn;
				objectWithParticles.particleEmitter.emit = InitialStateOn;
			}
		}
	}
}
