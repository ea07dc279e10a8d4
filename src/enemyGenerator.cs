/*
 * Spawns enemies at the positions of this object's children, which act as hidden spawn points.
 * Start hides their meshes, finds the MasterPlayer and starts generate, which restarts itself
 * after every pass. While Gamestart is true, each pass gives every point a one-in-four chance,
 * capped at density spawns per pass. New enemies take their volume from the VolumeLevel preference
 * and are parented under enemyparent, which deleteall empties.
 */
using UnityEngine;
using System.Collections;

public class enemyGenerator : MonoBehaviour {
	public GameObject[] prefab;
	public GameObject enemyparent;
	MasterPlayer state;
	
	[HideInInspector]
	public float Distance;

	[HideInInspector]
	public float MinDelay;

	[HideInInspector]
	public float MaxDelay;

	[HideInInspector]
	public int density;

	GameObject go;
	int count;


	void Start () 
	{
		for(int i = 0; i < transform.childCount;i++)
		{
			transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
		}
		state = (MasterPlayer)FindObjectOfType(typeof(MasterPlayer));
	    // StartCoroutine runs generate up to its first yield immediately, so that first pass sees
	    // the fields below still at their defaults.
	    StartCoroutine(generate());

		Distance = 5f;
		MinDelay = 0.5f;
		MaxDelay = 2f;
		density = 3;

	}
	

	void Update () 
	{
	}


	IEnumerator generate()
	{
		count = 0;
		if (state.Gamestart)
		{	
			for(int i = 0; i < transform.childCount;i++)
			{
				int roll = Random.Range(0,4);
				if(roll == 1 && count < density)
				{
					count++;
					// Split: pick ≤0.5 gives prefab[0] (50%), ≤0.8 prefab[1] (30%), otherwise
					// prefab[2] (20%); prefab needs at least three entries.
					float pick = Random.Range(0, 1.0f);
					if (pick <= 0.5f)
					{
						go = Instantiate(prefab[0], transform.GetChild(i).transform.position, transform.GetChild(i).transform.rotation) as GameObject;
					}
					else if (pick > 0.5f && pick <= 0.8f)
					{
						go = Instantiate(prefab[1], transform.GetChild(i).transform.position, transform.GetChild(i).transform.rotation) as GameObject;
					}
					else if(pick > 0.8f && pick <= 1f)
					{
						go = Instantiate(prefab[2], transform.GetChild(i).transform.position, transform.GetChild(i).transform.rotation) as GameObject;
					}

					if(go.transform.GetComponent<AudioSource>() != null)
					{
						go.transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("VolumeLevel");
					}

					// Assumes every enemy prefab has at least one child.
					if(go.transform.GetChild(0).GetComponent<AudioSource>() != null)
					{
						go.transform.GetChild(0).GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("VolumeLevel");
					}
						
						
					go.transform.parent = enemyparent.transform;
					
				}
			}
			float wait = Random.Range(0.5f, Distance);
			yield return new WaitForSeconds(wait);	
		}
		float delay = Random.Range(MinDelay, MaxDelay);
		yield return new WaitForSeconds(delay);	
		// Each pass starts a fresh coroutine instead of looping, so delays come from the current
		// MinDelay and MaxDelay values.
		StartCoroutine(generate());
	}

	public IEnumerator deleteall()
	{
		yield return new WaitForSeconds(2.0f);
		// Destroy takes effect at frame end, so childCount stays stable while this loop runs.
		for(int i = 0; i < enemyparent.transform.childCount; i++)
		{
			Destroy(enemyparent.transform.GetChild(i).gameObject);
		}
	}
	
}
