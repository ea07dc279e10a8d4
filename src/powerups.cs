/*
 * Spawns power-ups at this object's children, used as hidden spawn points, on a self-restarting
 * coroutine. While Gamestart holds, each point gets a one-in-four roll. On a hit, a random pick
 * chooses the type, with some types gated by the player's stamina or score, and a fallback to one
 * of the first five prefabs. Unlike the enemy spawner, it waits 0.5–2 s after every point, not
 * once per pass.
 */
using UnityEngine;
using System.Collections;
using System;

public class powerups : MonoBehaviour {
	public GameObject[] prefab;
	public GameObject pArent;
	MasterPlayer state;
	GameObject go;
	

	// Use this for initialization
	void Start () {
	
		for(int i = 0; i < transform.childCount;i++)
		{
			transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
		}
		state = (MasterPlayer)FindObjectOfType(typeof(MasterPlayer));

		StartCoroutine(create());
	}

	IEnumerator create()
	{
		if (state.Gamestart)
		{	
			for(int i = 0; i < transform.childCount;i++)
			{
				int roll = UnityEngine.Random.Range(0, 4);
				if(roll == 1)
				{
					float pick = UnityEngine.Random.Range(0.0f, 1.0f);
					// Example: pick 0.35 with stamina 80 gives prefab[5]; with stamina 100 it
					// drops to the fallback branch.
					if (pick > 0.3f && pick <= 0.4f && state.stamina < 100)
					{
						go = Instantiate(prefab[5], transform.GetChild(i).transform.position, transform.GetChild(i).transform.rotation) as GameObject;
					}
					else if (pick > 0.4f && pick <= 0.6f && state.Score > 1500)
					{
						go = Instantiate(prefab[6], transform.GetChild(i).transform.position, transform.GetChild(i).transform.rotation) as GameObject;
					}
					else if (pick > 0.7f && pick <= 0.8f && state.Score > 500)
					{
						go = Instantiate(prefab[8], transform.GetChild(i).transform.position, transform.GetChild(i).transform.rotation) as GameObject;

					}
					else if(pick > 0.8f && state.Score > 1000)
					{
						go = Instantiate(prefab[7], transform.GetChild(i).transform.position, transform.GetChild(i).transform.rotation) as GameObject;
					}
					else
					{
						// Integer Random.Range excludes its maximum, so this yields 0–4 and the
						// clamp leaves it unchanged; prefab needs nine entries overall.
						int random = UnityEngine.Random.Range(0, 5);
						random = Mathf.Clamp(random, 0, 5);
						go = Instantiate(prefab[random], transform.GetChild(i).transform.position, transform.GetChild(i).transform.rotation) as GameObject;
					}

					go.transform.parent = pArent.transform;
					
				}
				float wait = UnityEngine.Random.Range(0.5f, 2f);
				yield return new WaitForSeconds(wait);	
			}
		}
		float delay = UnityEngine.Random.Range(0.5f, 1.0f);
		yield return new WaitForSeconds(delay);	
		// The new coroutine instance checks Gamestart again, so spawning resumes whenever the game
		// starts.
		StartCoroutine(create());
	}
	
	void Update(){
	
		
	}
	
}
