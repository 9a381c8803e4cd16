/*
 * Runs a level through the wave manager, the loading and unloading zones, the cargo's collision
 * checker and the pause and end-menu buttons. It checks what each leaves on screen, in the car and
 * in PlayerPrefs. The constructor builds one shared scene: a tagged truck, a bed at (100, 0, 50),
 * hidden end menus and waves, two start points and a woodBlock cargo with one child. Trigger and
 * collision events are sent by hand, and time moves in half-second frames, so a frame count below
 * is a count of seconds times two.
 */
using UnityEngine;
using Xunit;

/// <summary>A level run with its zones, cargo, pause and end menus.</summary>
public class GamePlayTests : SceneTest
{
	readonly GameObject truck, bed, controls, gameOver, accomplished, cargo;
	readonly GameObject[] waves, starts;
	readonly CarControl car;
	readonly WaveManagerByCalbetix waveManager;
	readonly CollisionDetector loadingZone, unloadingZone;

	public GamePlayTests()
	{
		SoundController();
		Make<AdMobHayZapController>("AdMobHayZapController");
		car = Make<CarControl>("Truck");
		truck = car.gameObject;
		truck.tag = "TruckDamper";
		bed = new GameObject("DamperBed", typeof(Collider));
		bed.tag = "DamperBed";
		bed.transform.position = new Vector3(100, 0, 50);
		controls = new GameObject("Controls");
		gameOver = new GameObject("GameOverMenu");
		accomplished = new GameObject("MissionAccomplishedMenu");
		waves = new[] { new GameObject("Wave1"), new GameObject("Wave2") };
		// Both end menus and both waves start hidden, so the tests can tell which one the wave
		// manager turns on.
		foreach (GameObject hidden in new[] { gameOver, accomplished, waves[0], waves[1] })
			hidden.SetActive(false);
		starts = new[] { new GameObject("Start1"), new GameObject("Start2") };
		starts[1].transform.position = new Vector3(500, 0, 0);

		waveManager = Make<WaveManagerByCalbetix>("WaveManager");
		waveManager.TruckRef = truck;
		waveManager.PositionOfTruckArray = starts;
		waveManager.WavesArray = waves;
		waveManager.TotalTimeArray = new float[] { 90, 60 };
		waveManager.GameOverMenu = gameOver;
		waveManager.MissionAccomplished = accomplished;
		waveManager.ControlsRef = controls;
		waveManager.LevelNo = Make<GUIText>("LevelNo");
		waveManager.TimeText = Make<GUIText>("TimeText");

		cargo = new GameObject("woodBlock", typeof(Collider), typeof(ObjectCollisionChecker));
		new GameObject("Plank").transform.parent = cargo.transform;
		loadingZone = Zone("LoadingZone");
		unloadingZone = Zone("UnloadingZone");
		unloadingZone.UnloadHere = true;
	}

	CollisionDetector Zone(string name)
	{
		CollisionDetector zone = Make<CollisionDetector>(name);
		zone.WaitScreen = new GameObject(name + "Wait");
		zone.CarControlRef = car;
		zone.ObjectToplace = new[] { cargo };
		zone.UnloadQuad = new GameObject(name + "Quad");
		zone.plane1 = new GameObject("Plane1", typeof(Collider));
		zone.plane2 = new GameObject("Plane2", typeof(Collider));
		return zone;
	}

