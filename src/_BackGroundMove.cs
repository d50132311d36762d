/*
 * Scrolls this object left each physics step at a static speed shared by all instances, raised by
 * score while play runs and control is allowed.
 */
using UnityEngine;

public partial class _BackGroundMove : MonoBehaviour {



	public GameObject[] bgClip;
	public static float backgroundSpeed = 1f;

	void Start () {
		// Zero until play starts, so nothing scrolls before then.
		backgroundSpeed = 0f;
	}
	void FixedUpdate() {

		if (_GameControl.isStart) {

			// Score 450 gives speed 3, moving 0.06 units per step.
			if (_CloudsMove.Score < 200 && _Runner.canControl) {
				backgroundSpeed = 1f;
			} else if (_CloudsMove.Score < 400 && _CloudsMove.Score >= 200 && _Runner.canControl) {
				backgroundSpeed = 2f;
			} else if (_CloudsMove.Score < 600 && _CloudsMove.Score >= 400 && _Runner.canControl) {
				backgroundSpeed = 3f;
			} else if (_CloudsMove.Score < 800 && _CloudsMove.Score >= 600 && _Runner.canControl) {
				backgroundSpeed = 4f;
			} else if (_CloudsMove.Score < 1000 && _CloudsMove.Score >= 800 && _Runner.canControl) {
				backgroundSpeed = 5f;
			} else if (_CloudsMove.Score >= 1000 && _Runner.canControl) {
				backgroundSpeed = 6f;
			}
		}
		if (!_GameControl.isEnd) {
			transform.Translate (Vector3.left * 0.02f * backgroundSpeed);
		}
	}
}
