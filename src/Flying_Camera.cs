/*
 * Eases the camera each frame toward its current mount transform, choosing the first mount and
 * visible canvas from the index saved under PlayerPrefs key "UINumber". Mount changes and object
 * toggles take effect after coroutine delays. GameManager uses alltarget and allcanvas by the same
 * indices, so both arrays must line up.
 */
using System.Collections;
using UnityEngine;

public class Flying_Camera : MonoBehaviour
{
	public Transform currentMount;

	public int currentTarget;

	[HideInInspector]
	public int i = 0;

	public float speedFactor = 0.1f;

	public Transform[] alltarget;

	public GameObject[] allcanvas;

	public void Start()
	{
		for (int i = 0; i < this.allcanvas.Length; i++)
		{
			this.allcanvas[i].SetActive(false);
		}
		// Saved values 0 to 4 pick the matching mount; any other value keeps the currentMount set
		// in the inspector.
		this.currentTarget = PlayerPrefs.GetInt("UINumber");
		this.allcanvas[this.currentTarget].SetActive(true);
		if (this.currentTarget == 0)
		{
			this.currentMount = this.alltarget[0];
			return;
		}
		if (this.currentTarget == 1)
		{
			this.currentMount = this.alltarget[1];
			return;
		}
		if (this.currentTarget == 2)
		{
			this.currentMount = this.alltarget[2];
			return;
		}
		if (this.currentTarget == 3)
		{
			this.currentMount = this.alltarget[3];
			return;
		}
		if (this.currentTarget == 4)
		{
			this.currentMount = this.alltarget[4];
		}
	}

	private void Update()
	{
		// At 0.1, each frame closes a tenth of the remaining gap: 10 units becomes 9, then 8.1.
		transform.position = Vector3.Lerp(transform.position, this.currentMount.position, this.speedFactor);
		transform.rotation = Quaternion.Slerp(transform.rotation, this.currentMount.rotation, this.speedFactor);
	}

	public void setMount(Transform newMount)
	{
		StartCoroutine(this.changemount(newMount));
	}

	private IEnumerator changemount(Transform new_Mount)
	{
		// Overlapping calls each apply when their own delay ends, so the latest call wins.
		yield return new WaitForSeconds(2.1f);
		this.currentMount = new_Mount;
	}

	public void deactivate(GameObject other)
	{
		StartCoroutine(this._deactivate(other));
		Debug.Log(other.name);
	}

	public void activate(GameObject other)
	{
		StartCoroutine(this._activate(other));
		Debug.Log(other.name);
	}

	public IEnumerator _deactivate(GameObject other)
	{
		yield return new WaitForSeconds(3f);
		other.SetActive(false);
	}

	public IEnumerator _activate(GameObject other)
	{
		yield return new WaitForSeconds(2.9f);
		other.SetActive(true);
	}
}
