/*
 * Drives one pause-screen button. Pressing shows the clicked texture and plays the click sound
 * through the sound controller, and releasing restores the texture and runs the action named by
 * ButtonName. Pause freezes time and swaps the controls for the pause menu, Resume reverses that,
 * and MainMenu clears the static game flags before loading the menu.
 */
using UnityEngine;
using System.Collections;

public class PauseTextureontroller : MonoBehaviour {

public GUITexture ButtonTextureRef;
	public string ButtonName;
	public Texture ButtonNormal;
	public Texture ButtonClicked;
	
	public GameObject PauseMenu;
	public GameObject ControllsRef;
	public GameObject WeaponManager;
	public GameObject WaveManagerObject;
	
	/// <summary>
	/// Static, so the end-of-level buttons can clear it without a reference.
	/// </summary>
	public static bool Pause;
	
	
	private GameSoundControllerScript soundController;
	
		private GameObject[] BulletsRef;
		
		public void Start()
		{
		soundController = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript)); 
		}
		
		public void OnMouseDown()
		{
		soundController.SendMessage("PlayButtonSound");	
		ButtonTextureRef.texture=ButtonClicked;
	
		}
		public void OnMouseUp()
		{
		ButtonTextureRef.texture=ButtonNormal;
		StartCoroutine(ActionOnButtonPress());
		}
	
	public IEnumerator ActionOnButtonPress()
	{
		
		
		if(ButtonName.Equals("Pause"))
			{
			GameObject.Find("AdMobHayZapController").SendMessage("ShowHeyZap");
			Time.timeScale=0;
			WaveManagerObject.SetActive(false);
			Pause=true;
			PauseMenu.SetActive(true);
			ControllsRef.SetActive(false);
			}
		else if(ButtonName.Equals("Resume"))
			{
				WaveManagerObject.SetActive(true);
				Pause=false;
				PauseMenu.SetActive(false);
				ControllsRef.SetActive(true);
				Time.timeScale=1;
				
			}
			else if(ButtonName.Equals("MainMenu"))
			{
				Pause=false;
				// timeScale must be 1 before the yield, because WaitForSeconds runs on scaled time
				// and would never finish while time is frozen at 0.
				Time.timeScale=1;
				CollisionDetector.Colliding=false;
					CollisionDetector.MissionAcomplished=false;
 							ObjectCollisionChecker.MissionFailed=false;
							ObjectCollisionChecker.CollidingWithTerrain=false;
							ObjectCollisionChecker.CollidingWithTerrain=false;
				yield return new WaitForSeconds(0.5f);
				// 1 tells the sound controller's Start to skip its first-launch music setup.
				PlayerPrefs.SetInt("ControlFromGamePlay",1); 
				Application.LoadLevel("MainMenuScene");
				
			}
	}
}
