/*
 * Holds a serializable 2D range as min and max corners, both zero by default.
 */
using UnityEngine;

[System.Serializable]
public class Boundary {
	
    public Vector2 min;
    
    public Vector2 max;
    
    public Boundary() {
        this.min = Vector2.zero;
        this.max = Vector2.zero;
    }
}
