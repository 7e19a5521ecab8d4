/*
 * Spins its object about the world up axis at Speed degrees per second, so the default 180 gives a
 * half turn each second.
 */
using UnityEngine;

[System.Serializable]
public class PeldeVel_RotateObject_YAxis : MonoBehaviour {
	
    public float Speed;
    
    public PeldeVel_RotateObject_YAxis() {
        this.Speed = 180;
    }
    
    public virtual void Update() {
        this.transform.Rotate(((Vector3.up * Time.deltaTime) * this.Speed), Space.World);
    }
    
    public virtual void Main() {
    }
}
