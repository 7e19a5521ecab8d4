using UnityEngine;
[System.Serializable]
public class MaterialHighlighter : MonoBehaviour {
	
	/// startcolour stores the color of each material in its start state
	/// this becomes the resting state subsequently
	public Color[] startcolour;
	
	/// highlightcolour stores the color that we want to get to
	public Color highlightcolour;
	
	/// duration is the length of time taken to become completely colored in
	public float duration;
	
	/// HighlightOn determines whether we should be coloring in or returning to
	/// start state
	public bool HighlightOn;
	
	public void Start() {
		/// store the original colors when we start
		startcolour = new Color[renderer.materials.Length];
		for (int jj = 0; jj < renderer.materials.Length; jj++)
		{
		
			startcolour[jj] = renderer.materials[jj].color;
		}
	}
	
	public void Update() {
	
	/// stores out a portion of the color to be temporarily shown
    	float finalcolor;
    	if (HighlightOn) {
    		/// calculate the fraction of the whole color that we need to add onto the
    		/// renderer's color choice to get it to the highlighted colouring
   		 	finalcolor = Mathf.PingPong(Time.time, duration) / duration;
		
			/// color each material towards highlightcolour
			for (int kk = 0; kk < renderer.materials.Length; kk++)
			{
				renderer.materials[kk].color = Color.Lerp(startcolour[kk], highlightcolour, finalcolor);
			}
    	}
    
    	if (!HighlightOn) {
    	
    		for (int ll = 0; ll < renderer.materials.Length; ll++)
			{
			
				/// if highlighting is off then return to original color
				renderer.materials[ll].color = startcolour[ll];
			} 
		
		}
	}
	
	public void Chat(string message) {
		if (message == "HighlightOn")
			HighlightOn = true;	
		if (message == "HighlightOff")
			HighlightOn = false;
	}
	}
