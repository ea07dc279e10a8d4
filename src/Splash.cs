/*
 * Waits 3.5 seconds after the scene starts, then asks loader to load the "Menu" scene.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
	bool loading;
	public Texture loadingTexture;
	public bl_SceneLoader loader;

	// Use this for initialization
	void Start () {

		StartCoroutine (Wait ());
	}

	IEnumerator Wait()
	{
		yield return new WaitForSeconds (3.5f);
		
		loader.LoadLevel("Menu");
	}
}
