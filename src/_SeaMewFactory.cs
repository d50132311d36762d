/*
 * Pools two sea-mew prefabs and spawns one every 3 to 6 seconds. Two times in three it is the
 * first prefab at a random height; otherwise it is the second at the runner's height.
 */
using UnityEngine;
using System.Collections;

public class _SeaMewFactory : MonoBehaviour {
	public _SeaMewFly[] seaMews;

	public GameObject runner;

	// Use this for initialization
	void Start () {
	    seaMews[0].CreatePool();
	    seaMews[1].CreatePool();

		// Started by name, so StopCoroutine("Create") can end it.
		StartCoroutine("Create");
	}

	IEnumerator Create(){
		while(true){
			yield return new WaitForSeconds(Random.Range(3,7));
			switch (Random.Range(0,3)) {
			case 0:
				seaMews[0].Spawn(new Vector3(6.3f,Random.Range(-2,2),-1));
				break;
			case 1:
				seaMews[0].Spawn(new Vector3(6.3f,Random.Range(-2,2),-1));
				break;
			case 2:
				seaMews[1].Spawn(new Vector3(6.3f,runner.transform.position.y,-1));
				break;
			}
		}
	}

	// Update is called once per frame
	void Update () {

	
	}
}
