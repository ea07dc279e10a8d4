using UnityEngine;

/// <summary>
/// Drives the horse's Animator through its "State" parameter: 1 runs, 2 gallops, 3 plays the death.
/// fast, Slow and Avoid are the power-up states that MasterPlayer reads and resets.
/// </summary>
public class HorseController : MonoBehaviour {

	[HideInInspector]public bool fast;//speed power-up
	[HideInInspector]public bool Slow;//slow power-up
	[HideInInspector]public bool Avoid;//shield power-up

	//relaxed run
	public void horserun()
	{
		GetComponent<Animator> ().SetInteger ("State", 1);
	}

	//gallop
	public void speedup()
	{
		GetComponent<Animator> ().SetInteger ("State", 2);
	}

	//death animation, the controller stays off until it is enabled again after Alive
	public void deathstate()
	{
		GetComponent<Animator> ().SetInteger ("State", 3);
		enabled = false;
	}

	//revive into the relaxed run
	public void Alive()
	{
		horserun ();
	}
}
