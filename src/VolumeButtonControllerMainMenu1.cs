/*
 * Runs a mute toggle image button whose on/off state is kept in PlayerPrefs, so it survives
 * between scenes. On release it flips the saved state, swaps the image, plays the button sound and
 * sends mute or unmute based on MusicState.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VolumeButtonControllerMainMenu1 : MonoBehaviour
{
	public GUITexture BtnGuiTexture;
	public Texture2D onNorml;
	public Texture2D onClick;
	public Texture2D offNorml;
	public Texture2D offClick;
	private GameSoundControllerScript GameSoundController;

	public virtual void Awake()
	{
		// GetInt returns 0 for a missing key, so the saved state is reset to on unless
		// ControlFromGamePlay holds a nonzero value.
		if (PlayerPrefs.GetInt("ControlFromGamePlay") == 0)
			PlayerPrefs.SetInt("VolumeButtonTextureFlag", 1);
		if (PlayerPrefs.GetInt("VolumeButtonTextureFlag") != 0)
			guiTexture.texture = onNorml;
		else
			guiTexture.texture = offNorml;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Looked up on every frame. OnMouseUp uses whatever this lookup last found.
		GameSoundController = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript));
	}

	public virtual void OnMouseDown()
	{
		if (PlayerPrefs.GetInt("VolumeButtonTextureFlag") != 0)
			guiTexture.texture = onClick;
		else
			guiTexture.texture = offClick;
	}

	public virtual void OnMouseUp()
	{
		// Saved 0 becomes 1 and saved 1 becomes 0, and the image shows the new state.
		if (PlayerPrefs.GetInt("VolumeButtonTextureFlag") == 0)
		{
			guiTexture.texture = onNorml;
			PlayerPrefs.SetInt("VolumeButtonTextureFlag", 1);
		}
		else
		{
			guiTexture.texture = offNorml;
			PlayerPrefs.SetInt("VolumeButtonTextureFlag", 0);
		}
		GameSoundController.SendMessage("PlayButtonSound");
		if (PlayerPrefs.GetInt("MusicState") != 0)
			GameSoundController.SendMessage("MuteAllSounds");
		else
			GameSoundController.SendMessage("UnMuteAllSounds");
	}
}
