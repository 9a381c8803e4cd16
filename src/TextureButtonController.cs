/*
 * Handles the end-of-level buttons MainMenu, Replay, Next and Exit. Pressing shows the clicked
 * texture and plays the click sound, and releasing restores the texture and acts. Each
 * scene-changing branch sets Time.timeScale back to 1 and clears the static mission flags first,
 * because both keep their values across a scene load.
 */
using UnityEngine;

public class TextureButtonController : MonoBehaviour {

	public GameObject GameOverMenu;
	
	public GUITexture ButtonTextureRef;
	public string ButtonName;
	public Texture ButtonNormal;
	public Texture ButtonClicked;
	public WaveManagerByCalbetix WaveManagerRef;
	
	 private GameSoundControllerScript soundController;
	 
	 public void Start()
	 {
	 	soundController = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript)); 
	 }
	 
	public void Update()
	{
	}
	public void OnMouseDown()
	{
		ButtonTextureRef.texture=ButtonClicked;
		soundController.SendMessage("PlayButtonSound");	
	}
	public void OnMouseUp()
	{
		ButtonTextureRef.texture=ButtonNormal;
		ActionOnButtonPress();
	}
	
	public void ActionOnButtonPress()
	{
		if(ButtonName.Equals("MainMenu"))
			{
			Time.timeScale=1;
			CollisionDetector.Colliding=false;
						CollisionDetector.MissionAcomplished=false;
			 			ObjectCollisionChecker.MissionFailed=false;
						ObjectCollisionChecker.CollidingWithTerrain=false;
						ObjectCollisionChecker.CollidingWithTerrain=false;
		
		 			PlayerPrefs.SetInt("ControlFromGamePlay",1); 
					Application.LoadLevel("MainMenuScene");

			}
		else if(ButtonName.Equals("Replay"))
			{
					
					PauseTextureontroller.Pause=false;
					CollisionDetector.MissionAcomplished=false;
					CollisionDetector.Colliding=false;
 					ObjectCollisionChecker.MissionFailed=false;
					Time.timeScale=1;
					ObjectCollisionChecker.CollidingWithTerrain=false;
					// Reloads the scene by its current index, which replays the same level with
					// PlayerLevel unchanged.
					Application.LoadLevel(Application.loadedLevel);
			}
		else if(ButtonName.Equals("Next"))
			{
			PauseTextureontroller.Pause=false;
			Time.timeScale=1;
			PauseTextureontroller.Pause=false;
					CollisionDetector.MissionAcomplished=false;
					CollisionDetector.Colliding=false;
 					ObjectCollisionChecker.MissionFailed=false;

					// Advances the zero-based level before loading; for example 3 becomes 4, which
					// the sound controller and the level menu read as the fifth level.
					PlayerPrefs.SetInt("PlayerLevel",PlayerPrefs.GetInt("PlayerLevel")+1);
					Application.LoadLevel("GamePlayScene");
			}
		else if(ButtonName.Equals("Exit"))
			Application.Quit();
	}
}
