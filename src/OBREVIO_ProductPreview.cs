/*
 * Orbits a preview camera around this object after it is tapped from close enough. TouchEnd starts
 * a crossfade and a three-second switch-in timer. At 1.5 seconds left, the main camera rig is
 * turned off and the preview rig on. Input is read only once the timer runs out. While preview is
 * on, Update turns drags into yaw and pitch, and turns pinch, right-drag or scroll into a zoom
 * distance, then places the camera that far behind the target. Escape or the Exit Preview button
 * starts the reverse three-second switch-out.
 */
using UnityEngine;

public class OBREVIO_ProductPreview : MonoBehaviour 
{
	private Transform target;
	public GameObject MainCameraController;			//reference to VP's Camera part
	public GameObject PreviewCameraController;
	public GameObject GuiController;			//reference to VP's Gui part
	
		
	public float fSelectDistance = 10.0f;
	
	private Transform cameraTransform;
	protected RaycastHit hit;
	
	/// <summary>
	/// Goes from 0 at MinZoomLimit to 1 at MaxZoomLimit and never drops below 0.15, so rotation and
	/// pinch zoom slow down as the camera gets closer.
	/// </summary>
	private float distWeight;				  	//related to the Max and Min distance
	private float lastf0f1Dist;					//remember the last distance between touch 0 and touch 1
	private float startX,startY;				//start x-style and y-style rotation
	private float x,y;							//current x-style and y-style rotation
		
	public float xSpeed = 1.5f;
	public float ySpeed = 1.5f;
	
	public float MinZoomLimit = 1f;
	public float MaxZoomLimit = 2.5f;           // min and Max Zoom Limit
	
	private float vZoomSliderValue; 
	private bool iPhoneInUse = false;
	
	protected bool bPreviewOn = false;
	
	/// <summary>
	/// Turns the pinch change in screen pixels into a change of world distance.
	/// </summary>
	public float zoomScreenToWorldRatio = 3.0f;	// this is to compensate the filter problem (zoom to far)
	
