/*
 * Draws a black-tinted full-screen texture that fades from opaque to clear over fadeDuration
 * seconds after a level loads, then destroys its own GameObject.
 */
using UnityEngine;

[System.Serializable]
public class PeldeVel_FadeInScene : MonoBehaviour {
	
    public Texture2D theTexture;
    
    private float StartTime;
    
    public float fadeDuration;
    
    public PeldeVel_FadeInScene() {
        this.fadeDuration = 3f;
    }
    
    public virtual void OnLevelWasLoaded() {
        this.StartTime = Time.time;
    }
    
    public virtual void Update() {
        if ((Time.time - this.StartTime) >= this.fadeDuration) {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    public virtual void OnGUI() {
        GUI.color = Color.black;
        // Lerp clamps its fraction, so with fadeDuration 3, alpha is 1 at load, 0.5 after 1.5 s
        // and 0 from 3 s on.
        float alpha = Mathf.Lerp(1f, 0, ((Time.time - this.StartTime) / this.fadeDuration));
        Color guiColor = GUI.color;
        guiColor.a = alpha;
        GUI.color = guiColor;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.theTexture);
    }
    
    public virtual void Main() {
    }
}
