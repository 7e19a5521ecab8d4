/*
 * Drives a first-person viewer on touch screens. A short tap on scene geometry either notifies the
 * tapped object or reports tutorial progress, and walks started through MoveToPosition are
 * advanced each frame by CharacterControl. Update tracks one touch at a time by finger id and
 * ignores touches that begin inside the menu bar, the back button or an externally set GUI
 * rectangle. targetLocation, bMoving and bMovementOverride are shared movement state that
 * CharacterControl, StopMoving and MoveToPosition all read and clear. Start must run first, since
 * it caches the transform, camera, controller and start pose.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class OBREVIO_Camera_Controller : MonoBehaviour {
	
    private bool iPhoneInUse;
    
    /// <summary>
    /// True while a touch that began outside every GUI rectangle is being tracked; leftStickTouchId
    /// holds its finger id, or -1 when none is tracked.
    /// </summary>
    private bool leftStickDown;
    
    private int leftStickTouchId;
    
    private float leftTouchStart;
    
    public bool guiOn;
    
    public GameObject PeldeVel_GuiController;
    
    private Transform thisTransform;
    
    public CharacterController characterCtr;
    
    public GameObject cameraObject;
    
    private Camera cam;
    
    public OBREVIO_MouseTouchLook look1;
    
    public OBREVIO_MouseTouchLook look2;
    
    /// <summary>
    /// Target held before the latest MoveToPosition; StepBack reuses its height.
    /// </summary>
    private Vector3 prevTargetLocation;
    
    private Vector3 targetLocation;
    
    private bool bMoving;
    
    public float minimumDistanceToMove;
    
    public float fMovementSpeed;
    
    public float fStepBackDistance;
    
    /// <summary>
    /// Set by MoveToPosition to block new move requests and touch handling until the walk ends or
    /// StopMoving runs.
    /// </summary>
    private bool bMovementOverride;
    
    private RaycastHit hit;
    
    private Rect PeldeVel_MenuBarBounds;
    
    public GameObject TapMarkerObject;
    
    /// <summary>
    /// Collected once in Start, so objects added later are never matched by
    /// TestForNoneTapClickObject.
    /// </summary>
    private OBREVIO_DisableTapClick[] DisableTapClickObjects;
    
    private Vector3 StartPos;
    
    private Quaternion StartRotation;
    
    private Rect backBtnRect;
    
    private Rect backBtnBounds;
    
    private Rect otherGUIBounds;
    
    private bool OrbitEnabled;
    
    private bool FlyingMode;
    
    public OBREVIO_Camera_Controller() {
        this.leftStickTouchId = -1;
        this.minimumDistanceToMove = 0.75f;
        this.fMovementSpeed = 1.5f;
        this.fStepBackDistance = 1f;
        this.PeldeVel_MenuBarBounds = new Rect(0, (Screen.height - 60), Screen.width, 60);
        this.backBtnRect = new Rect(10, (Screen.height - 40), 100, 30);
        this.backBtnBounds = new Rect(10, 10, 100, 30);
        // A negative width and height make Contains match no point, so no extra rectangle blocks
        // touches until SetOtherGUIBounds is called.
        this.otherGUIBounds = new Rect(0, 0, -100, -100);
        OrbitEnabled = true;
    }
    
    public virtual void ResetCamera() {
        if (this.PeldeVel_GuiController != null) {
            // Sends -1 to the GUI controller's SetCurrentNavTutorialModeCompleted before restoring
            // the pose recorded in Start.
            this.PeldeVel_GuiController.SendMessage("SetCurrentNavTutorialModeCompleted", -1);
        }
        this.targetLocation = this.prevTargetLocation = this.thisTransform.position = this.StartPos;
        this.thisTransform.rotation = this.StartRotation;
    }
    
    public virtual void SetOtherGUIBounds(Rect r) {
        this.otherGUIBounds = r;
    }
    
    public virtual void ResetOtherGUIBounds() {
        this.otherGUIBounds = new Rect(0, 0, -100, -100);
    }
    
    public virtual void Start() {
        // Forces landscape-left, sizes the menu bar and back button to that screen, then records the
        // current pose as the one ResetCamera restores.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        this.PeldeVel_MenuBarBounds = new Rect(0, (Screen.height - 60), Screen.width, 60);
        this.backBtnRect = new Rect(10, (Screen.height - 40), 100, 30);
        this.thisTransform = transform;
        this.cam = this.cameraObject.camera;
        this.StartPos = this.targetLocation = this.prevTargetLocation = this.thisTransform.position;
        this.StartRotation = this.thisTransform.rotation;
        this.characterCtr = ((CharacterController)(GetComponent(typeof(CharacterController))));
        if (this.TapMarkerObject) {
            this.TapMarkerObject.SetActiveRecursively(false);
        }
        this.DisableTapClickObjects = UnityEngine.Object.FindObjectsOfType(typeof(OBREVIO_DisableTapClick)) as OBREVIO_DisableTapClick[];
    }
    
    /// <summary>
    /// Returns true on the first collected object whose collider equals the argument under Boo
    /// runtime equality; with no collected objects it returns false.
    /// </summary>
    public virtual bool TestForNoneTapClickObject(object hitCollider) {
        foreach (OBREVIO_DisableTapClick disableTapClick in this.DisableTapClickObjects) {
            if (RuntimeServices.EqualityOperator(disableTapClick.gameObject.collider, hitCollider)) {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Takes an object so it can be a SendMessage target; the argument must box a bool.
    /// </summary>
    public virtual void SetGuiStateOn(object guiIsOn) {
        this.guiOn = RuntimeServices.UnboxBoolean(guiIsOn);
    }
    
    public virtual void Update() {
        // Touch handling and the look scripts are skipped while the GUI is on, either info panel's
        // static flag is set, or a movement override is active; CharacterControl always runs.
        if (!this.guiOn && !OBREVIO_InfoShadow.gInfoShadowOn && !PeldeVel_InfoShadow.gInfoShadowOn && !this.bMovementOverride) {
            int totalTouch = Input.touchCount;
			for (int i = 0; i < totalTouch; i++) {
				Touch touch = Input.GetTouch(i);
				switch (touch.phase) {
				case TouchPhase.Began:
					// Only one touch is tracked; later fingers are ignored until the tracked one
					// ends.
					if (!this.leftStickDown) {
						this.leftTouchStart = Time.time;
						this.leftStickDown = ((!this.IsThumbInsideBounds(touch.position, this.PeldeVel_MenuBarBounds) && !this.IsThumbInsideBounds(touch.position, this.backBtnBounds)) && !this.IsThumbInsideBounds(touch.position, this.otherGUIBounds));
						if (this.leftStickDown) {
							this.leftStickTouchId = touch.fingerId;
						}
					}
					continue;
				case TouchPhase.Moved:
					continue;
				case TouchPhase.Stationary:
					if (this.leftStickDown && (this.leftStickTouchId == touch.fingerId)) {
						this.look1.SetInput(Vector2.zero);
						this.look2.SetInput(Vector2.zero);
					}
					continue;
				case TouchPhase.Canceled:
				case TouchPhase.Ended:
					if ((this.leftStickDown && (this.leftStickTouchId == touch.fingerId))) {
						this.leftStickDown = false;
						// A touch lasting under 0.2 s counts as a tap; longer touches only clear
						// tracking and reset look input.
						if ((((Time.time - this.leftTouchStart) < 0.2f))) {
							if (Physics.Raycast(this.cam.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0)), out this.hit)) {
								// The distance from the viewer to the hit point, for example 4
								// units, is passed to the tapped object's TouchEnd handler.
								float distanceFromTouchPoint = ((this.thisTransform.position - this.hit.point)).magnitude;
								// Colliders outside the collected list report tutorial step 0;
								// colliders in the list receive TouchEnd and stop any walk.
								if (!this.TestForNoneTapClickObject(this.hit.collider)) {
									if (this.PeldeVel_GuiController != null) {
										this.PeldeVel_GuiController.SendMessage("SetCurrentNavTutorialModeCompleted", 0);
									}
								}else {
									this.hit.collider.gameObject.SendMessage("TouchEnd", distanceFromTouchPoint, SendMessageOptions.DontRequireReceiver);
									this.bMoving = false;
									if (this.TapMarkerObject) {
										this.TapMarkerObject.SetActiveRecursively(false);
									}
								}
							}
						}
						this.look1.SetInput(Vector2.zero);
						this.look2.SetInput(Vector2.zero);
						this.leftStickTouchId = -1;
					}
					continue;
				}
			}
			if (OrbitEnabled) {
				this.look1.CustomUpdate(this.iPhoneInUse);
				this.look2.CustomUpdate(this.iPhoneInUse);
			}
        }
        this.CharacterControl();
    }
    
    public virtual bool IsThumbInsideBounds(Vector2 touchPosition, Rect analogBounds) {
        return analogBounds.Contains(touchPosition);
    }
    
    public virtual void FaceMovementDirection() {
    }
    
    public virtual void StepBack() {
        // Moves the target back along the camera's forward vector: facing (0,0,1) with
        // fStepBackDistance 1, a target at z 5 goes to z 4, kept at the previous target's height.
        this.targetLocation = (this.targetLocation - (this.cam.transform.forward * this.fStepBackDistance));
        this.targetLocation.y = this.prevTargetLocation.y;
        this.bMoving = true;
    }
    
    public virtual void StopMoving() {
        if (this.TapMarkerObject) {
            this.TapMarkerObject.SetActiveRecursively(false);
        }
        this.bMoving = false;
        this.bMovementOverride = false;
        // Retargeting the current position keeps a later CharacterControl call from resuming the
        // old walk.
        this.targetLocation = this.thisTransform.position;
    }
    
    public virtual void OnGUI() {
        if (this.bMovementOverride || this.guiOn) {
        }
    }
    
    public virtual void CharacterControl() {
        Vector3 movement = Vector3.zero;
        if (this.bMoving) {
            // Only the horizontal offset counts; within 0.1 units the walk is treated as finished.
            movement = (this.targetLocation - this.thisTransform.position);
            movement.y = 0;
            if ((movement.magnitude >= 0.1f)) {
                // Speed is halved: with fMovementSpeed 1.5 the viewer moves 0.75 units per second
                // toward the target.
                movement = (movement.normalized * (this.fMovementSpeed / 2));
            }else {
                if (this.TapMarkerObject) {
                    this.TapMarkerObject.SetActiveRecursively(false);
                }
                this.bMoving = false;
                this.bMovementOverride = false;
            }
        }
        if (!FlyingMode) {
            // In walk mode gravity is added every frame, pulling the controller down; fly mode
            // skips it.
            movement = (movement + Physics.gravity);
        }
        movement = (movement * Time.deltaTime);
        this.characterCtr.Move(movement);
        // A blocked or finished move stops the walk unless an override is active.
        if ((((this.characterCtr.velocity.magnitude < 0.1f) && !this.bMovementOverride))) {
            this.bMoving = false;
            if (this.TapMarkerObject) {
                this.TapMarkerObject.SetActiveRecursively(false);
            }
            this.bMovementOverride = false;
        }
        this.FaceMovementDirection();
    }
    
    public virtual void MoveToPosition(Vector3 pos) {
        // Requests are ignored while a previous MoveToPosition walk is still active.
        if (this.bMovementOverride) {
            return;
        }
        this.look1.SetInput(Vector2.zero);
        this.look2.SetInput(Vector2.zero);
        this.prevTargetLocation = this.targetLocation;
        this.targetLocation = pos;
        if (this.TapMarkerObject) {
            this.TapMarkerObject.transform.position = this.targetLocation;
            this.TapMarkerObject.SetActiveRecursively(true);
        }
        this.bMoving = true;
        this.bMovementOverride = true;
    }
    
    /// <summary>
    /// Recognises four exact strings; any other message changes nothing.
    /// </summary>
    public virtual void Listen(string message) {
        if (message == "Walk") {
			FlyingMode = false;
		}
		if (message == "Fly") {
			FlyingMode = true;
		}
		if (message == "Enable Orbit") {
			OrbitEnabled = true;
		}
		if (message == "Disable Orbit") {
			OrbitEnabled = false;
		}
    }
    
    public virtual void SetSpeed(float speed) {
        this.fMovementSpeed = speed;
    }
    
    public virtual void Main() {
    }
}
