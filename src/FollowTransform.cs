/*
 * Snaps its object onto a target's position every frame with no offset, and also copies the
 * target's forward direction when faceForward is set.
 */
using UnityEngine;

[System.Serializable]
public class FollowTransform : MonoBehaviour {
	
    public Transform targetTransform;
    
    public bool faceForward;
    
    private Transform thisTransform;
    
    public FollowTransform() {
    }
    
    public virtual void Start() {
        this.thisTransform = transform;
    }
    
    public virtual void Update() {
        this.thisTransform.position = this.targetTransform.position;
        if ((this.faceForward)) {
            this.thisTransform.forward = this.targetTransform.forward;
        }
    }
    
    public virtual void Main() {
    }
}