	/// <summary>Frames of half a second, each followed by the trigger's stay message while the zone's collider is on.</summary>
	void Stay(CollisionDetector zone, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.PlayFrame(0.5f);
			// This is checked every frame, so once a zone turns its own collider off, the
			// remaining frames only pass time, as a disabled trigger reports nothing.
			if (zone.collider.enabled)
				zone.SendMessage("OnTriggerStay", truck.collider);
		}
	}

	void Touch(GameObject thing, GameObject other, string message)
	{
		// Wraps the other object's collider in a Collision, which is what the OnCollision messages
		// take.
		thing.SendMessage(message, new Collision(other.GetComponent<Collider>()));
	}

	[Fact]
	public void LevelRunPlacesTheTruckAndCountsDown()
	{
		// PlayerLevel is zero-based: level 1 picks the second wave and the second start point, and
		// the level text shows 2.
		PlayerPrefs.SetInt("PlayerLevel", 1);
		Frames(4, 0.5f);
		Assert.True(waves[1].activeSelf && !waves[0].activeSelf);
		Assert.Equal(starts[1].transform.position, truck.transform.position);
		Assert.Equal("2", waveManager.LevelNo.text);
		Assert.Equal("01 : 00", waveManager.TimeText.text);

		// 21 more half-second frames, 10.5 s in all, bring the display from 01 : 00 down to 00 :
		// 49.
		Frames(21, 0.5f);
		Assert.Equal("00 : 49", waveManager.TimeText.text);
	}

	[Fact]
	public void NextWaveMovesTheTruckWithoutTheLevelMenu()
	{
		Engine.PlayFrame(0.5f);
		// Set beforehand so the test can see that moving to the next wave clears it.
		CollisionDetector.MissionAcomplished = true;

		waveManager.SendMessage("ActivateNextWaveWithOutLevelScene");
		Assert.False(CollisionDetector.MissionAcomplished);
		Assert.True(waves[1].activeSelf && !waves[0].activeSelf);
		Assert.Equal(starts[1].transform.position, truck.transform.position);
	}

	[Fact]
	public void TimeOutFailsTheRunWithTheGameOverMenuAfterTwoSeconds()
	{
		// With a 3 s limit, 9 frames (4.5 s) already show 00 : 00, but the run has not failed yet;
		// the tenth frame fails it.
		waveManager.TotalTimeArray[0] = 3;
		Frames(9, 0.5f);
		Assert.Equal("00 : 00", waveManager.TimeText.text);
		Assert.False(ObjectCollisionChecker.MissionFailed);

		Engine.PlayFrame(0.5f);
		Assert.True(ObjectCollisionChecker.MissionFailed);
		Assert.False(controls.activeSelf);
		// The game-over menu waits two seconds after the failure. It is still hidden after 3 more
		// frames (1.5 s) and shown on the fourth (2 s), when the wave manager also turns itself
		// off.
		Frames(3, 0.5f);
		Assert.False(gameOver.activeSelf);
		Engine.PlayFrame(0.5f);
		Assert.True(gameOver.activeSelf);
		Assert.False(waveManager.gameObject.activeSelf);
	}

	[Fact]
	public void LoadingZoneHoldsTheTruckAndPlacesTheCargoOnTheBed()
	{
		Engine.PlayFrame(0.5f);
		// Set so the test can see the zone take over the car's inputs while it waits.
		car.motorInput = 1;
		loadingZone.SendMessage("OnTriggerEnter", truck.collider);
		Assert.True(loadingZone.WaitScreen.activeSelf);
		Assert.False(ObjectCollisionChecker.CheckCollisionNow);

		// Five stays are 2.5 s: the cargo has not moved yet, but the truck is held with brake and
		// handbrake.
		Stay(loadingZone, 5);
		Assert.Equal(new Vector3(0, 0, 0), cargo.transform.position);
		Assert.True(car.motorInput == 0 && car.brakeInput == 1 && car.handbrakeInput == 1);
		Stay(loadingZone, 1);
		// On the sixth stay (3 s), woodBlock goes to the bed at (100, 0, 50) plus (2, 0, -7.25).
		Assert.Equal(new Vector3(102, 0, 42.75f), cargo.transform.position);
		// Placement depends on the cargo's name: Boxes goes to (105.05, -10, 69) with a 322 degree
		// yaw instead.
		cargo.name = "Boxes";
		Stay(loadingZone, 1);
		Assert.Equal(new Vector3(105.05f, -10, 69), cargo.transform.position);
		Assert.Equal(new Vector3(0, 322, 0), cargo.transform.rotation.eulerAngles);
		// A value of 1 for w squared plus y squared means the rotation is only about the y axis.
		Assert.Equal(1, cargo.transform.rotation.w * cargo.transform.rotation.w + cargo.transform.rotation.y * cargo.transform.rotation.y, 4);

		// Leaving the zone hides the wait screen, releases motor and handbrake and turns on the
		// cargo's collision checks.
		loadingZone.SendMessage("OnTriggerExit", truck.collider);
		Engine.PlayFrame(0.5f);
		Assert.False(loadingZone.WaitScreen.activeSelf);
		Assert.True(car.motorInput == 0 && car.handbrakeInput == 0);
		Assert.True(ObjectCollisionChecker.CheckCollisionNow);
		// Moving the cargo away and staying again shows that the zone does not place it a second
		// time.
		cargo.transform.position = new Vector3(0, 0, 0);
		Stay(loadingZone, 1);
		Assert.Equal(new Vector3(0, 0, 0), cargo.transform.position);
	}

	[Fact]
	public void StagedHolderShowsItsChildrenFiveSecondsApart()
	{
		GameObject holder = new GameObject("Holder3");
		GameObject[] children = { new GameObject("Load1"), new GameObject("Load2"), new GameObject("Load3") };
		foreach (GameObject child in children)
		{
			child.transform.parent = holder.transform;
			child.SetActive(false);
		}
		// A holder whose children are shown one at a time replaces the plain cargo.
		loadingZone.ObjectToplace = new[] { holder };
		loadingZone.ChildsGameObjectArray = children;
		loadingZone.SendMessage("OnTriggerEnter", truck.collider);

		// Six stays (3 s): the first child appears at the bed plus (0, 0, 1), and the zone hands
		// its tag over to UnloadQuad.
		Stay(loadingZone, 6);
		Assert.True(children[0].activeSelf && !children[1].activeSelf);
		Assert.Equal(new Vector3(100, 0, 51), children[0].transform.position);
		Assert.Equal("Untagged", loadingZone.tag);
		Assert.Equal("UnloadPosition", loadingZone.UnloadQuad.tag);
		// The second child is still hidden after the 16th stay (8 s), and it appears on the 17th
		// (8.5 s) in place of the first.
		Stay(loadingZone, 10);
		Assert.False(children[1].activeSelf);
		Stay(loadingZone, 1);
		Assert.True(children[1].activeSelf && !children[0].activeSelf && !children[2].activeSelf);
		Assert.True(loadingZone.collider.enabled);
		// Ten more stays bring the last child, which gets a rigidbody; the zone then turns off its
		// own collider, plane1's collider and the wait screen.
		Stay(loadingZone, 10);
		Assert.True(children[2].activeSelf && !children[1].activeSelf);
		Assert.NotNull(children[2].rigidbody);
		Assert.False(loadingZone.collider.enabled || loadingZone.plane1.collider.enabled || loadingZone.WaitScreen.activeSelf);
		// With the collider off, Stay sends no more messages, so the motor input set here survives
		// ten frames and i stays at 0.
		car.motorInput = 1;
		Stay(loadingZone, 10);
		Assert.True(car.motorInput == 1 && loadingZone.i == 0);
	}

	[Fact]
	public void ChildlessCargoIsReparentedToTheTruck()
	{
		GameObject crate = new GameObject("Crate");
		loadingZone.ObjectToplace = new[] { crate };
		GameObject frame = new GameObject("Frame"), body = new GameObject("Body");
		// The bed sits three levels below the truck (bed, Frame, Body, truck); the crate must end
		// up parented to the truck itself, not to the bed's direct parent.
		bed.transform.parent = frame.transform;
		frame.transform.parent = body.transform;
		body.transform.parent = truck.transform;
		loadingZone.SendMessage("OnTriggerEnter", truck.collider);

		Stay(loadingZone, 6);
		// A childless cargo goes to the bed's position plus (0, 2, 0).
		Assert.Equal(new Vector3(100, 2, 50), crate.transform.position);
		Assert.Same(truck.transform, crate.transform.parent);

		GameObject sand = new GameObject("SaasdndDuneRealFBX");
		// Sand tilted -30 degrees about x on a bed yawed 30 degrees ends up with both turns, as
		// euler angles (330, 30, 0).
		sand.transform.rotation = new Quaternion(-0.258819f, 0, 0, 0.9659258f);
		bed.transform.rotation = new Quaternion(0, 0.258819f, 0, 0.9659258f);
		loadingZone.ObjectToplace = new[] { sand };
		Stay(loadingZone, 3);
		Assert.Equal(new Vector3(330, 30, 0), sand.transform.rotation.eulerAngles);
	}

	[Fact]
	public void UnloadingZoneCompletesTheMissionOnceWhileCargoIsOnTheBed()
	{
		unloadingZone.SendMessage("OnTriggerEnter", truck.collider);
		// Six stays (3 s) without the cargo touching the bed do not complete the mission.
		Stay(unloadingZone, 6);
		Assert.False(CollisionDetector.MissionAcomplished);

		Touch(cargo, bed, "OnCollisionEnter");
		Stay(unloadingZone, 1);
		Assert.True(CollisionDetector.MissionAcomplished);
		// Completion moves the cargo to the bed plus (10, 5, 0); a further stay leaves it where
		// the test put it, so this happens once.
		Assert.Equal(new Vector3(110, 5, 50), cargo.transform.position);
		cargo.transform.position = new Vector3(0, 0, 0);
		Stay(unloadingZone, 1);
		Assert.Equal(new Vector3(0, 0, 0), cargo.transform.position);

		Assert.Contains("Ad: UnityAds", Output);
		Assert.False(controls.activeSelf);
		// As with game over, the mission-accomplished menu appears two seconds later, on the
		// fourth half-second frame, and the first level is unlocked.
		Frames(3, 0.5f);
		Assert.False(accomplished.activeSelf);
		Engine.PlayFrame(0.5f);
		Assert.True(accomplished.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1Unlocked"));
	}

	[Fact]
	public void CargoOnTheGroundFailsTheRunOnlyAfterLoading()
	{
		GameObject terrain = new GameObject("Terrain", typeof(Collider));
		terrain.tag = "Terrain";
		Touch(cargo, bed, "OnCollisionEnter");
		// Colliding follows the bed contact: on at enter, off at exit.
		Assert.True(CollisionDetector.Colliding);
		Touch(cargo, bed, "OnCollisionExit");
		Assert.False(CollisionDetector.Colliding);
		Touch(cargo, terrain, "OnCollisionEnter");
		Frames(3, 0.5f);
		Assert.False(ObjectCollisionChecker.MissionFailed);

		// Entering and leaving the loading zone turns on CheckCollisionNow, after which terrain
		// contact fails the run at once.
		loadingZone.SendMessage("OnTriggerEnter", truck.collider);
		loadingZone.SendMessage("OnTriggerExit", truck.collider);
		Touch(cargo, terrain, "OnCollisionStay");
		Assert.True(ObjectCollisionChecker.CollidingWithTerrain && ObjectCollisionChecker.MissionFailed);
		// Five half-second frames (2.5 s) cover the two-second wait for the game-over menu.
		Frames(5, 0.5f);
		Assert.True(gameOver.activeSelf);
	}

	PauseTextureontroller PauseButton(string name)
	{
		PauseTextureontroller button = Make<PauseTextureontroller>(name);
		button.ButtonName = name;
		button.ButtonTextureRef = button.guiTexture;
		button.PauseMenu = gameOver;
		button.ControllsRef = controls;
		button.WaveManagerObject = waveManager.gameObject;
		return button;
	}

	[Fact]
	public void PauseStopsTimeAndResumeBringsAllBack()
	{
		PauseTextureontroller pause = PauseButton("Pause"), resume = PauseButton("Resume");
		Engine.PlayFrame(0.5f);

		Click(pause);
		// Pausing prints an ad line, stops time and swaps the controls and wave manager for the
		// menu.
		Assert.Contains("Ad: HeyZap", Output);
		Assert.Equal(0, Time.timeScale);
		Assert.True(PauseTextureontroller.Pause && gameOver.activeSelf);
		Assert.False(waveManager.gameObject.activeSelf || controls.activeSelf);
		Click(resume);
		Assert.Equal(1, Time.timeScale);
		Assert.False(PauseTextureontroller.Pause || gameOver.activeSelf);
		Assert.True(waveManager.gameObject.activeSelf && controls.activeSelf);
	}

	[Fact]
	public void PausedMainMenuLoadsAfterHalfASecondOfRestoredTime()
	{
		PauseTextureontroller pause = PauseButton("Pause"), mainMenu = PauseButton("MainMenu");
		Engine.PlayFrame(0.5f);
		Click(pause);
		// Set while paused so the test can see the main-menu button clear them.
		CollisionDetector.MissionAcomplished = ObjectCollisionChecker.MissionFailed = true;

		Click(mainMenu);
		Assert.Equal(1, Time.timeScale);
		Assert.False(PauseTextureontroller.Pause || CollisionDetector.MissionAcomplished || ObjectCollisionChecker.MissionFailed);
		// Time is back to 1, yet the scene loads only after half a second: not after 0.4 s, but by
		// 0.6 s. ControlFromGamePlay is written only at that load.
		Assert.Null(Engine.PlayFrame(0.4f));
		Assert.Equal(0, PlayerPrefs.GetInt("ControlFromGamePlay"));
		Assert.Equal("MainMenuScene", Engine.PlayFrame(0.2f));
		Assert.Equal(1, PlayerPrefs.GetInt("ControlFromGamePlay"));
	}

	[Fact]
	public void EndMenuReturnsReplaysGoesOnAndQuits()
	{
		TextureButtonController[] buttons = new TextureButtonController[4];
		string[] names = { "MainMenu", "Replay", "Next", "Exit" };
		for (int i = 0; i < 4; i++)
		{
			buttons[i] = Make<TextureButtonController>(names[i]);
			buttons[i].ButtonName = names[i];
			buttons[i].ButtonTextureRef = buttons[i].guiTexture;
		}
		Engine.PlayFrame(0.5f);
		// Stopped time and raised flags stand for a run that ended while paused.
		Time.timeScale = 0;
		CollisionDetector.MissionAcomplished = ObjectCollisionChecker.MissionFailed = PauseTextureontroller.Pause = true;

		Click(buttons[0]);
		Assert.Equal(1, Time.timeScale);
		Assert.False(CollisionDetector.MissionAcomplished || ObjectCollisionChecker.MissionFailed);
		// Unlike the pause menu's main-menu button, this one writes ControlFromGamePlay at the
		// click, before the scene loads.
		Assert.Equal(1, PlayerPrefs.GetInt("ControlFromGamePlay"));
		Assert.Equal("MainMenuScene", Engine.PlayFrame(0.5f));
		Application.LoadLevel("GamePlayScene");
		Engine.PlayFrame(0.5f);

		ObjectCollisionChecker.MissionFailed = CollisionDetector.Colliding = true;
		Click(buttons[1]);
		Assert.False(PauseTextureontroller.Pause || ObjectCollisionChecker.MissionFailed || CollisionDetector.Colliding);
		Assert.Equal("GamePlayScene", Engine.PlayFrame(0.5f));
		PlayerPrefs.SetInt("PlayerLevel", 2);
		CollisionDetector.Colliding = true;
		Click(buttons[2]);
		// Next moves PlayerLevel on by one, from 2 to 3, and reloads the game scene.
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.False(CollisionDetector.Colliding);
		Assert.Equal("GamePlayScene", Engine.PlayFrame(0.5f));
		Click(buttons[3]);
		Assert.Contains("Quit", Output);
	}
}
