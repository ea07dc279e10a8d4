using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

//This script is the main part of the game.
public class MasterPlayer : MonoBehaviour {
    

	//Needed Variables and compunents
	private UIHandler uiHandler;
	public GameObject[] playerarray;
	[HideInInspector]public GameObject player;
	[HideInInspector]public bool Gamestart = false;
	[HideInInspector]public int stamina = 0;
	private int playerNumber;
	private int[] panelNumbers;

	//Get Scrolling environment element arrays
	public GameObject[] elements;

	//for testing cheat testmode on or off
	public bool testmode;

	private Text TotalScore;//Fill end game screen with score
	private Text HighScore;//Fill end game screen with high score
	private TextMesh ScoreText;//Fill screen during game with score
	private TextMesh CoinText;//Fill screen during game with coins
	[HideInInspector]public int Score = 0;
	private int coin = 0;
	private float addscore;// opposite of speed. Score addition increased with speed

	[HideInInspector]public float speedup;//global speedup adjuster for x5 speed level
	[HideInInspector]public bool galloping;//adjusts bluramount when horse is faster
	private soundControll soundhandler;//to mute sounds when needed instead of pausing

	private enemyGenerator generator;//enemy generation
	public GameObject camera;

	public Slider speedchange;//slider update
	public Image Godmode;

	//effects used in game
	public GameObject collisioneffect;
	[HideInInspector]public float bluramount;

	//Tracks continues so that you can purchase with coins a limited amount of times
	private int continuecheck;
    //reward vid shows whenever it is ready without capping
    private bool loading;//loading texture waiting for ad to be ready to show
    public Texture loadingTexture;//texture that blocks game when ad is loading
    
    private AD Ad;//where ads are managed

    // Use this for initialization at start of scene
	void Start () {
        //scene start initializations
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Gamestart = false;
		playerNumber = PlayerPrefs.GetInt ("car");
		uiHandler = GetComponent<UIHandler> ();
        //for testing speed
		speedup = 1f;
        //unmute and unpause sounds that maybe comming from paused state
		soundhandler = GetComponent<soundControll>();
		soundhandler.sound_ ();
        //get player prefs settings for volume
		gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("VolumeLevel");
		//find the enemy generator
		generator = (enemyGenerator)FindObjectOfType (typeof(enemyGenerator));
        //log player choice
		Debug.Log(playerNumber);
        //initialize
		Initialize ();
        continuecheck = 0;
    }

	//initialize player and show start panel
	void Initialize()
	{
        //instantiate player
		loadplayer ();
        //panelNumbers[0] = start panel
        //panelNumbers[1] = controls, speed up button
		panelNumbers = new int[] {0,5};
        //show panels
		uiHandler.panel (panelNumbers);
    }

	/// <summary>
	/// The "car" pref is 1-based. It must lie between 1 and playerarray.Length, because the prefab
	/// index is playerNumber-1.
	/// </summary>
	void loadplayer()
	{
        //insatntiate selected player with position and rotation same as Masterplayer which is the camera
		player = Instantiate(playerarray[playerNumber-1],transform.position,transform.rotation) as GameObject;
        //parent the camera
        transform.parent = player.transform;
	}

    //when user selects start, panels disabled, horse start animation, players engadged, environment scrolling,
    //gameobjects activated during game, environment moving speeds changed, point collection adders call.
	public void startscreen()
	{
		StartCoroutine (GetReady ());
	}
    
