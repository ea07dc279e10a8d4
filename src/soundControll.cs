using UnityEngine;

public class soundControll : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void muteSound()
	{
		// Acts only while soundOnOff is 0. A missing key also reads as 0.
		if(PlayerPrefs.GetInt("soundOnOff") == 0)
		{
			AudioListener.pause = !AudioListener.pause;
		}
	}

	/// <summary>
	/// Only ever unpauses, so calling it twice is harmless.
	/// </summary>
	public void sound_()
	{
		if(PlayerPrefs.GetInt("soundOnOff") == 0)
		{
			if(AudioListener.pause == true)
				AudioListener.pause = false;
		}
	}

	public void levelAudioSound()
	{
		
	}
}
