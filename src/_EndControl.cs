using UnityEngine;
using System.Collections;

public class _EndControl : MonoBehaviour {
	public GameObject Ending;
	// Use this for initialization
	void Start () {
	
	}
	
    /// <summary>
    /// Each activation hides itself again 0.5 s later.
    /// </summary>
    void OnEnable()
	{
	    StartCoroutine(HideLater());
	}

	IEnumerator HideLater()
	{
	    yield return new WaitForSeconds(0.5f);
	    gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
