//
// Component that uses the OnPostRender function to highlight our
//  target, by rendering an outline of the object.  Attach it to 
//  the camera, and specify a highlight material.
//

using UnityEngine;

public class OBREVIO_HighLightObjects : MonoBehaviour
{
	//Material to use when OnPostRender() is called
	public Material highlightMaterial;
	
	private GameObject highlightObject = null;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	//Finds a camera that this script can use to do the ray traces
	private Camera FindCamera()
	{
		if (camera)
		{
			return camera;
		}
		else
		{
			return Camera.main;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Camera ourCamera = FindCamera ();
		
		highlightObject = null;
		
		RaycastHit hitInfo;
		if (Physics.Raycast (ourCamera.ScreenPointToRay(Input.mousePosition),
							 out hitInfo, 100) )
		{
			if (hitInfo.collider)
			{
				if (hitInfo.collider.gameObject.GetComponent<OBREVIO_HighLightOnMouseHover>() != null)
				{
					highlightObject = hitInfo.collider.gameObject;
				}
			}
		}
	}
	
	//After all rendering is complete, we are called to draw the outline.
	void OnPostRender()
	{
		if (highlightObject == null)
		{
			return;	
		}
		
		//Use the indicated material to draw the highlighted object.
		highlightMaterial.SetPass(0);
		
		MeshFilter[] meshes = 
			highlightObject.GetComponentsInChildren<MeshFilter>();
		
		//For every mesh that is a child of this game object, 
		//  use the highlight material to draw it.
		
		foreach (MeshFilter mf in meshes)
		{
			Graphics.DrawMeshNow (mf.sharedMesh, mf.transform.localToWorldMatrix);
		}
	}
}
