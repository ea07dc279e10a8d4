/*
 * Runs the car selection screen: it shows one car model at a time, eases its spec bars toward that
 * car's values, and lets the player buy a locked car with saved coins or pick an owned car to
 * drive. OnEnable reads coins and ownership from PlayerPrefs and starts at car 1. Every navigation
 * call changes the static carNumber and then calls checkLockIcon, which rereads ownership, swaps
 * the visible model, moves VS_shiftpos and switches the lock and buy UI. Buy_bttn saves coins and
 * ownership, and Drive_bttn saves the chosen car under "car".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {
	LoadingScreen loadingScreen;
	public float smooth;
	public Text playername;
	public static string player_car;
	/// <summary>
	/// Car numbers start at 1: iconOnOff and price use it directly, while players, player,
	/// VS_shift_tar and specsSize use carNumber-1.
	/// </summary>
	public static int carNumber;
	public string[] players = {"1","2","3","4"};
	/// <summary>
	/// Indexed by car number, so slot 0 is unused. A value of 1 means owned. loadGameData
	/// overwrites slots 1..5 from the "car1".."car5" keys.
	/// </summary>
	private int[] iconOnOff = {0,1,1,1,1,1};
	/// <summary>
	/// Indexed by car number: car 1 is free and cars 2 to 5 cost 500, 1000, 1500 and 2000 coins.
	/// </summary>
	private int[] price = {0,0,500,1000,1500,2000};
	public Animator anim;
	public Text TotalCoin;
	public Text insufficient;
	public Image[] lockIcon;
	public Button buy;
	public Button drive;
	public GameObject[] CostText;
	public GameObject[] BuyText;
	private Vector3 newPosition;
	private GameObject prevButton;
	private GameObject nextButton;
	private GameObject carButton3;
	private int totalCoins;
	public AudioSource bttn;
	public GameObject[] VS_shift_tar;
	public GameObject VS_shiftpos;
	public GameObject[] player;
	public GameObject storePanel;
	public Image[] specs;
	public GameObject OriginalVS_Pos;
	public Flying_Camera flyingCamera;
	/// <summary>
	/// One row per car, with target bar widths for speed, handling and grip; car 1 reads row 0.
	/// </summary>
	public int[,] specsSize = new int[,]{
		{-1,-5,15},//1
		{10,10,20},//2
		{15,10,20},//3
		{15,15,20},//4
		{10,10,25},//5
	};
	/// <summary>
	/// Set by go; while it is true, OnGUI covers the screen with loadingTexture.
	/// </summary>
	bool loading;
	public Texture loadingTexture;
	
	void Awake(){
	}
	// Use this for initialization
	void Start () {
	 
	}
	/// <summary>
	/// Runs each time the screen is enabled, so the coin total and ownership are refreshed and the
	/// selection resets to car 1.
	/// </summary>
	void OnEnable () {
		loadingScreen = (LoadingScreen)FindObjectOfType (typeof(LoadingScreen));

		totalCoins = PlayerPrefs.GetInt("TotalCoin");

		loadGameData();

		TotalCoin.text = totalCoins+"";

		// GameObject.Find only returns active objects, which is why OnDisable switches both
		// buttons back on before the next OnEnable.
		prevButton = GameObject.Find("Prev");
		nextButton = GameObject.Find("Next");

		carNumber = 1;

		checkLockIcon ();


	}

	void OnDisable(){
		prevButton.SetActive(true);
		nextButton.SetActive(true);
	}
	// Update is called once per frame
	void Update () {
		
	    changeStat ();

		// Drive is usable exactly when Buy is not, and checkLockIcon disables Buy only for owned
		// cars.
		if(buy.interactable)
		{
			drive.interactable = false;
		}
		else
		{
			drive.interactable = true;
		}

		if(Input.GetKeyDown(KeyCode.Escape) && flyingCamera.currentMount != flyingCamera.alltarget[3])
		{
			anim.SetInteger("In",1);
		}
	}

	/// <summary>
	/// An unset key reads as 0, so a car that was never bought stays locked.
	/// </summary>
	void loadGameData()
	{
		iconOnOff[1] = PlayerPrefs.GetInt("car1");
		iconOnOff[2] = PlayerPrefs.GetInt("car2");
		iconOnOff[3] = PlayerPrefs.GetInt("car3");
		iconOnOff[4] = PlayerPrefs.GetInt("car4");
		iconOnOff[5] = PlayerPrefs.GetInt("car5");
	}


	/// <summary>
	/// Lerp with t = Time.deltaTime closes a small fraction of the gap each frame. For example, a
	/// width of 0 with target 20 and a 0.02 s frame becomes 0.4, so the bar eases toward its
	/// target.
	/// </summary>
	void changeStat()
	{

		float speed = Mathf.Lerp(specs[0].rectTransform.sizeDelta.x,specsSize[carNumber-1,0],1f*Time.deltaTime);
		float handling = Mathf.Lerp(specs[1].rectTransform.sizeDelta.x,specsSize[carNumber-1,1],1f*Time.deltaTime);
		float grip = Mathf.Lerp(specs[2].rectTransform.sizeDelta.x,specsSize[carNumber-1,2],1f*Time.deltaTime);

		specs [0].rectTransform.sizeDelta = new Vector2 (speed, specs [0].rectTransform.sizeDelta.y);
		specs [1].rectTransform.sizeDelta = new Vector2 (handling, specs [1].rectTransform.sizeDelta.y);
		specs [2].rectTransform.sizeDelta = new Vector2 (grip, specs [2].rectTransform.sizeDelta.y);
	}

	public void left_bttn()
	{
		Debug.Log (carNumber);
		
		if(carNumber > 0)
		{
			bttn.Play();


			carNumber--;
		
			checkLockIcon();
		}
	
	
	}


	public void right_bttn()
	{
		Debug.Log (carNumber);
		
		if(carNumber < 6)
		{
			bttn.Play();


			carNumber++;

			
			checkLockIcon();

		
		}
	
	
	}
	
	public void store()
	{
	}

	/// <summary>
	/// busselection takes the car number straight from the caller; checkLockIcon indexes
	/// carNumber-1, so it expects 1 to 5.
	/// </summary>
	public void busselection(int busNumber)
	{
		

		carNumber = busNumber;
		
		checkLockIcon();
	}


	/// <summary>
	/// Saves the car only if it is owned; for a locked car "car" keeps its earlier value, but the
	/// sound and exit animation still play.
	/// </summary>
	public void Drive_bttn()
	{
		

		if(carNumber == 1 && iconOnOff[carNumber] == 1)
		{
			PlayerPrefs.SetInt("car", 1);
		}
		
		else if(carNumber == 2 && iconOnOff[carNumber] == 1)
		{
			PlayerPrefs.SetInt("car", 2);
		}
		
		else if(carNumber == 3 && iconOnOff[carNumber] == 1)
		{
			PlayerPrefs.SetInt("car", 3);
		}
		
		else if(carNumber == 4 && iconOnOff[carNumber] == 1)
		{
			PlayerPrefs.SetInt("car", 4);
		}
		else if(carNumber == 5 && iconOnOff[carNumber] == 1)
		{
			PlayerPrefs.SetInt("car", 5);
		}

		
		bttn.Play();
		anim.SetInteger("In",1);
	}

	/// <summary>
	/// After a 3-second wait it sets loading so OnGUI draws the overlay, then starts loading the
	/// "Level" scene asynchronously.
	/// </summary>
	IEnumerator go()
	{
		yield return new WaitForSeconds (3);
		loading = true;
		AsyncOperation async = Application.LoadLevelAsync("Level");

		if(async.isDone)
		{
			loading = false;
		}
	}
	
	public void Buy_bttn()
	{
		bttn.Play();
		
		// Example: 1200 coins and car 3 at 1000 saves 200 as the new total, then marks "car3" as
		// owned.
		if(totalCoins >= price[carNumber])
		{
			int remainingCoins = totalCoins - price[carNumber];
			
			
			PlayerPrefs.SetInt("TotalCoin", remainingCoins);
			totalCoins = remainingCoins;
			
			
			if(carNumber == 1)
			{
				
				PlayerPrefs.SetInt("car1", 1);
				
			}
			if(carNumber == 2)
			{
				
				PlayerPrefs.SetInt("car2", 1);
				
			}
			if(carNumber == 3)
			{
				
				PlayerPrefs.SetInt("car3", 1);
				
			}
			if(carNumber == 4)
			{
				
				PlayerPrefs.SetInt("car4", 1);
				
			}
			if(carNumber == 5)
			{
				
				PlayerPrefs.SetInt("car5", 1);
				
			}
			bttn.Play();

			// checkLockIcon rereads ownership from PlayerPrefs, so the car just bought unlocks at
			// once.
			checkLockIcon();
			
			TotalCoin.text = remainingCoins+"";
		}
		
		else
		{
			// Shows the parent object of the insufficient text, not just the text itself.
			insufficient.transform.parent.gameObject.SetActive(true);
		}
	}
	
	public void Select_bttn()
	{
		Debug.Log("Select_bttn");
	}
	public void Back_bttn()
	{
		anim.SetInteger("In",1);

		// Puts the display anchor back at its saved transform, undoing the per-car moves made by
		// checkLockIcon.
		VS_shiftpos.transform.position = OriginalVS_Pos.transform.position;
		VS_shiftpos.transform.rotation = OriginalVS_Pos.transform.rotation;

		bttn.Play();
	}
	public void checkLockIcon()
	{
		// Prev is hidden at car 1 and Next at car 5; cars 2 to 4 show both.
		if(carNumber == 1)
		{	
			prevButton.SetActive(false);
			nextButton.SetActive(true);
		}
		else if(carNumber == 2)
		{
			
			prevButton.SetActive(true);
			nextButton.SetActive(true);
		}
		else if(carNumber == 3)
		{
			
			prevButton.SetActive(true);
			nextButton.SetActive(true);
		}
		else if(carNumber == 4)
		{
			
			prevButton.SetActive(true);
			nextButton.SetActive(true);
		}
		else if(carNumber == 5)
		{
			
			prevButton.SetActive(true);
			nextButton.SetActive(false);
		}


		// Hides every model and then shows one, so exactly one car is visible after each change.
		foreach(GameObject playerobj in player)
		{
			playerobj.SetActive(false);
		}
		player [carNumber-1].SetActive (true);
		VS_shiftpos.transform.position = VS_shift_tar [carNumber-1].transform.position;
		VS_shiftpos.transform.rotation = VS_shift_tar [carNumber-1].transform.rotation;

		playername.text = " "+players[carNumber-1];

		storePanel.SetActive(false);
		
		
		loadGameData();
		
		
		// Owned cars hide the lock, cost and buy UI. Locked cars show the price from the price
		// array and enable Buy.
		if(iconOnOff[carNumber] == 1)
		{	lockIcon[0].enabled = false;
			buy.interactable = false;
			
			BuyText[0].transform.parent.gameObject.SetActive(false);
			CostText[0].transform.parent.gameObject.SetActive(false);
			
		}
		else
		{
			CostText[0].transform.parent.gameObject.SetActive(true);
			
			CostText[0].GetComponent<Text>().text = price[carNumber]+"";
			
			lockIcon[0].enabled = true;
			buy.interactable = true;
			
			BuyText[0].transform.parent.gameObject.SetActive(true);
		}
	}

	public void storeBttn()
	{
	}

	public void ResetGame()
	{
		Start();
	}

	void OnGUI()
	{
		Debug.Log (loading);
		if(loading)
		{
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),loadingTexture,ScaleMode.StretchToFill);
		}
	}
}
