/*
 * Persistent singleton that plays sound effects and the button click at the camera's position,
 * silenced or not by the stored sound-effect setting. Instance finds or creates it. Awake keeps
 * the first copy across scene loads, loads the button clip and destroys duplicates. Setup then
 * attaches an AudioSource and applies the volume. PlayerPrefsController calls
 * CheckSoundEffectState whenever the setting is toggled.
 */
using UnityEngine;

public class EffectMusicController : MonoBehaviour
{
	
	private static EffectMusicController instance;
	
	GameObject cameraTemp;
	private AudioSource audioSrc;
	private AudioClip buttonAudioClip;
	
	public static EffectMusicController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(EffectMusicController)) as EffectMusicController;
				
				if (instance == null)
				{
					instance = new GameObject("AudioController").AddComponent<EffectMusicController>();
				}
			}
			
			return instance;
		}
	}
	
	private void Awake()
	{
		cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);  
			// Only the kept first instance loads the clip, because any duplicate is destroyed
			// straight away.
			buttonAudioClip = (AudioClip)Resources.Load("button_click");
		}
		else
		{
			if (instance != this)
			{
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
		}
		CheckSoundEffectState();
	}
	
	public void Play(AudioClip clip)
	{
		if(camera==null)
		{
			cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		}
		
		gameObject.transform.position = cameraTemp.transform.position;
		
		// PlayOneShot lets several effects overlap instead of cutting each other off, and it is
		// scaled by the volume that CheckSoundEffectState set.
		audioSrc.PlayOneShot(clip);
	}
	
	public void Stop()
	{
		audioSrc.Stop();
	}
	
	public void PlayButtonAudio()
	{
		if(camera==null)
		{
			cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		}
		gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot(buttonAudioClip);
	}
	
	
	public void CheckSoundEffectState()
	{
		if(PlayerPrefsController.Instance.soundEffectState==AudioState.turnOn)
		{
			audioSrc.volume = 0.5f;
		}
		else
		{
			audioSrc.volume=0f;
		}
	}
}
