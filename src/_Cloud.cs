/*
 * Sets up a cloud each time it is enabled: puts it under the clouds object, turns on and places
 * its coins by whichever count flags are set, and, when haveStar is set, shows the star on about
 * one enable in three. When it touches a collider tagged Recycle, it hands itself to
 * Recycle<_Cloud>.
 */
using UnityEngine;

public class _Cloud : MonoBehaviour {

	public GameObject clouds;
	public bool have6Coins;
	public bool have3Coins;
	public bool have5Coins;
	public GameObject[] coins;

	public GameObject star;
	public bool haveStar;

	// Use this for initialization
	void Start () {

	}

	void OnEnable(){
		transform.parent = clouds.transform;
		// The flags are checked independently, so if more than one is set, later blocks overwrite
		// earlier placements of the same coins.
		if (have5Coins) {
			coins [0].SetActive (true);
			coins [0].transform.localPosition = new Vector3 (-2.2F,0.6F,0F);
			coins [1].SetActive (true);
			coins [1].transform.localPosition = new Vector3 (0.6F,1.6F,0F);
			coins [2].SetActive (true);
			coins [2].transform.localPosition = new Vector3 (-3.3F,0.6F,0F);
			coins [3].SetActive (true);
			coins [3].transform.localPosition = new Vector3 (-0.36F,1.56F,0F);
			coins [4].SetActive (true);
			coins [4].transform.localPosition = new Vector3 (-1.28F,1.18F,0F);
		}
		// Needs at least six entries in coins.
		if (have6Coins) {
			coins [0].SetActive (true);
			coins [0].transform.localPosition = new Vector3 (-2.2F,0.6F,0F);
			coins [1].SetActive (true);
			coins [1].transform.localPosition = new Vector3 (0.6F,1.6F,0F);
			coins [2].SetActive (true);
			coins [2].transform.localPosition = new Vector3 (-3.3F,0.6F,0F);
			coins [3].SetActive (true);
			coins [3].transform.localPosition = new Vector3 (-0.36F,1.56F,0F);
			coins [4].SetActive (true);
			coins [4].transform.localPosition = new Vector3 (-1.28F,1.18F,0F);
			coins [5].SetActive (true);
			coins [5].transform.localPosition = new Vector3 (1.64F,1.22F,0F);
		}
		if (have3Coins) {
			coins [0].SetActive (true);
			coins [0].transform.localPosition = new Vector3 (-2.2F,0.6F,0F);
			coins [1].SetActive (true);
			coins [1].transform.localPosition = new Vector3 (-3.3F,0.6F,0F);
			coins [2].SetActive (true);
			coins [2].transform.localPosition = new Vector3 (-4.4F,0.6F,0F);
		}

		if (haveStar) {
			// The integer Range excludes 3, so 0 to 2 are equally likely; only 0 shows the star, a
			// one-in-three chance.
			switch (Random.Range (0, 3)) {
			case 0:
				star.SetActive (true);
				break;
			case 1:
				star.SetActive (false);
				break;
			case 2:
				star.SetActive (false);
				break;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Recycle"){
			this.Recycle<_Cloud> ();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
