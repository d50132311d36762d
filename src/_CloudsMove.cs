/*
 * Scrolls the cloud layer left and turns the distance into the score. Score is the negated x, so x
 * = -250 shows 250. While the runner is controllable, speed rises by 1 every 200 points, from 6 up
 * to 11 at 1000.
 */
using UnityEngine;

public class _CloudsMove : MonoBehaviour {
	public static float cloudSpeed = 1f;
	public static int Score;
	
	public tk2dTextMesh scorePrint;


	// Use this for initialization
	void Start () {
		// Stays at zero until isStart lets Update pick a speed, so the clouds hold still before
		// play.
		cloudSpeed = 0;
	}
	
	void FixedUpdate() {
		if(!_GameControl.isEnd)
		{
		Score = (int)(-transform.position.x);
		scorePrint.text = Score.ToString();
		transform.Translate(Vector3.left*Time.deltaTime*cloudSpeed);
		}
	}
	// Update is called once per frame
	void Update () {
		
		if(_GameControl.isStart)
		{
		if(Score<200&&_Runner.canControl)
		{
			cloudSpeed = 6f;		
		}
		else if(Score<400&&Score>=200&&_Runner.canControl)
		{
			cloudSpeed = 7f;
		}
		else if(Score<600&&Score>=400&&_Runner.canControl)
		{
			cloudSpeed = 8f;
		}
		else if(Score<800&&Score>=600&&_Runner.canControl)
		{
			cloudSpeed = 9f;
		}
		else if(Score<1000&&Score>=800&&_Runner.canControl)
		{
			cloudSpeed = 10f;
		}
		else if(Score>=1000&&_Runner.canControl)
		{
			cloudSpeed = 11f;
		}
		}
		
	}
}
