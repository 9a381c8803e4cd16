/*
 * Runs every button of the level-select menu: the level buttons Level1 to Level9, the play button
 * and the back button all share this class and pick their behaviour from ButtonName. Choosing a
 * level shows its description and text. If the previous level's unlock key exists, it stores the
 * zero-based level in PlayerLevel, arms the static CanPlay and turns the linked play button on;
 * otherwise it renames that play button to False, so its presses do nothing. The play button loads
 * the gameplay scene when armed.
 */
using UnityEngine;

public class TextureButtonControllerLevelScene : MonoBehaviour {
	
	public GUITexture ButtonTextureRef;
	public string ButtonName;
	public Texture ButtonNormal;
	public Texture ButtonClicked;
	public GUITexture Description;
	public Texture LockTexture;
	public Texture[] DescriptionTextArray;
	
	public GameObject[] TextArray;

	/// <summary>
	/// Static, so all instances share it: a level button sets it, and the separate play button
	/// instance reads and clears it. Its value also survives scene loads.
	/// </summary>
	private static bool CanPlay;

	public GameObject MainMenu;
	
	public GameObject LevelMenu;
	
	
	private GameSoundControllerScript soundController;
	
	/// <summary>
	/// The play button's own component, which level buttons rename and retexture to enable or
	/// disable it.
	/// </summary>
	public TextureButtonControllerLevelScene PlayButtonTextureController;
	public GUITexture PlayButton;
	
	public GameObject loading;


