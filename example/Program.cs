// The start: does the engine's part for the game's scripts on the engine stand-in. It builds the
// objects each scene would hold, plays frames, gives a player's input and prints what came back.
using System;
using UnityEngine;

static class Program
{
	static int Main()
	{
		Console.WriteLine("== MainMenuScene");
		MainMenuScene();
		// The exit code is 0 only when the gameplay run ends with Level1Unlocked at 1; both runs
		// share PlayerPrefs and the engine's static state, since nothing resets them in between.
		return GamePlayScene() ? 0 : 1;
	}

	/// <summary>
	/// A press and release in one go; SendMessage throws MissingMethodException when no behaviour
	/// on the object has the method, so each clicked object needs receivers for both.
	/// </summary>
	static void Click(GameObject button)
	{
		button.SendMessage("OnMouseDown");
		button.SendMessage("OnMouseUp");
	}

	static T Make<T>(string name) where T : Component
	{
		// Each object made here carries a GUITexture, a GUIText and a Collider besides the
		// constructor's Transform, so scripts that read guiTexture, guiText or collider find one;
		// GetComponent returns the first match, so Make<GUITexture> returns the first of its two
		// GUITextures, the one guiTexture gives.
		return new GameObject(name, typeof(GUITexture), typeof(GUIText), typeof(Collider), typeof(T)).GetComponent<T>();
	}

	static void MainMenuScene()
	{
		GameSoundControllerScript sound = Make<GameSoundControllerScript>("GameSoundController");
		sound.bgAudioClip = new AudioClip { name = "MenuMusic" };
		sound.gameplayBGAudioClip = new AudioClip { name = "GameplayMusic" };
		sound.gameplayBGAudioClip1 = new AudioClip { name = "GameplayMusic2" };
		sound.buttonClickAudioClip = new AudioClip { name = "Click" };
		Make<MainMenuScript>("MainMenuScript");
		GameObject mainMenu = new GameObject("MainMenu"), levelMenu = new GameObject("LevelMenu");
		// Inactive objects are skipped by Find and FindObjectOfType and get no Update or OnGUI, so
		// the level menu stays out of play until something activates it.
		levelMenu.SetActive(false);
		foreach (string name in new[] { "PlayButton", "MusicButton" })
		{
			TextureButtonControllerMainMenu button = Make<TextureButtonControllerMainMenu>(name);
			button.ButtonName = name;
			button.MainMenu = mainMenu;
			button.LevelMenu = levelMenu;
		}
		GUITexture description = Make<GUITexture>("Description");
		GameObject loading = new GameObject("Loading");
		loading.SetActive(false);
		Texture normal = new Texture2D { name = "Normal" }, clicked = new Texture2D { name = "Clicked" };
		TextureButtonControllerLevelScene play = null;
		foreach (string name in new[] { "PlayButton", "Level1", "Level2", "BackButton" })
		{
			TextureButtonControllerLevelScene button = Make<TextureButtonControllerLevelScene>(name);
			button.ButtonName = name;
			button.ButtonTextureRef = button.guiTexture;
			button.ButtonNormal = button.guiTexture.texture = normal;
			button.ButtonClicked = clicked;
			button.LockTexture = new Texture2D { name = "Lock" };
			button.Description = description;
			button.DescriptionTextArray = new Texture[] { new Texture2D { name = "Level1Text" }, new Texture2D { name = "Level2Text" } };
			button.TextArray = new[] { new GameObject("Level1Text"), new GameObject("Level2Text") };
			// play is null on the first pass, so the first button, PlayButton, becomes the play
			// button of all four, itself included; later passes keep it.
			button.PlayButtonTextureController = play = play ?? button;
			button.PlayButton = play.guiTexture;
			button.loading = loading;
			button.MainMenu = mainMenu;
			button.LevelMenu = levelMenu;
		}
		// The first frame runs Start once on every active behaviour, then Update and OnGUI; Start
		// fills lookups such as the sound controller, so clicks must come after it.
		Engine.PlayFrame(0.1f);

		// Two active objects are named PlayButton; Find returns the first one made, the main
		// menu's, which is why the level scene's one is later clicked through play.gameObject.
		Click(GameObject.Find("PlayButton"));
		Console.WriteLine("Play: main menu active " + mainMenu.activeSelf + ", level menu active " + levelMenu.activeSelf);
		Click(GameObject.Find("Level2"));
		Console.WriteLine("Level2 (locked): play button is \"" + play.ButtonName + "\", description " + description.texture);
		Click(GameObject.Find("Level1"));
		Console.WriteLine("Level1: play button is \"" + play.ButtonName + "\", PlayerLevel " + PlayerPrefs.GetInt("PlayerLevel"));
		Click(play.gameObject);
		// loading.activeSelf is read before PlayFrame runs, as operands are evaluated left to
		// right; PlayFrame returns the name of a level the frame loaded, or null, which prints as
		// nothing.
		Console.WriteLine("Play: loading shown " + loading.activeSelf + ", loaded " + Engine.PlayFrame(0.1f));
	}

