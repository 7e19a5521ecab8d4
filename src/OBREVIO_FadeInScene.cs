/*
 * Fades a black-tinted full-screen texture from opaque to clear over fadeDuration seconds, timed
 * from the last level load, and removes its GameObject when the time is up.
 */
using UnityEngine;

[System.Serializable]
public class OBREVIO_FadeInScene : MonoBehaviour {
	
    public Texture2D theTexture;
    
    private float StartTime;
    
    public float fadeDuration;
    
    public OBREVIO_FadeInScene() {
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
        // Lerp clamps the fraction, so with fadeDuration 3, alpha is 0.5 after 1.5 s and stays 0
        // from 3 s on.
        float alpha = Mathf.Lerp(1f, 0, ((Time.time - this.StartTime) / this.fadeDuration));
        Color guiColor = GUI.color;
        guiColor.a = alpha;
        GUI.color = guiColor;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.theTexture);
    }
    
    public virtual void Main() {
    }
}
