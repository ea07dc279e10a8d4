/*
 * Drives a level-selection menu whose buttons are children of one container. Start unlocks buttons
 * up to the saved "Car1Level" progress, lights each unlocked button's stars, labels them "MISSION
 * n" and shows a page of four. left_bttn and right_bttn move the page start LevelNumber by four,
 * and Update sets the arrow visibility from it. levelLoad saves the pressed button's level and
 * loads the level scene after three seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;

public class LevelSelection : MonoBehaviour {

	public Image btnContainer;
	public float  smooth;
	/// <summary>
	/// Index of the first button on the visible page, starting at 0 and moved in steps of four.
	/// </summary>
	private int LevelNumber;
	public static int LevelCompleted;
	public float minSwipeDistY;
	public float minSwipeDistX;
	public Flying_Camera flyingCamera;
	private Vector2 startPos;
	private int playerNumber;
	public GameObject next;
	public GameObject prev;
	public Animator anim;
	private void Start()
	{
		Time.timeScale = 1.0f;
		LevelNumber = 0;
		playerNumber = PlayerPrefs.GetInt("car");
		// Starts at 1, so the first button is never locked here.
		for (int i = 1; i < btnContainer.transform.childCount; i++) {
			btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = false;

		}
		for (int i = 0; i <= PlayerPrefs.GetInt("Car1Level"); i++) {
			
			btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = true;

			// Lights star icons 0 to count-1 under the button's second child; a saved count of 3
			// lights stars 0, 1 and 2, and 0 lights none.
			for (int j = 0; j <= PlayerPrefs.GetInt("Star_" + i.ToString())-1 ; j++)
			{
				
				Debug.Log( PlayerPrefs.GetInt("Star_" + i.ToString())-1);

					btnContainer.gameObject.transform.GetChild(i).GetChild(1).GetChild(j).transform.gameObject.SetActive(true);
				}
		}

		for (int i = 0; i < btnContainer.gameObject.transform.childCount; i++) {

			if (i >= 10) {
				btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (false);

			}
			btnContainer.gameObject.transform.GetChild (i).transform.GetChild (0).GetComponent<Text> ().text = "MISSION " + (i + 1);
		}


		// A stored 0 unpauses global audio.
		if (PlayerPrefs.GetInt ("soundOnOff") == 0) {
			if (AudioListener.pause)
				AudioListener.pause = false;
		}
		levelBttn();

	}


	private void levelBttn(int level = 0)
	{
		// Hides every button, then shows the four from LevelNumber on; with LevelNumber 4 that is
		// children 4 to 7. The level argument is not read.
		for (int i = 0; i < btnContainer.gameObject.transform.childCount; i++) {
			btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (false);
		}
		for (int i = LevelNumber; i < LevelNumber + 4; i++) {
			btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (true);
		}
	}


	private void Update()
	{
		// Escape plays the exit animation unless the camera sits on its fourth target.
		if (Input.GetKeyDown(KeyCode.Escape) && flyingCamera.currentMount != flyingCamera.alltarget[3])
		{
			anim.SetInteger("In",1);
			}
		if (Input.touchCount > 0) {
		Touch touch  = Input.touches [0];
		switch (touch.phase) {
			case TouchPhase.Began:
				startPos = touch.position;
	
				break;
			case TouchPhase.Moved:
				break;
			case TouchPhase.Stationary:
				break;
			case TouchPhase.Ended:

				// Each distance uses one axis only, so a diagonal swipe can pass both thresholds.
				float swipeDistVertical = (new Vector3 (0, touch.position.y, 0) - new Vector3 (0, startPos.y, 0)).magnitude;
				if (swipeDistVertical > minSwipeDistY) {
					float swipeValue = Mathf.Sign (touch.position.y - startPos.y);
					if (swipeValue > 0)//up swipe
					{}
					else if (swipeValue < 0)//down swipe
					{}
					
					
				}

				float swipeDistHorizontal =(new Vector3(touch.position.x,0,0)-new Vector3( startPos.x,0,0)).magnitude;
				if (swipeDistHorizontal >  minSwipeDistX) {
					float swipeValue = Mathf.Sign (touch.position.x - startPos.x);
					if (swipeValue > 1)//right swipe
					{
						
					}
					else if (swipeValue < 1)//left swipe
					{
						
					}

				}

				break;
			}
		}

		// Recomputed every frame: page start 0 hides prev, 16 hides next.
		if (LevelNumber == 0) {
			next.SetActive(true);
			prev.SetActive(false);
			}
		else if (LevelNumber == 16) {
			next.SetActive(false);
			prev.SetActive(true);
			} 
		else {
			next.SetActive(true);
			prev.SetActive(true);
		}
	}


    //load level scene from currently selected button
    public void levelLoad(BaseEventData eventData)
    {
		//this executes when the button behind the mouse is pressed while the UI is visible
		if (eventData.selectedObject == null)
            return;
        // The level number is the part of the name before the first underscore, as in "3_x";
        // int.Parse throws if it is not numeric.
        string buttonName = eventData.selectedObject.name;
		string[] substrings = buttonName.Split('_');
		int levelNumberParse = int.Parse (substrings[0]);
		PlayerPrefs.SetInt("UINumber", 0); //critical
		PlayerPrefs.SetInt ("CurrentLevel", levelNumberParse);
		this.anim.SetInteger("In", 1);

		StartCoroutine (load ());
    }

	private IEnumerator load()
	{
		// The wait lets the exit animation play before the scene changes.
		yield return new WaitForSeconds (3f);
		Application.LoadLevel("Level1");
	}

	public void left_bttn()
	{
		if (LevelNumber >=0)
		{
			LevelNumber -= 4;
			levelBttn(1);
			Debug.Log ("left_bttn");
		}

	}
	public void right_bttn()
	{
		
		if (LevelNumber < 16)
		{
			// Pages stop once the start reaches 16.
			LevelNumber += 4;
			levelBttn(2);
			Debug.Log ("right_bttn"); 
		}

	}


	public void LevelSelection_Back()
	{
		this.anim.SetInteger("In", 1);	
	}
		

}