    /// <summary>
    /// ScoreText and CoinText are fetched before Gamestart turns true, because updatescore writes
    /// ScoreText once Gamestart is set.
    /// </summary>
    IEnumerator GetReady()
	{
        // Ad is set only here. GameOver uses Ad, but it returns early until Gamestart is true, so
        // it never reaches Ad before this runs.
        Ad = GetComponent<AD>();
        //hide start screen and show get ready screen
        panelNumbers = new int[] { 1,6};
        uiHandler.panel(panelNumbers);
        //reset slider to full
        update_slider(100);
		//start players
		player.GetComponent<HorseController> ().enabled = true;
		// The object tagged "Player" must carry both ThirdPersonUserControl and
		// ThirdPersonCharacter, or enabling them throws.
		GameObject targetObj = GameObject.FindGameObjectWithTag ("Player");
		MonoBehaviour player_controller = targetObj.GetComponent ("ThirdPersonUserControl") as MonoBehaviour;
		MonoBehaviour player_character = targetObj.GetComponent ("ThirdPersonCharacter") as MonoBehaviour;
		player_controller.enabled = true;
		player_character.enabled = true;
		//engadge scrolling
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < elements.Length; i++) {
			elements [i].GetComponent<ScrollingScript>().enabled = true;
		}

		//adjust running speeds
		run ();
        //hide panels. show ingame panels
        panelNumbers = new int[] { 1, 6, 2 };
        uiHandler.panel(panelNumbers);
        //get texts from panel, show score and coins
        ScoreText = GameObject.Find("Score").GetComponent<TextMesh>();
		CoinText = GameObject.Find ("Coin").GetComponent<TextMesh> ();
		Gamestart = true;

