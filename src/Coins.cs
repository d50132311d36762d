using UnityEngine;

public class Coins : MonoBehaviour {
	public GameObject runner;

	private Vector3 dir;

	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		// Once control is lost, coins within this area fly toward the runner at 30 units per
		// second.
		if(!_Runner.canControl)
		{
			if(transform.position.x>-4)
			{
				if(transform.position.y>-18)
				{
					dir = Vector3.Normalize(runner.transform.position-transform.position);
					transform.Translate(dir*Time.deltaTime*30);
				}
			}
		}
	}
}
