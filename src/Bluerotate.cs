/*
 * Makes a tk2d sprite alternate on a fixed cycle: it waits 1.5 s, shows sprite "1" and spins for 1
 * s, then shows sprite "2" and stops.
 */
using UnityEngine;
using System.Collections;

public class Bluerotate : MonoBehaviour {
	private bool canRotate;
	private Vector3 speed = new Vector3(0,0,1);

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
		canRotate = false;
		// Re-enabling restarts the cycle from its still phase.
		StartCoroutine(rotateSelf());
	}
	
	IEnumerator rotateSelf(){
		while(true){
				yield return new WaitForSeconds(1.5f);
				gameObject.GetComponent<tk2dSprite>().SetSprite("1");
				canRotate = true;
			yield return new WaitForSeconds(1f);
				gameObject.GetComponent<tk2dSprite>().SetSprite("2");
				canRotate = false;
		}
	}
	
	void changeSpriteBack(){
		gameObject.GetComponent<tk2dSprite>().SetSprite("2");
	}
	
	
	
	// Update is called once per frame
	void Update () {
		// Adds 0.02 × 360 = 7.2 degrees about z per frame, so the spin speed follows the frame
		// rate.
		if(canRotate)
			transform.eulerAngles += speed*0.02f*360;
	}
}
