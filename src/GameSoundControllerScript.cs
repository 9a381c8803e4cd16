/*
 * Holds the game's audio. Start keeps the object across scene loads and adds a listener plus two
 * audio sources, one for looping background music and one for button clicks. Other scripts then
 * call its methods to swap, stop or mute sound. State is written to PlayerPrefs keys, and the
 * level menu reads BgMusicState (set to 0 by StopMusic) before switching to gameplay music.
 */
using UnityEngine;

public class GameSoundControllerScript : MonoBehaviour {
	
	public AudioClip bgAudioClip;
	public AudioClip gameplayBGAudioClip;
	public AudioClip gameplayBGAudioClip1;
	public AudioClip buttonClickAudioClip;
	
	 private AudioSource bgMusicAudioSource;
	 public static AudioSource buttonClickAudioSource;
	 
	 private bool Muted;
	 
	 
	public void Start()
	{
		DontDestroyOnLoad(this);
		gameObject.AddComponent(typeof(AudioListener));
		
		
		
		bgMusicAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		buttonClickAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		
		// 0, which is also returned when the key was never set, means the game did not come from
		// gameplay, so menu music starts here. The gameplay buttons write 1 before returning to
		// the menu.
		if(PlayerPrefs.GetInt("ControlFromGamePlay")==0)
		{
			PlayerPrefs.SetInt("ControlFromGamePlay",0);
			PlayerPrefs.SetInt("MusicState",1); 
			PlayerPrefs.SetInt("BgMusicState",1);
		
			bgMusicAudioSource.clip = bgAudioClip;
			bgMusicAudioSource.loop = true;
			bgMusicAudioSource.volume = 0.4f;
			bgMusicAudioSource.Play();
		}
		
		
		buttonClickAudioSource.clip = buttonClickAudioClip;
		buttonClickAudioSource.volume=1;
			if(PlayerPrefs.GetInt("ButtonTextureFlag")!=0){
			SetMenuBgMusic();
			}
		}
		
		public void Update()
		{
		}
		
		public void PlayButtonSound()
		{
			
		buttonClickAudioSource.PlayOneShot(buttonClickAudioClip);
		}
		
		public void SetMenuBgMusic()
		{
		bgMusicAudioSource.Stop();	
		bgMusicAudioSource.loop = true;
		bgMusicAudioSource.volume = 0.4f;
		bgMusicAudioSource.clip = bgAudioClip;
		bgMusicAudioSource.Play();
		PlayerPrefs.SetInt("BgMusicState",1);
		}
		
		public void StopMusic()
		{
		bgMusicAudioSource.Stop();
		PlayerPrefs.SetInt("BgMusicState",0);
		}
		
		public void SetGamePlayBgMusic()
		{
			// PlayerLevel is zero-based: 0 to 4 picks the first gameplay clip and 5 to 9 the
			// second, so for example 6 plays gameplayBGAudioClip1. Above 9 the music does not
			// change.
			if(PlayerPrefs.GetInt("PlayerLevel")<=4){
			bgMusicAudioSource.Stop();
			bgMusicAudioSource.clip = gameplayBGAudioClip;
			bgMusicAudioSource.Play();	
			PlayerPrefs.SetInt("BgMusicState",1);
			}
			else if(PlayerPrefs.GetInt("PlayerLevel")>4 &&PlayerPrefs.GetInt("PlayerLevel")<=9){
			bgMusicAudioSource.Stop();
			bgMusicAudioSource.clip = gameplayBGAudioClip1;
			bgMusicAudioSource.Play();	
			PlayerPrefs.SetInt("BgMusicState",1);
			}
		}
		
		
		
		public void MuteAllSounds()
		{
		AudioListener.volume = 0;
		PlayerPrefs.SetInt("MusicState",0);
		Muted=true;
		}
		public void UnMuteAllSounds()
		{
		AudioListener.volume = 1;
		PlayerPrefs.SetInt("MusicState",1);
		Muted=false;
		}
		
	
}
