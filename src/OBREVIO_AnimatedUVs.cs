/*
 * Scrolls a texture on one material of this object by adding a per-second offset each frame, and
 * applies the offset only while the renderer is enabled.
 */
using UnityEngine;

public class OBREVIO_AnimatedUVs : MonoBehaviour {
	
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public int materialIndex = 0;
	
	public string textureName = "_MainTex";
	
	private Vector2 uvOffset = Vector2.zero;
	
	void  LateUpdate ()
	{
		
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		
		if(renderer.enabled)
		{
			renderer.materials[materialIndex].SetTextureOffset( textureName, uvOffset );
		}
	}
}
