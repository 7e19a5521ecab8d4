/*
 * Covers the screen with a black-tinted texture that fades in over the first half of fadeDuration
 * and out over the second half, then destroys its GameObject; the clock restarts on Start and on
 * each level load.
 */
using UnityEngine;

[System.Serializable]
public class OBREVIO_CrossFadeScene : MonoBehaviour {
	
    public Texture2D theTexture;
    
    private float StartTime;
    
    public float fadeDuration;
    
    private float halfFadeDuration;
    
    public OBREVIO_CrossFadeScene() {
        this.fadeDuration = 3f;
    }
    
    public virtual void OnLevelWasLoaded() {
        this.StartTime = Time.time;
        this.halfFadeDuration = (this.fadeDuration * 0.5f);
    }
    
    public virtual void Start() {
        this.StartTime = Time.time;
        this.halfFadeDuration = (this.fadeDuration * 0.5f);
    }
    
    public virtual void Update() {
        // Destruction comes at the full duration, when the second-half lerp has reached 0.
        if ((Time.time - this.StartTime) >= this.fadeDuration) {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    public virtual void OnGUI() {
        GUI.color = Color.black;
        // With fadeDuration 3 the peak falls at 1.5 s: alpha is 0.5 at 0.75 s, 1 at 1.5 s, and
        // back to 0.5 at 2.25 s.
        if (!(((Time.time - this.StartTime) > this.halfFadeDuration))) {
            float fadeInAlpha = Mathf.Lerp(0, 1, ((Time.time - this.StartTime) / this.halfFadeDuration));
            Color fadeInColor = GUI.color;
            fadeInColor.a = fadeInAlpha;
            GUI.color = fadeInColor;
        }else {
            float alpha = Mathf.Lerp(1, 0, (((Time.time - this.StartTime) - this.halfFadeDuration) / this.halfFadeDuration));
            Color fadeOutColor = GUI.color;
            fadeOutColor.a = alpha;
            GUI.color = fadeOutColor;
        }
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.theTexture);
    }
    
    public virtual void Main() {
    }
}
