using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	public static int newRecord;
	public static int highJump;
	public static int superFly;
	public static int resurgence;


	// Use this for initialization
	void Start () {
	  // Loaded from saved prefs when this starts; a key that was never saved reads as 0.
	  newRecord = PlayerPrefs.GetInt("newRecord",0);
	  highJump = PlayerPrefs.GetInt("highJump",0);
	  superFly = PlayerPrefs.GetInt("superFly",0);
	  resurgence = PlayerPrefs.GetInt("resurgence",0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
