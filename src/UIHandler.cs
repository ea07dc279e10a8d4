/*
 * Hides every UI object, then shows only those whose indices are listed; an empty list hides all.
 */
using UnityEngine;

public class UIHandler : MonoBehaviour
{
	private void Start()
	{
	}

	public void panel(int[] k)
	{
		for (int i = 0; i < this.UI.Length; i++)
		{
			this.UI[i].SetActive(false);
		}
		for (int i = 0; i < k.Length; i++)
		{
			this.UI[k[i]].SetActive(true);
		}
	}

	private void Update()
	{
	}

	public GameObject[] UI;
}
