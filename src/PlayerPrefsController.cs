/*
 * Holds the music, sound-effect and review settings. They are loaded from PlayerPrefs on first
 * access to Instance, and a default is written for any key not yet stored: music on, effects on,
 * review off. The toggle methods flip a setting, save it at once and tell the matching audio
 * controller to reapply its volume.
 */
using UnityEngine;

/// <summary>
/// These are saved as ints, so turnOn is 0 and turnOff is 1; reordering the members would change
/// what saved values mean.
/// </summary>
public enum AudioState { turnOn, turnOff }

public enum ReviewState { Off, On }

public class PlayerPrefsController
{
	
	private const string Game_BGMusicState = "Game_BGMusicState";
	private const string Game_SoundEffectState = "Game_SoundEffectState";
	private const string Game_ReviewState = "Game_ReviewState";
	
	//Add background music state
	public AudioState bgMusicState;
	public AudioState soundEffectState;
	//Add whether the have reviewed
	public ReviewState reviewState;
	
	private static PlayerPrefsController instance;
	
	
	public static PlayerPrefsController Instance
	{
		get {
			if (instance == null)
			{
				instance = new PlayerPrefsController();
				// Runs only on first access, so values later written straight to PlayerPrefs by
				// other code are not reread.
				instance.GetAllPrefs();
			}
			
			return instance;
		}
	}
	
	private void GetAllPrefs()
	{
		if(PlayerPrefs.HasKey(Game_BGMusicState))
		{
			bgMusicState = (AudioState)PlayerPrefs.GetInt(Game_BGMusicState);
		}
		else
		{
			bgMusicState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_BGMusicState,(int)bgMusicState);
		}
		
		
		if(PlayerPrefs.HasKey(Game_SoundEffectState))
		{
			soundEffectState = (AudioState)PlayerPrefs.GetInt(Game_SoundEffectState);
		}
		else
		{
			soundEffectState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_SoundEffectState,(int)soundEffectState);
		}
		
		
		if(PlayerPrefs.HasKey(Game_ReviewState))
		{
			reviewState = (ReviewState)PlayerPrefs.GetInt(Game_ReviewState);
		}
		else
		{
			reviewState = ReviewState.Off;
			PlayerPrefs.SetInt(Game_ReviewState,(int)reviewState);
		}
	}
	
	public void ChangeBgMusicState()
	{
		if(bgMusicState==AudioState.turnOn)
		{
			bgMusicState = AudioState.turnOff;
		}
		else
		{
			bgMusicState = AudioState.turnOn;
		}
		
		PlayerPrefs.SetInt(Game_BGMusicState,(int)bgMusicState);
		BackgroundMusicController.Instance.CheckBGMusicState();
	}
	
	public void ChangeSoundEffectState()
	{
		if(soundEffectState==AudioState.turnOn)
		{
			soundEffectState = AudioState.turnOff;
		}
		else
		{
			soundEffectState = AudioState.turnOn;
		}
		
		Debug.Log(soundEffectState);
		
		PlayerPrefs.SetInt(Game_SoundEffectState,(int)soundEffectState);
		EffectMusicController.Instance.CheckSoundEffectState();
	}
	
	public void ChangeReviewState()
	{
		// One-way: once On, the review state is never set back to Off here.
		if(reviewState==ReviewState.Off)
		{
			reviewState = ReviewState.On;
			PlayerPrefs.SetInt(Game_ReviewState,(int)reviewState);
		}
	}
}
