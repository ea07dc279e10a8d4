using UnityEngine;

public class Remove : MonoBehaviour {

    public GameObject nochild;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Removes the grandparent, so two ancestors must exist; the delayed Destroy is
        // re-requested every frame.
        if (transform.GetComponent<Renderer>() != null)
            if (!transform.GetComponent<Renderer>().IsVisibleFrom(Camera.main))
                Destroy(gameObject.transform.parent.parent.gameObject, 3f);

        if (nochild != null)
            if (nochild.transform.childCount == 0)
                Destroy(nochild, 1f);
    }
}
