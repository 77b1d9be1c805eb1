using UnityEngine;

public class HUDFPS : MonoBehaviour {
	// Attach this to a GUIText to make a frames/second indicator.
	//
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// correct overall FPS even if the interval renders something like
	// 5.5 frames.
	
	public  float updateInterval = 0.5f;
	
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft = 0; // Left time for current interval
	
	private UILabel _uiLabel;
	// Use this for initialization
	void Start ()
	{
		_uiLabel = gameObject.GetComponent<UILabel>();
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update ()
	{
		timeleft -= Time.deltaTime;
		// Adds instantaneous FPS per frame, scaled by timeScale, so averaging over frames stays
		// accurate below one frame per interval.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0d )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			// Legacy GUIText wins over the NGUI label when both exist.
			if(guiText)
			{
				guiText.text = format;
				// Below 10 is red, 10 to under 30 yellow, 30 and up green.
				if(fps < 10)
					guiText.material.color = Color.red;
				else 
					if(fps < 30)
						guiText.material.color = Color.yellow;
					else
						guiText.material.color = Color.green;
			}
			else if(_uiLabel)
			{
					_uiLabel.text = format;
				if(fps < 10)
					_uiLabel.color = Color.red;
				else 
					if(fps < 30)
						_uiLabel.color = Color.yellow;
					else
						_uiLabel.color = Color.green;
			}
			// Leftover negative time is discarded, so intervals drift slightly longer.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
