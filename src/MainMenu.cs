/*
 * Draws the main menu each frame with immediate-mode GUI: a background, Play and More Games
 * buttons, and a sound toggle. Start finds the sound, music and settings objects and reads the
 * stored sound flag, then starts menu music and shows ads. OnGUI writes toggle changes back to
 * settings and starts or stops music.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	public GUISkin mainSkin;
	public Texture bgTexture;
	public Font textFont;
	public GUIStyle exitButtonStyle;
	
	private GameSoundControllerScript mySoundManager;
	private GameSoundControllerScript myMusicManager;
	private SettingsGame mySettings;	
	
	private bool soundValue = true;

    public virtual  IEnumerator Start ()
    {
		mySoundManager = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript));
		myMusicManager = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript));
		mySettings = (SettingsGame)FindObjectOfType(typeof(SettingsGame));
		
		// getting Sound status from setting Script
		soundValue = SettingsGame.GetIsSound();
		
		// Resumes on the next frame before sending the music and ad messages.
		yield return null;
		
		myMusicManager.SendMessage("SetMenuBgMusic",1);
		
		GameObject.Find("AirPush").SendMessage("showads");
	}
	public virtual void  OnGUI (){
		bool isOn = true;
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				Application.Quit();
				// Returning skips drawing the menu in the frame the app quits.
				return;
			}
		}
	
		GUI.skin = mainSkin;

		// Font sizes follow screen width; on a 960-pixel-wide screen, heading is 60, normal text
		// 40, and buttons 27 after integer division.
		GUI.skin.GetStyle("HeadingTextFont").fontSize = Screen.width/16;
		GUI.skin.GetStyle("NormalTextFont").fontSize = Screen.width/24;

		//gui skin
		GUI.skin.label.fontSize = GUI.skin.GetStyle("NormalTextFont").fontSize;
		GUI.skin.button.fontSize = Screen.width/35;
	
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),bgTexture,ScaleMode.StretchToFill,true,10f);		
		
		if(GUI.Button(new Rect(Screen.width/1.6f,Screen.height/2.12f,Screen.width/3,Screen.height/6.3f),"",GUI.skin.GetStyle("btnPlayGame")))
		{
			//btn Sounds	
			mySoundManager.SendMessage("PlayButtonSound");
			Application.LoadLevel("SelectLevel");
		}

		if(GUI.Button(new Rect(Screen.width/1.4f,Screen.height/1.46f,Screen.width/5,Screen.height/8.4f),"",GUI.skin.GetStyle("btnMoreGames")))
		{
			//btn Sounds	
			mySoundManager.SendMessage("PlayButtonSound");
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
		
		
		bool isOn2 = GUI.Toggle(new Rect(-1,Screen.height-Screen.width/8.9f,Screen.width/7,Screen.width/8.9f),soundValue,"");
		// The toggle returns its new state every frame, so comparing with the stored value acts
		// only on frames where it changed.
		if(isOn2 != soundValue)
		{
			// isOn is always true, so this branch means the toggle was switched on.
			if(isOn2 == isOn)
			{
				print("Sound: " + !soundValue);
				mySettings.SendMessage("SetIsSound",1);
				print("MM_Sound Enabled: " + SettingsGame.GetIsSound());
				myMusicManager.SendMessage("SetMenuBgMusic");
				//btn Sounds	
				mySoundManager.SendMessage("PlayButtonSound");
			}
			else
			{
				print("Sound: " + !soundValue);
				mySettings.SendMessage("SetIsSound",0);
				print("MM_Sound Disabled: " + SettingsGame.GetIsSound());
				myMusicManager.SendMessage("StopMusic");
				//btn Sounds	
				mySoundManager.SendMessage("PlayButtonSound");
			}
			
			// Storing the new state keeps the change from firing again next frame.
			soundValue = isOn2;
		}
		
		
	}

}
