/*
 * Moves one cloud left until the game ends, using _CloudsMove's speed steps, 6 to 11 in 200-point
 * bands, from the shared Score. Unlike _CloudsMove, it does not check whether the runner is
 * controllable.
 */
using UnityEngine;

public class _SafeCloud : MonoBehaviour {
	public float cloudSpeed = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!_GameControl.isEnd)
		{
		transform.Translate(Vector3.left*Time.deltaTime*cloudSpeed);
		}
		
		if(_GameControl.isStart)
		{
		if(_CloudsMove.Score<200)
		{
			cloudSpeed = 6f;		
		}
		else if(_CloudsMove.Score<400&&_CloudsMove.Score>=200)
		{
			cloudSpeed = 7f;
		}
		else if(_CloudsMove.Score<600&&_CloudsMove.Score>=400)
		{
			cloudSpeed = 8f;
		}
		else if(_CloudsMove.Score<800&&_CloudsMove.Score>=600)
		{
			cloudSpeed = 9f;
		}
		else if(_CloudsMove.Score<1000&&_CloudsMove.Score>=800)
		{
			cloudSpeed = 10f;
		}
		else if(_CloudsMove.Score>=1000)
		{
			cloudSpeed = 11f;
		}
		}
	}
}
