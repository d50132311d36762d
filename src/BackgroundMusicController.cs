/*
 * Keeps one persistent, looping music player alive across scene loads and sets its volume from the
 * stored background-music setting. The Instance property finds or creates the component. Awake
 * keeps the first copy and destroys later ones, then Setup attaches an AudioSource. Play restarts
 * playback only when the requested clip differs from the current one. PlayerPrefsController calls
 * CheckBGMusicState when the music setting is toggled.
 */
using UnityEngine;

public class BackgroundMusicController : MonoBehaviour
{
	
	private static BackgroundMusicController instance;
	
	private AudioSource audioSrc;
	/// <summary>
	/// Last volume applied while music was on; CheckBGMusicState reuses it when music is switched
	/// back on, or uses 0.3 while it is still 0.
	/// </summary>
	private float volume;
	
	public static BackgroundMusicController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(BackgroundMusicController)) as BackgroundMusicController;
				
				if (instance == null)
				{
					instance = new GameObject("BackgroundMusicController").AddComponent<BackgroundMusicController>();
				}
			}
			
			return instance;
		}
	}
	
	private void Awake()
	{
		Debug.Log("awake+++++++BackgroundMusicController");
		if (instance == null)
		{
			instance = this;
			// Without this, the music object would be destroyed, and the track cut off, on every
			// scene change.
			DontDestroyOnLoad(gameObject);      
		}
		else
		{
			if (instance != this)
			{
				// A second controller, such as one placed in a newly loaded scene, removes itself
				// so only one source plays music; the early return also skips Setup for it.
				Destroy(gameObject);
				return;
			}
		}
		Setup();
	}
	
	private void Setup()
	{
		if(audioSrc==null)
		{
			audioSrc = gameObject.GetComponent<AudioSource>();
		}
		
		if (audioSrc == null)
		{
			audioSrc = gameObject.AddComponent<AudioSource>();
			audioSrc.playOnAwake = false;
			audioSrc.loop = true;
			CheckBGMusicState();
		}
	}
	
	public void Play(AudioClip clip)
	{
		
		if (!audio.isPlaying)
		{
			ChangePositionAndLoud();
			audioSrc.clip = clip;
			audioSrc.Play();
		}
		else
		{
			ChangePositionAndLoud();
			if (audio.clip != clip)
			{
				audioSrc.Stop();
				audioSrc.clip = clip;
				audioSrc.Play();
			}
		}
		
	}
	
	public void ChangePositionAndLoud()
	{
		GameObject cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		gameObject.transform.position = cameraTemp.transform.position;
		if(PlayerPrefsController.Instance.bgMusicState==AudioState.turnOn)
		{
			if(Application.loadedLevelName=="GameScene")
			{
				audioSrc.volume = 0.4f;
			}
			else
			{
				audioSrc.volume = 0.4f;
			}
			volume = audioSrc.volume;
		}
	}
	
	public void ChangePosition()
	{
		GameObject cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		gameObject.transform.position = cameraTemp.transform.position;
	}
	
	public void CheckBGMusicState()
	{
		if(PlayerPrefsController.Instance.bgMusicState==AudioState.turnOn)
		{
			if(volume==0)
			{
				audioSrc.volume = 0.3f;
			}
			else
			{
				audioSrc.volume = volume;
			}
		}
		else
		{
			// Off mutes the source instead of stopping it, so the clip keeps its place and turning
			// music on resumes it mid-track.
			audioSrc.volume=0f;
		}
	}
}
