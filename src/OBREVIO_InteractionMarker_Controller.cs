/*
 * Turns a marker's particle emission on only while the main camera is closer than
 * fVisibleDistance, checking the distance every frame.
 */
using UnityEngine;

[System.Serializable]
public class OBREVIO_InteractionMarker_Controller : MonoBehaviour {
	
    private Transform camTransform;
    
    private Transform thisTransform;
    
    private ParticleEmitter emitter;
    
    public OBREVIO_InteractionMarker_Controller() {
    }
    
    /// <summary>
    /// Static, so one value is shared by every marker; changing it at runtime affects all of them.
    /// </summary>
    [System.NonSerialized]
    public static float fVisibleDistance = 15f;
    
    public virtual void Start() {
        this.camTransform = Camera.main.transform;
        this.thisTransform = transform;
        this.emitter = GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;
    }
    
    public virtual void Update() {
        // Objects without a ParticleEmitter are skipped.
        if (this.emitter) {
            this.emitter.emit = (((this.thisTransform.position - this.camTransform.position)).magnitude < OBREVIO_InteractionMarker_Controller.fVisibleDistance);
        }
    }
    
    public virtual void Main() {
    }
}
