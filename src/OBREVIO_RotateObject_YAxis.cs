/*
 * Turns its object about the world up axis at Speed degrees per second; the default 180 makes a
 * full turn every two seconds.
 */
using UnityEngine;

[System.Serializable]
public class OBREVIO_RotateObject_YAxis : MonoBehaviour {
	
    public float Speed;
    
    public OBREVIO_RotateObject_YAxis() {
        this.Speed = 180;
    }
    
    public virtual void Update() {
        this.transform.Rotate(((Vector3.up * Time.deltaTime) * this.Speed), Space.World);
    }
    
    public virtual void Main() {
    }
}
