using UnityEngine;

public class FollowMasterplayer : MonoBehaviour {

	[HideInInspector]public GameObject master;

	// Use this for initialization
	void Start () {
		master = GameObject.Find ("Masterplayer");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only z follows the master. This object keeps its own x and y.
		transform.position = new Vector3 (transform.position.x,transform.position.y,master.transform.position.z);
	}
}
