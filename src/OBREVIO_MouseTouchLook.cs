//
// Camera look script based on mouse or touch movement
//

using UnityEngine;

//
//This Camera mouselook/touchlook script
//Uses a rotation value to alter camera's transform value.
//

public class OBREVIO_MouseTouchLook : MonoBehaviour
{

	public GameObject PeldeVel_GuiController;
	
	/// <summary>
	/// Picks which axes CustomUpdate turns: yaw and pitch, yaw only, or pitch only.
	/// </summary>
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}

	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -40F;
	public float maximumY = 40F;
		
	public bool mouseEnabled = true;
		
	/// <summary>
	/// Accumulated pitch in degrees, kept within minimumY to maximumY; yaw is read back from the
	/// transform instead.
	/// </summary>
	float rotationY = 0F;

	private float inputX;
	private float inputY;
	
	/// <summary>
	/// Rotates the object by one step, using the mouse while Fire1 is held, or on touch devices the
	/// stick values stored by SetInput.
	/// </summary>
	public void CustomUpdate(bool isTouchDevice)
	{
		
		if (!isTouchDevice)
		{
			if (!Input.GetButton("Fire1") || !mouseEnabled) 
			{
				return;
			}
            // Mouse movement above 0.15 on either axis tells the GUI controller that the
            // navigation tutorial step is done.
            if (Mathf.Abs(Input.GetAxis("Mouse X")) > 0.15 || Mathf.Abs(Input.GetAxis("Mouse Y")) > 0.15)
            {
                if (PeldeVel_GuiController != null)
                {
                    PeldeVel_GuiController.SendMessage("SetCurrentNavTutorialModeCompleted", 1);
                }
            }
			if (axes == RotationAxes.MouseXAndY)
			{
				float rotY = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
				
				// A Mouse Y value of 2 at sensitivity 15 adds 30 degrees, and the clamp then keeps
				// pitch within -40 to 40.
				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
				// Pitch is negated because a positive x rotation tilts the view down, so moving
				// the mouse up looks up.
				transform.localEulerAngles = new Vector3(-rotationY, rotY, 0);
				
			}
			
			else if (axes == RotationAxes.MouseX)
			{
				transform.Rotate(0f, Input.GetAxis("Mouse X") * sensitivityX, 0f);
			}
			else
			{
				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
				transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0f);
			}
		}
		else
		{
			if (axes == RotationAxes.MouseXAndY)
			{
				rotationY += inputY * sensitivityY;
				
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
				float newY = transform.localEulerAngles.y + inputX * sensitivityX;
				
				transform.localEulerAngles = new Vector3(-rotationY, newY, 0);
			}
			
			else if (axes == RotationAxes.MouseX)
			{
				transform.Rotate(0f, inputX * sensitivityX, 0f);
			}
			else
			{
				rotationY += inputY * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
				transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0f);
			}
		}
	}
	
	void Start ()
	{
	}
	
	/// <summary>
	/// Wraps the angle by at most one full turn, then clamps it; 370 becomes 10 before the clamp.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		
		return Mathf.Clamp (angle, min, max);
	}
	
	public void SetInput(Vector2 rightStickInput)
	{
		// Scales stick values by 0.1, so a full deflection at sensitivity 15 turns 1.5 degrees per
		// CustomUpdate call.
		inputX = rightStickInput.x * 0.1f;
		inputY = rightStickInput.y * 0.1f;
	}
}
