using UnityEngine;

public class _BackGround : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {

		// 34.56 is three times 11.52, so the tile jumps ahead by three widths once it passes
		// -11.52.
		if (gameObject.transform.position.x <= -11.52)
		{
			transform.position += new Vector3 (34.56F, 0, 0);
		}
	}
}
