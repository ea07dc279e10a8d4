using UnityEngine;

/// <summary>
/// Moves its object by speed each second of game time while enabled. MasterPlayer sets speed.
/// </summary>
public class ScrollingScript : MonoBehaviour {

	public Vector3 speed;

	void Update () {
		transform.position = transform.position + speed * Time.deltaTime;
	}
}