	public void Start()
	{
		soundController = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript)); 
		// Level1 needs no unlock, so its button selects level 0 and shows its description at
		// startup.
		if(ButtonName.Equals("Level1")){
			PlayerPrefs.SetInt("PlayerLevel",0);
			Description.texture=DescriptionTextArray[0];
			TextArray[0].SetActive(true);
			}

		// Button LevelN shows the lock texture when the key for level N-1 is absent; only the
		// key's presence is checked, not its value. For example, Level4 locks without
		// Level3Unlocked.
		if(!PlayerPrefs.HasKey("Level1Unlocked") &&(ButtonName.Equals("Level2")))
		{	ButtonTextureRef.texture=LockTexture;}
		else if(!PlayerPrefs.HasKey("Level2Unlocked") &&ButtonName.Equals("Level3")){
		ButtonTextureRef.texture=LockTexture;}
		else if(!PlayerPrefs.HasKey("Level3Unlocked") &&ButtonName.Equals("Level4")){
		ButtonTextureRef.texture=LockTexture;}
		else if(!PlayerPrefs.HasKey("Level4Unlocked") &&ButtonName.Equals("Level5")){
		ButtonTextureRef.texture=LockTexture;}
		else if(!PlayerPrefs.HasKey("Level5Unlocked") &&ButtonName.Equals("Level6")){
		ButtonTextureRef.texture=LockTexture;}
		else if(!PlayerPrefs.HasKey("Level6Unlocked") &&ButtonName.Equals("Level7")){
		ButtonTextureRef.texture=LockTexture;}
		else if(!PlayerPrefs.HasKey("Level7Unlocked") &&ButtonName.Equals("Level8")){
		ButtonTextureRef.texture=LockTexture;}
		else if(!PlayerPrefs.HasKey("Level8Unlocked") &&ButtonName.Equals("Level9")){
		ButtonTextureRef.texture=LockTexture;}
	}
	public void Update () {
   
	}
	public void OnMouseDown()
	{
		// False is the name a locked selection gives the play button, so that button makes no
		// click sound.
		if(!ButtonName.Equals("False"))
		soundController.SendMessage("PlayButtonSound");	
		// A locked button keeps its lock texture instead of flashing the clicked one.
		if(!ButtonTextureRef.texture.Equals(LockTexture))
		ButtonTextureRef.texture=ButtonClicked;
	}
	public void OnMouseUp()
	{
	if(!ButtonName.Equals("False"))
	{
		if(!ButtonTextureRef.texture.Equals(LockTexture))
		ButtonTextureRef.texture=ButtonNormal;
	}
	// This runs even for a button named False; that name matches no branch below, so nothing
	// happens.
	ActionOnButtonPress();
	}
	
	public void ActionOnButtonPress()
	{
		// A level button LevelN maps to index N-1 in DescriptionTextArray and TextArray and to
		// PlayerLevel N-1.
		if(ButtonName.Equals("Level1"))
			{
			 	Description.texture=DescriptionTextArray[0];
			 	PlayButtonTextureController.ButtonName="PlayButton";
			 	PlayButton.texture=PlayButtonTextureController.ButtonNormal;
			 	 Description.texture=DescriptionTextArray[0];
			 	 // Every text object is hidden before the chosen one is shown, so only one stays
			 	 // active.
			 	 for(int i=0;i<TextArray.Length;i++)
			 	 TextArray[i].SetActive(false);
			 	 TextArray[0].SetActive(true);
				PlayerPrefs.SetInt("PlayerLevel",0);
				CanPlay=true;
				

			}
		else if(ButtonName.Equals("Level2"))
			{
				Description.texture=DescriptionTextArray[1];
				for(int j=0;j<TextArray.Length;j++)
			 	 TextArray[j].SetActive(false);
			 	 TextArray[1].SetActive(true);
				if(PlayerPrefs.HasKey("Level1Unlocked") ){
					PlayButtonTextureController.ButtonName="PlayButton";
			 		PlayButton.texture=PlayButtonTextureController.ButtonNormal;
					PlayerPrefs.SetInt("PlayerLevel",1);
					CanPlay=true;

				}
				else{
					// Locked: the play button is disabled by name and shown with its clicked
					// texture, while PlayerLevel and CanPlay keep their previous values.
					PlayButtonTextureController.ButtonName="False";
		 			PlayButton.texture=PlayButtonTextureController.ButtonClicked;
				}
			}
		else if(ButtonName.Equals("Level3"))
			{
				Description.texture=DescriptionTextArray[2];
				for(int k=0;k<TextArray.Length;k++)
			 	 TextArray[k].SetActive(false);
			 	 TextArray[2].SetActive(true);
				if(PlayerPrefs.HasKey("Level2Unlocked") ){
					PlayButtonTextureController.ButtonName="PlayButton";
			 		PlayButton.texture=PlayButtonTextureController.ButtonNormal;
					PlayerPrefs.SetInt("PlayerLevel",2);
					CanPlay=true;

				}
				else{
					PlayButtonTextureController.ButtonName="False";
		 			PlayButton.texture=PlayButtonTextureController.ButtonClicked;
				}
			}
		else if(ButtonName.Equals("Level4"))
			{
				
					for(int L=0;L<TextArray.Length;L++)
			 	 TextArray[L].SetActive(false);
			 	 TextArray[3].SetActive(true);
				Description.texture=DescriptionTextArray[3];
				if(PlayerPrefs.HasKey("Level3Unlocked") ){
					PlayButtonTextureController.ButtonName="PlayButton";
			 		PlayButton.texture=PlayButtonTextureController.ButtonNormal;
					PlayerPrefs.SetInt("PlayerLevel",3);
					CanPlay=true;

				}
				else{
					PlayButtonTextureController.ButtonName="False";
		 			PlayButton.texture=PlayButtonTextureController.ButtonClicked;
				}
			}
		else if(ButtonName.Equals("Level5"))
			{
				for(int m=0;m<TextArray.Length;m++)
			 	 TextArray[m].SetActive(false);
			 	 TextArray[4].SetActive(true);
				Description.texture=DescriptionTextArray[4];
				if(PlayerPrefs.HasKey("Level4Unlocked") ){
					PlayButtonTextureController.ButtonName="PlayButton";
			 		PlayButton.texture=PlayButtonTextureController.ButtonNormal;
					PlayerPrefs.SetInt("PlayerLevel",4);
					CanPlay=true;

				}
				else{
					PlayButtonTextureController.ButtonName="False";
		 			PlayButton.texture=PlayButtonTextureController.ButtonClicked;
				}
			}
		else if(ButtonName.Equals("Level6"))
			{
				for(int n=0;n<TextArray.Length;n++)
			 	 TextArray[n].SetActive(false);
			 	 TextArray[5].SetActive(true);
				Description.texture=DescriptionTextArray[5];
				if(PlayerPrefs.HasKey("Level5Unlocked") ){
					PlayButtonTextureController.ButtonName="PlayButton";
			 		PlayButton.texture=PlayButtonTextureController.ButtonNormal;
					PlayerPrefs.SetInt("PlayerLevel",5);
					CanPlay=true;
					

				}
				else{
					PlayButtonTextureController.ButtonName="False";
		 			PlayButton.texture=PlayButtonTextureController.ButtonClicked;
				}
			}
		else if(ButtonName.Equals("Level7"))
			{
				for(int o=0;o<TextArray.Length;o++)
			 	 TextArray[o].SetActive(false);
			 	 TextArray[6].SetActive(true);
				Description.texture=DescriptionTextArray[6];
				if(PlayerPrefs.HasKey("Level6Unlocked") ){
					PlayButtonTextureController.ButtonName="PlayButton";
			 		PlayButton.texture=PlayButtonTextureController.ButtonNormal;
					PlayerPrefs.SetInt("PlayerLevel",6);
					CanPlay=true;

				}
				else{
					PlayButtonTextureController.ButtonName="False";
		 			PlayButton.texture=PlayButtonTextureController.ButtonClicked;
				}
			}
		else if(ButtonName.Equals("Level8"))
			{
				for(int p=0;p<TextArray.Length;p++)
			 	 TextArray[p].SetActive(false);
			 	 TextArray[7].SetActive(true);
				Description.texture=DescriptionTextArray[7];
				if(PlayerPrefs.HasKey("Level7Unlocked") ){
					PlayButtonTextureController.ButtonName="PlayButton";
			 		PlayButton.texture=PlayButtonTextureController.ButtonNormal;
					PlayerPrefs.SetInt("PlayerLevel",7);
					CanPlay=true;
					

				}
				else{
					PlayButtonTextureController.ButtonName="False";
		 			PlayButton.texture=PlayButtonTextureController.ButtonClicked;
				}
			}
		else if(ButtonName.Equals("Level9"))
			{
				for(int q=0;q<TextArray.Length;q++)
			 	 TextArray[q].SetActive(false);
			 	 TextArray[8].SetActive(true);
				Description.texture=DescriptionTextArray[8];
				if(PlayerPrefs.HasKey("Level8Unlocked") ){
					PlayButtonTextureController.ButtonName="PlayButton";
			 		PlayButton.texture=PlayButtonTextureController.ButtonNormal;
					PlayerPrefs.SetInt("PlayerLevel",8);
					CanPlay=true;
					

				}
				else{
					PlayButtonTextureController.ButtonName="False";
		 			PlayButton.texture=PlayButtonTextureController.ButtonClicked;
				}
			}
		else if(ButtonName.Equals("PlayButton"))
			{
				
				// Level 0 passes even when CanPlay is false, so the first level can start without
				// a selection, for example right after Start has set PlayerLevel to 0.
				if(CanPlay || PlayerPrefs.GetInt("PlayerLevel")==0){
				// Cleared before loading, so a later visit to this menu needs a new level choice
				// unless PlayerLevel is 0.
				CanPlay=false;
				loading.SetActive(true);
				// BgMusicState is 0 after StopMusic, so in that case the music stays off.
				if(PlayerPrefs.GetInt("BgMusicState")!=0)
				soundController.SetGamePlayBgMusic();
				Application.LoadLevel("GamePlayScene");

				}
			}
		else if(ButtonName.Equals("BackButton"))
			{
				loading.SetActive(false);
				LevelMenu.SetActive(false);
				this.MainMenu.SetActive(true);
			} 
	}
	/// <summary>
	/// Loads one of two scenes by level range: PlayerLevel 0 to 4 goes to _Scene2 and 5 to 9 goes
	/// to _Scene3, matching the music split in SetGamePlayBgMusic. Above 9 it loads nothing,
	/// although CanPlay has already been cleared. Unlike the play button, it switches the music
	/// regardless of BgMusicState.
	/// </summary>
	public void StartGame()
	{
		if(CanPlay || PlayerPrefs.GetInt("PlayerLevel")==0){
			soundController.SetGamePlayBgMusic();
			CanPlay=false;
			if(PlayerPrefs.GetInt("PlayerLevel")<=4)
			Application.LoadLevel("_Scene2");
			else if(PlayerPrefs.GetInt("PlayerLevel")>4 &&PlayerPrefs.GetInt("PlayerLevel")<=9)
			Application.LoadLevel("_Scene3");
		}
	}
}