        //update score
        StartCoroutine (updatescore());
        Ad.RequestInterstitial();
	}
    
    //speedup
    public void Galloping()
	{
		player.GetComponent<HorseController> ().speedup ();
		galloping = true;
	}

    //relax
    public void run()
	{
		player.GetComponent<HorseController> ().horserun ();
		galloping = false;
	}

    //get back to game after pausing or cancleing continue
    public void cancel()
	{
		Time.timeScale = 1;
        //show panels and get back to ingame state
        panelNumbers = new int[] { 1, 6, 2 };
        uiHandler.panel(panelNumbers);
	}

    //quits the game
    public void quit()
	{
		Application.Quit ();
	}

    //continues the game by spending coins
    public void ContinueGameByCoin()
	{
        //1000 coins is deducted on command
		PlayerPrefs.SetInt ("TotalCoin",PlayerPrefs.GetInt ("TotalCoin") - 1000);
		StartCoroutine (conti ());
	}

    //unpause,unmute, reInitialize player, unpause enemygeneration and unpauses everything
    IEnumerator conti()
	{
        //track continues
		continuecheck = continuecheck+1;

        //revive player, reset stamina,unpause time
		player.GetComponent<HorseController> ().Alive ();
		// update_slider adds its argument to stamina, so this gives 100 + 100, which is clamped to
		// 100.
		stamina = 100;
		update_slider (stamina);
		// timeScale must be back to 1 before the 0.5 s wait below. FinishGame left it at 0, and a
		// scaled wait would never end at 0.
		Time.timeScale = 1;
        
        //unpause generator, disable effects, reset speedup variable and disableeffects
		player.GetComponent<HorseController> ().enabled = true;
		player.GetComponent<HorseController> ().fast=false;
		player.GetComponent<HorseController> ().Slow=false;
		player.GetComponent<HorseController> ().Avoid=false;
		// speedup grows again from 1 through Speed_UP after a continue.
		speedup = 1;
		Godmode.gameObject.SetActive (false);
        
        //reset slider bar
		speedchange.value = 0;
		speedchange.gameObject.SetActive (false);
        
        //small delay
		yield return new WaitForSeconds (0.5f);
        
        //unmute
		soundhandler.muteSound ();
        
        //unpause camera
		MonoBehaviour cam = camera.GetComponent("AutoCam") as MonoBehaviour;
		cam.enabled = true;
        
        //show in-game panels
        panelNumbers = new int[] { 1, 6, 2 };
        uiHandler.panel(panelNumbers);

    }

    //show ad to recieve continue option
    public void ContinueByVideo (){
		ShowRewardedAd ();
	}

    //if player doesnt want to continue
	public void CancelContinue()
	{
		GameOver ();
	}

    //update sliderbar with input
	public void update_slider(int i)
	{
		// Example: stamina 30 with i = -50 clamps to 0, and 0 starts the death handling below.
		stamina = Mathf.Clamp (stamina + i, 0, 100);
		uiHandler.UI [1].GetComponentInChildren<Slider> ().value = stamina;
		if (stamina <= 0) {
            //call death anmation on player horse
			player.GetComponent<HorseController>().deathstate();
            //stop camera movements
			MonoBehaviour cam = camera.GetComponent ("AutoCam") as MonoBehaviour;
            //stop camera shake when player is dead
			camera.GetComponent<CameraShake>().ShakeCamera(0,0);
            //stop scrolling elements
			elements[1].GetComponent<ScrollingScript>().speed =new Vector3(0,0,0); 
			elements[0].GetComponent<ScrollingScript>().speed =new Vector3(0,0,0);
            elements[2].GetComponent<ScrollingScript>().speed = new Vector3(0, 0, 0);
			cam.enabled = false;
			// Invoke uses scaled time, so the 1.5 s delay lets the death animation play before the
			// panel. After three continues the run ends at once.
			if (continuecheck < 3) {
				Invoke ("FinishGame",1.5f);
			} else {
				GameOver();
			}
		}
	}

    //displays contibe option panel and wait for input
	public void FinishGame()
	{
		// The continue panel shows only when coins or a ready ad can pay for it. Otherwise the run
		// ends.
		if (PlayerPrefs.GetInt ("TotalCoin") >= 1000 || Advertisement.IsReady("rewardedVideo")) {//check if either ad or coins can assist player
			//displays panel
			panelNumbers = new int[] { 7};
            uiHandler.panel(panelNumbers);
			//total coins variable display
            GameObject.Find("TotalCoins").GetComponent<Text>().text = "Total Coins: " + PlayerPrefs.GetInt("TotalCoin");
            Debug.Log(PlayerPrefs.GetInt("TotalCoin"));
            //check total coins, deactivate the button if not enough else activate it
            if (PlayerPrefs.GetInt("TotalCoin") < 1000)
            {
                // In UI[7], child 0 of the first child is the coin button and child 1 is the ad
                // button.
                uiHandler.UI[7].transform.GetChild(0).GetChild(0).GetComponent<Button>().interactable = false;
            }
            else
            {
                uiHandler.UI[7].transform.GetChild(0).GetChild(0).GetComponent<Button>().interactable = true;
            }

            if (!Advertisement.IsReady("rewardedVideo"))
			{
                uiHandler.UI[7].transform.GetChild(0).GetChild(1).GetComponent<Button>().interactable = false;
				
			}
			else
			{
                uiHandler.UI[7].transform.GetChild(0).GetChild(1).GetComponent<Button>().interactable = true;
			}
			soundhandler.muteSound ();
            // Time stops while the player chooses. conti or GameOver decide what happens next.
            Time.timeScale = 0;
		} else {
			GameOver();
		}
	}

    //score incrementation
	IEnumerator updatescore()
	{
		// UI[4] is the pause panel. The loop keeps running after GameOver but stops scoring once
		// Gamestart is false.
		if (Gamestart && !uiHandler.UI [4].activeSelf) {
			Score = Score + 1;
			ScoreText.text = string.Empty+Score;
			Speed_UP ();
		}
		yield return new WaitForSeconds (addscore);
		StartCoroutine (updatescore ());
	}

    //coin incrementation
	public void Addcoin()
	{
		coin = coin+1;
		CoinText.text =  string.Empty + coin;
	}

    //update score and speedup multiplier
	public void Speed_UP()
	{
		// speedup rises 0.001 per score tick, and the band below caps it. Example: capped at 1
		// until score 500, the cap of 2 is reached about 1000 ticks later, near score 1500.
		if (!player.GetComponent<HorseController> ().fast) {
			speedup = speedup + 0.001f;
			bluramount = bluramount + 0.001f;
		}
		if (!player.GetComponent<HorseController> ().Slow&&!player.GetComponent<HorseController> ().fast) {
			//multiplayer speedup and enemy generation down by score
			if (Score < 500) {
				speedup = Mathf.Clamp (speedup, 0, 1f);
				bluramount = 0f;
				camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = false;
				
			} else if (Score >= 500 && Score < 1000) {
				
				speedup = Mathf.Clamp (speedup, 0, 2f);
				generator.density = 4;
				generator.Distance = 4;
				generator.MinDelay = 0.3f;
				generator.MaxDelay = 2f;
				
				bluramount = 0f;
				camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = false;
			} else if (Score >= 1000 && Score < 1500) {
				speedup = Mathf.Clamp (speedup, 0, 2f);
				
				generator.density = 5;
				generator.Distance = 3;
				generator.MinDelay = 0.1f;
				generator.MaxDelay = 1.5f;
				
				if (galloping) {
					bluramount = Mathf.Clamp (bluramount, 0, 0.4f);
				} else {
					bluramount = Mathf.Clamp (bluramount, 0, 0.2f);
				}
				camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = true;
			} else if (Score >= 1000 && Score < 2000) {
				speedup = Mathf.Clamp (speedup, 0f, 3f);
				
				generator.density = 6;
				generator.Distance = 2;
				generator.MinDelay = 0.05f;
				generator.MaxDelay = 1.2f;
				
				if (galloping) {
					bluramount = Mathf.Clamp (bluramount, 0, 0.5f);
				} else {
					bluramount = Mathf.Clamp (bluramount, 0, 0.3f);
				}
				camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = true;
			} else if (Score >= 2000 && Score < 3500) {
				speedup = Mathf.Clamp (speedup, 0f, 3f);
				
				generator.density = 7;
				generator.Distance = 1;
				generator.MinDelay = 0f;
				generator.MaxDelay = 1f;
				
				if (galloping) {
					bluramount = Mathf.Clamp (bluramount, 0, 0.6f);
				} else {
					bluramount = Mathf.Clamp (bluramount, 0, 0.4f);
				}
				camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = true;
			} else if (Score >= 3000 && Score < 5000) {
				speedup = Mathf.Clamp (speedup, 0f, 4f);
				
				generator.Distance = 1f;
				generator.density = 8;
				
				if (galloping) {
					bluramount = Mathf.Clamp (bluramount, 0, 0.7f);
				} else {
					bluramount = Mathf.Clamp (bluramount, 0, 0.4f);
				}
				
				camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = true;
			} else if (Score >= 5000) {
				speedup = Mathf.Clamp (speedup, 0, 5f);
				
							generator.density = 9;
							generator.Distance = 0.8f;
				
				if (galloping) {
					bluramount = Mathf.Clamp (bluramount, 0, 0.8f);
				} else {
					bluramount = Mathf.Clamp (bluramount, 0, 0.6f);
				}
				camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = true;
			}
		} else if (player.GetComponent<HorseController> ().Slow) {
			camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = false;
			speedup = Mathf.Clamp (speedup, 0f, 1f);
			bluramount = 0f;
			generator.density = 3;
			generator.Distance = 4;
		} else if (player.GetComponent<HorseController> ().fast) {
			camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = true;
			// While fast, speedup does not grow, so this cap only limits the value it already has.
			speedup = Mathf.Clamp (speedup, 0f, 10f);
			generator.density = 9;
			generator.Distance = 0.8f;
			if (galloping) {
				bluramount = Mathf.Clamp (bluramount, 0, 0.8f);
			} else {
				bluramount = Mathf.Clamp (bluramount, 0, 0.6f);
			}
		}
		// blurAmount is written only while the effect is enabled.
		if (camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled) {
            //apply motion blur
			camera.GetComponentInChildren<UnityStandardAssets.ImageEffects.MotionBlur> ().blurAmount = bluramount;
			
		}

		if (galloping) {//adjust environment speeds and score speed according to state and up date
			// addscore is the number of seconds between score ticks. With speedup 2, galloping
			// gives 0.025 s (40 points/s) and scrolls element 1 at 40. Walking gives 0.05 s (20
			// points/s) and a speed of 16. speedup never drops below 1 here.
			addscore = 0.05f / speedup;
			elements [1].GetComponent<ScrollingScript> ().speed = new Vector3 (0f, 0f, 10f * (speedup + speedup));
			elements [0].GetComponent<ScrollingScript> ().speed = new Vector3 (0f, 0f, 3f * (speedup+speedup));
            elements[2].GetComponent<ScrollingScript>().speed = new Vector3(0f, 0f, 3f * (speedup + speedup));

        } else {
			addscore = 0.1f / speedup;
			elements [1].GetComponent<ScrollingScript> ().speed = new Vector3 (0f, 0f, 8f * speedup);
			elements [0].GetComponent<ScrollingScript> ().speed = new Vector3 (0f, 0f, 3f*speedup );
            elements[2].GetComponent<ScrollingScript>().speed = new Vector3(0f, 0f, 3f * speedup);

        }
	}

    //final calculations and panel raising
	public void GameOver()
	{
		// GameOver can be reached from both update_slider and CancelContinue. This guard keeps
		// session coins from being added to TotalCoin twice.
		if (Gamestart == false) {
            
			return;
		}
		Gamestart = false;//gamestart tracks play state
        
        //stop camera shake effects calculations
		GameObject.Find ("MainCamera").GetComponent<CameraShake> ().enabled = false;
        //pause time
        Time.timeScale = 0;
        //panel show
		panelNumbers = new int[] { 3 };
		uiHandler.panel (panelNumbers);
        //coin variable for game session is added to total coins in player prefs
        PlayerPrefs.SetInt ("TotalCoin",PlayerPrefs.GetInt ("TotalCoin")+coin);
		TotalScore = GameObject.Find ("TotalScore").GetComponent<Text>();
		HighScore = GameObject.Find ("HighScore").GetComponent<Text>();
		// "Score" keeps the last run's score. "HighScore" keeps the best one.
		PlayerPrefs.SetInt ("Score",Score);
		TotalScore.text = "Score: "+Score;
		if (PlayerPrefs.GetInt ("HighScore") < Score) {
			PlayerPrefs.SetInt ("HighScore",Score);
		}
		HighScore.text = "H!ghScore: "+PlayerPrefs.GetInt ("HighScore");
		// The interstitial was requested in GetReady.
		Ad.ShowInterstitial ();
	}

	void Update()
	{

        //pauses game on key hit of escape called (esc)
		if (Input.GetKeyDown (KeyCode.Escape) && Gamestart && !uiHandler.UI [3].activeSelf && !uiHandler.UI [0].activeSelf && !uiHandler.UI [7].activeSelf) {
			
			if (!uiHandler.UI [4].activeSelf) {
				
				Time.timeScale = 0;
				panelNumbers = new int[] { 4};
				uiHandler.panel (panelNumbers);
			} else {
				cancel ();
			}
		}
	}

	void OnGUI()
	{
		Debug.Log (loading);
        //show loading texture on screen, toady it is used to hide game whenever an ad is loading and waiting to be ready
        if (loading){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),loadingTexture,ScaleMode.StretchToFill);
		}
	}

	//This method is responsible for showing rewarded video ads.
	//Firststep is to check if ad is ready. We already check if ad is ready before showing up the ad
	//button.
	public void ShowRewardedAd()
	{
		// If no ad is ready, nothing happens. FinishGame already disables the ad button in that
		// case.
		if (Advertisement.IsReady ("rewardedVideo")) {
            //create a show options object and assign a call method delegate as a parameter.
            //When the ad is shown it will pass a ShowResult as a paramater to the callback method
            var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);

		} 
	}

    //The result of the ad is evaluated here and depending on the result we take action
	void HandleShowResult(ShowResult result)
	{
        // Only a finished ad grants the continue. Skipped or failed ads leave time stopped and the
        // continue panel as it was.
        switch (result)
        {
            //if the ad is watchced successfully we revive the player.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                StartCoroutine(conti());
                break;

            //if the player manages to close the ad before the end we manage the situation here
            //depending on the game it will be differen situation.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;

            //if the ad fails to be shown we take action as well.
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
	
}