	/// <summary>
	/// Both timers count down from 3 seconds, and the camera rigs swap at 1.5 seconds while the
	/// crossfade covers the cut.
	/// </summary>
	private float SwitchInTimer;
	private float SwitchOutTimer;
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}	
		
	protected virtual void Init()
	{
		// The camera orbits this object's own position.
		target = transform;
		
		vZoomSliderValue = MaxZoomLimit;
	
		cameraTransform = PreviewCameraController.transform;
					
		if(!cameraTransform)
		{
			print("no camera transform");
		}
				
		// Yaw goes into startX and pitch into startY, because Quaternion.Euler(y, x, 0) takes
		// pitch first.
		startX = cameraTransform.eulerAngles.y;		
		startY = cameraTransform.eulerAngles.x;
		//reset the camera
		ResetCamera();
		//make sure FPS cameras are off at first
		PreviewCameraController.SetActiveRecursively(false);		
	}
	
	// Update is called once per frame
	protected virtual void Update () 
	{
		if(SwitchInTimer > 0)
		{
			SwitchInTimer -= Time.deltaTime;
			if(SwitchInTimer <= 1.5){
				// The active check makes the swap happen only once during the countdown.
				if(MainCameraController.active)
				{
					MainCameraController.SetActiveRecursively(false);
					PreviewCameraController.SetActiveRecursively(true);
				}
				
				if(SwitchInTimer <= 0)
				{
					// Input starts only when the fade has finished.
					bPreviewOn = true;
				}
			}
		}
		
		if(SwitchOutTimer > 0)
		{
			SwitchOutTimer -= Time.deltaTime;
			// bPreviewOn is already false here, so the orbit stops at once, and only the rigs wait
			// for the halfway point.
			if(SwitchOutTimer <= 1.5 && !MainCameraController.active)
			{
				MainCameraController.SetActiveRecursively(true);
				PreviewCameraController.SetActiveRecursively(false);
			}
		}
		
		if(target != null && bPreviewOn)
		{
			//****************************** mouse/touch effect ******************************
			//********************************************************************************
			if (iPhoneInUse)
			{
				if(Input.touchCount == 1){
					Touch touch = Input.GetTouch(0);				
					if (touch.phase == TouchPhase.Moved) {
						//move horizontal
						x += touch.deltaPosition.x * xSpeed;
						//move vertical
						y -= touch.deltaPosition.y * ySpeed;
						//calculated
						Quaternion rotation = Quaternion.Euler(y, x, 0);
						
						cameraTransform.rotation = rotation;
					}
				}else if(Input.touchCount == 2)
				{
					Touch touch0 = Input.GetTouch(0);
					Touch touch1 = Input.GetTouch(1);
					
					Vector3 t0movement = new Vector3(touch0.deltaPosition.x,touch0.deltaPosition.y,0); 
					Vector3 t1movement = new Vector3(touch1.deltaPosition.x,touch1.deltaPosition.y,0);
					float f0f1Dist = Vector3.Distance(touch0.position, touch1.position);
										
					if (touch0.phase == TouchPhase.Moved && touch1.phase == TouchPhase.Moved ) {
						
						Vector3 dir0 = t0movement.normalized;
						Vector3 dir1 = t1movement.normalized;
						// A dot product below -0.7 means the two fingers move in roughly opposite
						// directions, which is a pinch and not a two-finger drag.
						float dot = Vector3.Dot(dir0,dir1);
						//pinch action
						if(dot < -0.7f)
						{
							// A positive value means the fingers spread apart, which lowers
							// vZoomSliderValue and brings the camera closer. The threshold of 2
							// pixels ignores jitter.
							float speed = f0f1Dist - lastf0f1Dist; 
							
							if(Mathf.Abs(speed) > 2)
							{
								vZoomSliderValue -= (speed + speed*distWeight) * (Time.deltaTime) * zoomScreenToWorldRatio;
						 		vZoomSliderValue = Mathf.Clamp(vZoomSliderValue, MinZoomLimit, MaxZoomLimit);
							}
							
						}
					}

					// Stored on every two-finger frame so that the next frame measures its change
					// against this spacing.
					lastf0f1Dist = f0f1Dist;
				}
			} else {

				if(Input.GetKey(KeyCode.Escape) )
				{
					Instantiate(Resources.Load("MelmeDex/PeldeVel-CrossFadeScene"));
					bPreviewOn = false;
					
					SwitchOutTimer = 3;
				}
				
				if (Input.GetButton("Fire1")) 
				{
					//move horizontal					
					x += Input.GetAxis("Mouse X") * xSpeed*(10*distWeight);
               
					//move vertical
					y -= Input.GetAxis("Mouse Y") * ySpeed*(10*distWeight);
               
					//calculated
					Quaternion rotation = Quaternion.Euler(y, x, 0);
               
					cameraTransform.rotation = rotation;
					
				}else if (Input.GetButton("Fire2"))
				{		
					//zoom
					vZoomSliderValue += Input.GetAxis ("Mouse Y") * -0.1f;
					
				} else 
				{
					//zoom
					vZoomSliderValue += Input.GetAxis ("Mouse ScrollWheel")*-1.0f;			
				}
				
			 	vZoomSliderValue = Mathf.Clamp(vZoomSliderValue, MinZoomLimit, MaxZoomLimit);
				
				
			}
			
			//calculate the distance weight
			distWeight = (vZoomSliderValue - MinZoomLimit)/(MaxZoomLimit-MinZoomLimit);
			distWeight = Mathf.Clamp(distWeight,0.15f,1f);
			
			// Set the position of the camera on the x-z plane to:
			// distance meters away from the target
			Vector3 position = cameraTransform.rotation * new Vector3(0.0f, 0.0f, -vZoomSliderValue) + target.position;
				
			cameraTransform.position = position;
		}
	}
	
	/// <summary>
	/// Restores the start angles and the farthest zoom, so every preview opens from the same view.
	/// </summary>
	void ResetCamera()
	{
		x = startX;
		y = startY;

		vZoomSliderValue = MaxZoomLimit;
		
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		cameraTransform.rotation = rotation;
		
		Vector3 position = cameraTransform.rotation * new Vector3(0.0f, 0.0f, -vZoomSliderValue) + target.position;
		cameraTransform.position = position;
	}
	
	public void TouchEnd( float distance)
	{
		// A tap starts the preview only if it is closer than fSelectDistance and the preview is
		// not already running.
		if(distance < fSelectDistance && !bPreviewOn && SwitchInTimer <= 0)
		{
			// Sends 2 to the GUI object, and it is fine if no receiver exists.
			GuiController.SendMessage("SetCurrentNavTutorialModeCompleted", 2, SendMessageOptions.DontRequireReceiver);			
			Instantiate(Resources.Load("MelmeDex/PeldeVel-CrossFadeScene"));
			ResetCamera();
			SwitchInTimer = 3;
		}
	}

	
	protected virtual void OnGUI () 
	{
		if(bPreviewOn)
		{
			// Drawn at the bottom-left corner, and only while the preview is active.
			if (GUI.Button(new Rect (10, Screen.height-40, 100, 30), "Exit Preview")) 
			{	
				Instantiate(Resources.Load("MelmeDex/PeldeVel-CrossFadeScene"));
				bPreviewOn = false;
				
				SwitchOutTimer = 3;
			}
		}
		
	}
}
