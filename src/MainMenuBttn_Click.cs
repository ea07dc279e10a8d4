/*
 * Sets first-launch defaults in PlayerPrefs, applies the saved music volume and mute state, and
 * handles the main menu buttons. Start writes defaults once, guarded by the "_isLoginOnce" string,
 * then syncs AudioListener.pause and the sound button sprite with "soundOnOff". soundOnOff flips
 * and saves that state, and play or Escape set the animator's "In" value to 1.
 */
using UnityEngine;

using UnityEngine.UI;

public class MainMenuBttn_Click : MonoBehaviour {

	/// <summary>
	/// The default value for the volume level of all the sounds of the game
	/// </summary>
	public const float DefaultVolumeLevel = 0.5f;
	public Sprite[] soundBttnTexture;
    
	public Image soudnBttn;
	public Animator MainAnim;

	public AudioSource bttn;

	public GameObject bg;

	public Flying_Camera flyingCamera;
	// Use this for initialization
	void Start () {

		MainAnim.SetInteger("In",0);

		string isLoginOnce = PlayerPrefs.GetString ("_isLoginOnce");
		
		// Defaults are written only while the flag is not "True", so later launches keep the
		// player's saved values.
		if (isLoginOnce != "True") {
			PlayerPrefs.SetString("_isLoginOnce","True");
			PlayerPrefs.SetFloat("SFXVolumeLevel",1);
			
			PlayerPrefs.SetFloat ("VolumeLevel", DefaultVolumeLevel);
			PlayerPrefs.SetString ("AD","True");
			PlayerPrefs.SetInt("Controller",0);
			
			// Car 1 starts owned and selected, which CarSelection reads through the "car1" and
			// "car" keys.
			PlayerPrefs.SetInt("car1",1);
			PlayerPrefs.SetInt("car",1);
			PlayerPrefs.SetInt("soundOnOff", 0);
			
		}
		if(isLoginOnce == "True")
		{
			print (" isLoginOnce " + isLoginOnce);}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		Debug.Log (PlayerPrefs.GetFloat ("VolumeLevel"));
		bg.GetComponent <AudioSource> ().volume = PlayerPrefs.GetFloat ("VolumeLevel");
		bg.transform.GetComponent <AudioSource> ().enabled = true;
		// A saved 0 means sound on, so the listener is unpaused. A saved 1 means muted, so it is
		// paused.
		if (PlayerPrefs.GetInt ("soundOnOff") == 0 && AudioListener.pause)
		{
			AudioListener.pause = false;
		}
		else if (PlayerPrefs.GetInt ("soundOnOff") == 1)
		{
			AudioListener.pause = true;
		}
		// Sprite 1 shows the muted state and sprite 0 shows sound on.
		if (AudioListener.pause) {
			soudnBttn.overrideSprite = soundBttnTexture[1];
		}
		else if (!AudioListener.pause) {
			soudnBttn.overrideSprite = soundBttnTexture[0];
		}
		
	}
	public void clickSound()
	{
		bttn.Play();
		
	}
	
	
	
	
	/// <summary>
	/// Flips the global pause and saves it as 1 for muted or 0 for sound on, which is what Start
	/// reads on the next launch.
	/// </summary>
	public void soundOnOff ()
	{
		
		AudioListener.pause = !AudioListener.pause;
		if (AudioListener.pause) {
			soudnBttn.overrideSprite = soundBttnTexture[1];
			PlayerPrefs.SetInt("soundOnOff", 1);
			
		}
		else if (!AudioListener.pause) {
			soudnBttn.overrideSprite = soundBttnTexture[0];
			PlayerPrefs.SetInt("soundOnOff", 0);
		}
	}




	
	// Update is called once per frame
	void Update () {
		// Escape is ignored while the camera is mounted at alltarget[3].
		if(Input.GetKeyDown(KeyCode.Escape) && flyingCamera.currentMount != flyingCamera.alltarget[3])
		{
			MainAnim.SetInteger("In",1);
		}
	}
	public void play()
	{
		clickSound ();
		MainAnim.SetInteger("In",1);
	}
	
	public void Moregames()
	{
		clickSound ();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
	}
}
