/*
 * Flies a pooled sea mew left at 6 units/s if isFast or 4 if not. It goes back to its pool after
 * passing x = -6 while above y = -4.
 */
using UnityEngine;

public class _SeaMewFly : MonoBehaviour {
	public bool isFast;
	private float FlySpeed;

	public GameObject clouds;

	// Use this for initialization
	void Start () {
		if (isFast) {
			FlySpeed = 6;
		}else{
			FlySpeed = 4;
		}
	}
	void OnEnable(){
		// Reparented under the clouds object each time it is spawned from the pool.
		transform.parent = clouds.transform;

		if (isFast) {
			FlySpeed = 6;
		}else{
			FlySpeed = 4;
		}
	}

	void FixedUpdate () {
		transform.Translate(Vector3.left*Time.deltaTime*FlySpeed);
		if (transform.position.x <-6) {
			if (transform.position.y>-4) {
				this.Recycle();
			}
		}

	}

	// 	Enemy 碰撞监听
	void OnTriggerEnter2D(Collider2D other){
	}
	
	// Update is called once per frame
	void Update () {
	}
}
