/*
 * Builds a pool for each cloud prefab at start. Each time a Cloud-tagged collider leaves this
 * trigger, it spawns a random cloud off to the right.
 */
using UnityEngine;

public class _CloudFactory : MonoBehaviour {
	public _Cloud[] clouds;           //声明数组
	
	// Use this for initialization
	void Start () {
		//生成对象池
		for (int i = 0; i < clouds.Length; i++) {
			clouds[i].CreatePool();
		}
	}
	
	void OnTriggerExit2D(Collider2D other) {
		if (other.tag=="Cloud") {
			Create();
		}
	}
	
	void Create () {
		// Integer Random.Range excludes its upper bound, so this picks among six prefabs and
		// heights -2 to 1, and clouds needs six entries.
		switch (Random.Range(0,6)) {
		case 0:
			clouds[0].Spawn(new Vector3(6.7f,Random.Range(-2,2),-1));
			break;
		case 1:
			clouds[1].Spawn(new Vector3(7.14f,Random.Range(-2,2),-1));
			break;
		case 2:
			clouds[2].Spawn(new Vector3(7.51f,Random.Range(-2,2),-1));
			break;
		case 3:
			clouds[3].Spawn(new Vector3(8.32f,Random.Range(-2,2),-1));
			break;
		case 4:
			clouds[4].Spawn(new Vector3(9.33f,Random.Range(-2,2),-1));
			break;
		case 5:
			clouds[5].Spawn(new Vector3(10.14f,Random.Range(-2,2),-1));
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
