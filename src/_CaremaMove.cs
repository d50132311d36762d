using UnityEngine;

/// <summary>
/// Camera follow plus a play-time trial: after 300 s without activation, time stops and the
/// activation panel shows.
/// </summary>
public class _CaremaMove : MonoBehaviour {
	public GameObject Runner;
	public float top;
	public GameObject Activation;

	private static float gametime;
	public static int isActivated;

	void Start () {
		// The saved play time is read once; every later scene load (restart, back to title, reload)
		// keeps the running static, so returning to the title does not wind the trial back.
		if(gametime == 0)
		{
			isActivated = PlayerPrefs.GetInt("IsActivated",0);
			gametime = PlayerPrefs.GetFloat("GameTime");
		}
	}

	/// <summary>
	/// Resets the counters in memory; the saved GameTime changes only when quit writes it.
	/// </summary>
	void ChuShiHua()
	{
	    gametime = 0;
	    isActivated = 0;
        PlayerPrefs.SetInt("IsActivated",isActivated);
	}

	void Bujihuo(){
		CmBillingAndroid.Instance.ExitWithUI();
	}

	void OnApplicationQuit()
	{
		// Play time is saved only on quit.
		PlayerPrefs.SetFloat("GameTime",gametime);
	}

	void ToActivated()
	{
		EasySDK.CallPay("001",true);
	}

	void FixedUpdate ()
	{
		// FixedUpdate stops while timeScale is 0, so the timer pauses along with the game.
		gametime+=Time.deltaTime;
		Debug.Log(gametime);
		if(isActivated == 0)
		{
			if(gametime>=300)
			{
				Time.timeScale = 0;
				Activation.SetActive(true);
			}
		}
		
		if(Runner!=null)
		{
		// The camera rises only above the top threshold; a runner at y = top + 3 puts the camera
		// at y = 3.
		if (Runner.transform.position.y>top) 
		{
			transform.position = new Vector3(0,Runner.transform.position.y-top,-10);
		}
		else
		{
			transform.position = new Vector3(0,0,-10);
		}
		}

	}

	void Update () 
	{
	
		    if (Application.platform == RuntimePlatform.Android)
			{
			    if (Input.GetKeyUp (KeyCode.Escape))
			    {
			    }
			}
	}
}
