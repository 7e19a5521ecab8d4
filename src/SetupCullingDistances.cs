/*
 * Once at startup, assigns culling distances for layers 10, 11 and 12 to this camera.
 */
using UnityEngine;

public class SetupCullingDistances : MonoBehaviour {
	public float small 	= 13.0f;
	public float medium = 13.0f;
	public float far 	= 13.0f;
	
	void Start () 
	{
		// Indexed by layer number; unset layers stay zero and use the far plane.
		float[] distances = new float[32];
		
		distances[10] 	= small;
		distances[11] 	= medium;
		distances[12] 	= far;
	
		camera.layerCullDistances = distances;		
	}
}
