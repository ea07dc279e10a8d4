/*
 * Keeps the screen awake. On Escape, after a delay, it switches the shared Flying_Camera to mount
 * and canvas 3, or returns to the index saved under "UINumber" if the camera is already there.
 * setMenuNumber writes that saved index, which both this class and Flying_Camera.Start read.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	private void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1f;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log(PlayerPrefs.GetInt("UINumber"));
			StartCoroutine(this.warning());
		}
	}

	private IEnumerator warning()
	{
		yield return new WaitForSeconds(1.5f);
		// Comparing mounts tells whether the view at index 3 is already shown, which makes Escape
		// a toggle.
		if (this.flyingCamera.currentMount != this.flyingCamera.alltarget[3])
		{
			for (int i = 0; i < this.flyingCamera.allcanvas.Length; i++)
			{
				this.flyingCamera.allcanvas[i].SetActive(false);
			}
			this.flyingCamera.allcanvas[3].SetActive(true);
			this.flyingCamera.currentMount = this.flyingCamera.alltarget[3];
		}
		else
		{
			StartCoroutine(this._warning_cancel());
		}
	}

	public void warning_cancel()
	{
		this.bttn.Play();
		StartCoroutine(this._warning_cancel());
	}

	private IEnumerator _warning_cancel()
	{
		// Sets "In" to 1 on every animator before the 1.5-second wait, so the animations start
		// before the view switches back.
		this.animationreverse(1);
		yield return new WaitForSeconds(1.5f);
		Debug.Log(PlayerPrefs.GetInt("UINumber"));
		this.flyingCamera.currentMount = this.flyingCamera.alltarget[PlayerPrefs.GetInt("UINumber")];
		this.flyingCamera.allcanvas[PlayerPrefs.GetInt("UINumber")].SetActive(true);
		this.flyingCamera.allcanvas[3].SetActive(false);
	}

	public void Quit_app()
	{
		this.bttn.Play();
		Application.Quit();
	}

	public void setMenuNumber(int i = 0)
	{
		PlayerPrefs.SetInt("UINumber", i);
	}

	public void animationreverse(int In)
	{
		for (int i = 0; i < this.anim.Length; i++)
		{
			this.anim[i].SetInteger("In", In);
		}
	}

	public Flying_Camera flyingCamera;

	public Animator[] anim;

	public AudioSource bttn;
}