	static bool GamePlayScene()
	{
		Console.WriteLine("== GamePlayScene");
		GameObject truck = new GameObject("Truck", typeof(Collider), typeof(CarControl));
		truck.tag = "TruckDamper";
		CarControl car = truck.GetComponent<CarControl>();
		// ObjectCollisionChecker sets CollisionDetector.Colliding only for a collider tagged
		// DamperBed, so the cargo check below depends on this tag.
		GameObject bed = new GameObject("DamperBed", typeof(Collider));
		bed.tag = "DamperBed";
		GameObject controls = new GameObject("Controls"), gameOver = new GameObject("GameOverMenu");
		GameObject accomplished = new GameObject("MissionAccomplishedMenu"), pauseMenu = new GameObject("PauseMenu");
		GameObject[] waves = { new GameObject("Wave1"), new GameObject("Wave2") };
		foreach (GameObject menu in new[] { gameOver, accomplished, pauseMenu, waves[0], waves[1] })
			menu.SetActive(false);
		GameObject start1 = new GameObject("TruckStart1"), start2 = new GameObject("TruckStart2");
		start1.transform.position = new Vector3(0, 0, 0);
		start2.transform.position = new Vector3(500, 0, 0);

		WaveManagerByCalbetix waveManager = Make<WaveManagerByCalbetix>("WaveManager");
		waveManager.TruckRef = truck;
		waveManager.PositionOfTruckArray = new[] { start1, start2 };
		waveManager.WavesArray = waves;
		waveManager.TotalTimeArray = new float[] { 120, 150 };
		waveManager.GameOverMenu = gameOver;
		waveManager.MissionAccomplished = accomplished;
		waveManager.ControlsRef = controls;
		waveManager.LevelNo = Make<GUIText>("LevelNo");
		waveManager.TimeText = Make<GUIText>("TimeText");

		TouchButtonRaceBrake race = Make<TouchButtonRaceBrake>("RaceButton");
		race.btn_type = "RaceButton";
		race.CarControlRef = car;
		PauseTextureontroller pause = Make<PauseTextureontroller>("PauseButton");
		pause.ButtonName = "Pause";
		pause.ButtonTextureRef = pause.guiTexture;
		pause.PauseMenu = pauseMenu;
		pause.ControllsRef = controls;
		pause.WaveManagerObject = waveManager.gameObject;
		Make<AdMobHayZapController>("AdMobHayZapController");

		GameObject woodBlock = new GameObject("woodBlock", typeof(Collider), typeof(ObjectCollisionChecker));
		new GameObject("Plank").transform.parent = woodBlock.transform;
		woodBlock.transform.position = new Vector3(40, 0, 0);
		CollisionDetector loadingZone = Zone("LoadingZone", new Vector3(50, 0, 0), car, woodBlock);
		loadingZone.UnloadQuad = new GameObject("UnloadQuad");
		CollisionDetector unloadingZone = Zone("UnloadingZone", new Vector3(300, 0, 0), car, woodBlock);
		unloadingZone.UnloadHere = true;

		Engine.PlayFrame(0.1f);
		Console.WriteLine("Wave 1 active " + waves[0].activeSelf + ", truck at " + truck.transform.position);
		// With btn_type RaceButton a press sets motorInput to 1; the release below sets motor,
		// brake, handbrake and the static steer value back to 0.
		race.SendMessage("OnMouseDown");
		Console.WriteLine("Race pressed: motorInput " + car.motorInput);
		race.SendMessage("OnMouseUp");

		// Done once woodBlock sits at the bed plus (2, 0, -7.25); with the bed moved to (50, 0, 0)
		// the target is (52, 0, -7.25), and == accepts any point within 1e-5 of it.
		Drive(truck, bed, loadingZone, () => woodBlock.transform.position == bed.transform.position + new Vector3(2, 0, -7.25f), waveManager);
		Console.WriteLine("Loaded: woodBlock at " + woodBlock.transform.position + ", brake " + car.brakeInput);
		loadingZone.SendMessage("OnTriggerExit", truck.collider);
		Console.WriteLine("Left the loading zone: checking cargo " + ObjectCollisionChecker.CheckCollisionNow + ", handbrake " + car.handbrakeInput);
		// The bed's collider carries the DamperBed tag, so this sets CollisionDetector.Colliding
		// to true, which the next line prints.
		woodBlock.SendMessage("OnCollisionEnter", new Collision(bed.collider));
		Console.WriteLine("Cargo on the bed: " + CollisionDetector.Colliding);

		Drive(truck, bed, unloadingZone, () => accomplished.activeSelf, waveManager);
		Console.WriteLine("Unloaded: woodBlock at " + woodBlock.transform.position + ", mission accomplished menu " + accomplished.activeSelf + ", controls " + controls.activeSelf);
		Console.WriteLine("Level1Unlocked = " + PlayerPrefs.GetInt("Level1Unlocked"));
		return PlayerPrefs.GetInt("Level1Unlocked") == 1;
	}

	static CollisionDetector Zone(string name, Vector3 position, CarControl car, GameObject cargo)
	{
		CollisionDetector zone = Make<CollisionDetector>(name);
		zone.transform.position = position;
		zone.WaitScreen = new GameObject(name + "WaitScreen");
		zone.CarControlRef = car;
		zone.ObjectToplace = new[] { cargo };
		return zone;
	}

	/// <summary>The stand-in has no physics: the truck is moved into the zone, which then gets the trigger messages a frame.</summary>
	static void Drive(GameObject truck, GameObject bed, CollisionDetector zone, Func<bool> done, WaveManagerByCalbetix waveManager)
	{
		// Both move to the zone's position, since the bed is not a child of the truck.
		truck.transform.position = bed.transform.position = zone.transform.position;
		zone.SendMessage("OnTriggerEnter", truck.collider);
		Console.WriteLine("Entered " + zone.name + ": wait screen " + zone.WaitScreen.activeSelf);
		// done is checked before each frame, so a goal already met plays none; otherwise at most
		// 40 frames of 0.5 s, 20 s of game time at timeScale 1.
		for (int frame = 1; !done() && frame <= 40; frame++)
		{
			zone.SendMessage("OnTriggerStay", truck.collider);
			Engine.PlayFrame(0.5f);
			if (frame % 2 == 0)
				Console.WriteLine("  level " + waveManager.LevelNo.text + ", countdown " + waveManager.TimeText.text);
		}
	}
}
