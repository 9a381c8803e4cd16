using UnityEngine;

/// <summary>
/// Holds the scene's sound controller for the main menu's texture buttons.
/// </summary>
public class MainMenuScript : MonoBehaviour {

	public GameSoundControllerScript soundController;

	public void Start()
	{
		soundController = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript)); 
	}
}
