/*
 * Runs a two-state image button on the main menu that also dispatches one action by its configured
 * name. OnMouseDown shows the pressed image for the current state, and OnMouseUp flips the state,
 * shows the resting image for the new state, and then runs the action. The state flag is static,
 * so every instance shares it. Actions reach the sound controller through the MainMenuScript found
 * in Start, so one must exist in the scene before any button is released.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TextureButtonControllerMainMenu : MonoBehaviour
{
	public GUITexture BtnGuiTexture;
	public string ButtonName;
	public Texture2D onNorml;
	public Texture2D onClick;
	private MainMenuScript MainMenuScriptRef;
	public Texture2D offNorml;
	public Texture2D offClick;
	/// <summary>
	/// Shared by all instances: a release on any button changes which image pair every other button
	/// shows on its next press.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public static int ButtonTextureFlag = 1;
	public GameObject LevelMenu;
	public GameObject MainMenu;

	public virtual void Awake()
	{
		// Each instance resets the shared flag as it wakes, so after scene load every button
		// starts in the on state.
		ButtonTextureFlag = 1;
		if (ButtonTextureFlag == 1)
			guiTexture.texture = onNorml;
		else
			guiTexture.texture = offNorml;
	}

	public virtual void Start()
	{
		MainMenuScriptRef = (MainMenuScript)FindObjectOfType(typeof(MainMenuScript));
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
		if (ButtonTextureFlag == 1)
			guiTexture.texture = onClick;
		else
			guiTexture.texture = offClick;
	}

	public virtual void OnMouseUp()
	{
		// Flag 0 becomes 1 and flag 1 becomes 0. The resting image matches the new state, so the
		// next press shows that state's pressed image.
		if (ButtonTextureFlag == 0)
		{
			guiTexture.texture = onNorml;
			ButtonTextureFlag = 1;
		}
		else
		{
			guiTexture.texture = offNorml;
			ButtonTextureFlag = 0;
		}
		// Runs after the toggle, so an action sees the flag already flipped.
		ActionForButton();
	}

	public virtual void ActionForButton()
	{
		// Matching is exact and case-sensitive. A name not listed here toggles the image and does
		// nothing else.
		if (ButtonName.Equals("PlayButton"))
		{
			MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
			MainMenu.SetActive(false);
			LevelMenu.SetActive(true);
		}
		else if (ButtonName.Equals("VolumeButton"))
		{
			MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
			// The saved MusicState chooses the message: nonzero sends mute, zero sends unmute.
			// SendMessage runs the handler before returning.
			if (PlayerPrefs.GetInt("MusicState") != 0)
				MainMenuScriptRef.soundController.SendMessage("MuteAllSounds");
			else
				MainMenuScriptRef.soundController.SendMessage("UnMuteAllSounds");
		}
		else if (ButtonName.Equals("MusicButton"))
		{
			MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
			if (PlayerPrefs.GetInt("BgMusicState") != 0)
				MainMenuScriptRef.soundController.SendMessage("StopMusic");
			else
				MainMenuScriptRef.soundController.SendMessage("SetMenuBgMusic");
		}
		else if (ButtonName.Equals("RateButton"))
		{
			MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
		}
		else if (ButtonName.Equals("MoreButton"))
		{
			MainMenuScriptRef.soundController.SendMessage("PlayButtonSound");
		}
	}
}
