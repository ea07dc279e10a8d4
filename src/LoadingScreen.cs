/*
 * Survives scene loads and, on wake, resets the stored UI and panel indices and sets sound and
 * music to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour {

	void Awake()
	{
		DontDestroyOnLoad (gameObject);
		PlayerPrefs.SetInt ("UINumber", 0);
		PlayerPrefs.SetInt ("Panel", 0);
		PlayerPrefs.SetFloat ("sound", 1);
		PlayerPrefs.SetFloat ("music", 1);
		Debug.Log (PlayerPrefs.GetFloat ("sound"));
	}

	// Update is called once per frame
	void Update () {
		
	}
}
