using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Average rate over each interval, with the text tinted by speed band.
/// </summary>
public class HUDFPS : MonoBehaviour
{
 
	// Attach this to a UI Text to make a frames/second indicator.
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
	
	private float accum   = 0f; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	private Text fpsText;

	void Start()
	{
		fpsText = this.gameObject.GetComponent<Text>();
		if( !(GetComponent<UnityEngine.UI.Text>()) )
		{
            UnityEngine.Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}

		timeleft = updateInterval;
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its own rate, so the average stays right when an interval holds a
		// fractional frame count. Frames of 0.1 s and 0.2 s at timeScale 1 add 10 and 5, showing
		// 7.5.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
            float fps = accum/frames;
			fpsText.text = "" + fps;

			// Below 10 is red, 10 up to 30 is yellow, 30 and above is green.
			if(fps < 10)
			   fpsText.color = Color.red;
			else 
			{if(fps < 30)
			   fpsText.color = Color.yellow;
			else
			   fpsText.color = Color.green;
			}
			// Any overshoot past zero is dropped rather than carried into the next interval.
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
