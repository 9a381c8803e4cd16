/*
 * Covers the sound controller's start and messages and the three main-menu scripts: texture
 * buttons, the volume button and the OnGUI menu. Music state is read from the controller's music
 * AudioSource and from PlayerPrefs. Button sounds and ads are read from the captured console
 * output.
 */
using UnityEngine;
using Xunit;

/// <summary>The sound controller, the main menus and the level select.</summary>
public class MenuTests : SceneTest
{
	[Fact]
	public void SoundControllerFirstStartWritesStatesAndPlaysMenuMusicLooped()
	{
		GameSoundControllerScript sound = SoundController();
		Engine.PlayFrame(0.1f);

		// A first start, with ControlFromGamePlay unset, writes 1 for both states and starts the
		// menu clip looped at volume 0.4.
		Assert.Equal(1, PlayerPrefs.GetInt("MusicState"));
		Assert.Equal(1, PlayerPrefs.GetInt("BgMusicState"));
		AudioSource music = Music(sound);
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("MenuMusic", music.clip.name);
		Assert.Equal(0.4f, music.volume);
	}

	[Fact]
	public void SoundControllerStartFromGameplayLeavesStatesAndMusic()
	{
		PlayerPrefs.SetInt("ControlFromGamePlay", 1);
		GameSoundControllerScript sound = SoundController();
		Engine.PlayFrame(0.1f);

		// Coming back from gameplay, the controller writes no state and leaves the music off.
		Assert.False(PlayerPrefs.HasKey("MusicState"));
		Assert.False(Music(sound).isPlaying);
	}

	[Fact]
	public void SoundControllerMessagesSetMusicAndVolume()
	{
		GameSoundControllerScript sound = SoundController();
		Engine.PlayFrame(0.1f);

		sound.SendMessage("PlayButtonSound");
		Assert.Contains("Sound: Click", Output);
		sound.SendMessage("StopMusic");
		Assert.Equal(0, PlayerPrefs.GetInt("BgMusicState"));
		Assert.False(Music(sound).isPlaying);
		sound.SendMessage("SetMenuBgMusic");
		Assert.Equal(1, PlayerPrefs.GetInt("BgMusicState"));
		Assert.True(Music(sound).isPlaying);
		sound.SendMessage("MuteAllSounds");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicState"));
		sound.SendMessage("UnMuteAllSounds");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("MusicState"));
	}

	/// <summary>
	/// Level 4 uses the first gameplay clip, 5 the second and 10 the menu clip; each one must be
	/// playing afterwards.
	/// </summary>
	[Theory]
	[InlineData(4, "GameplayMusic")]
	[InlineData(5, "GameplayMusic2")]
	[InlineData(10, "MenuMusic")]
	public void GameplayMusicFollowsTheLevel(int level, string clip)
	{
		GameSoundControllerScript sound = SoundController();
		Engine.PlayFrame(0.1f);
		PlayerPrefs.SetInt("PlayerLevel", level);

		sound.SetGamePlayBgMusic();
		Assert.Equal(clip, Music(sound).clip.name);
		Assert.True(Music(sound).isPlaying);
	}

	[Fact]
	public void TextureMainMenuButtonsPlayMuteAndStopMusic()
	{
		GameSoundControllerScript sound = SoundController();
		Make<MainMenuScript>("MainMenuScript");
		GameObject mainMenu = new GameObject("MainMenu"), levelMenu = new GameObject("LevelMenu");
		levelMenu.SetActive(false);
		TextureButtonControllerMainMenu play = Make<TextureButtonControllerMainMenu>("Play");
		play.ButtonName = "PlayButton";
		play.MainMenu = mainMenu;
		play.LevelMenu = levelMenu;
		TextureButtonControllerMainMenu volume = Make<TextureButtonControllerMainMenu>("Volume");
		volume.ButtonName = "VolumeButton";
		TextureButtonControllerMainMenu music = Make<TextureButtonControllerMainMenu>("Music");
		music.ButtonName = "MusicButton";
		Engine.PlayFrame(0.1f);

		Click(play);
		Assert.Contains("Sound: Click", Output);
		Assert.False(mainMenu.activeSelf);
		Assert.True(levelMenu.activeSelf);
		// Play swaps the menus and sets the shared static flag to 0; the volume button then
		// toggles the listener between 0 and 1 and sets the flag to 1.
		Assert.Equal(0, TextureButtonControllerMainMenu.ButtonTextureFlag);
		Click(volume);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, TextureButtonControllerMainMenu.ButtonTextureFlag);
		Click(volume);
		Assert.Equal(1, AudioListener.volume);
		// The music button turns the background music off, then on again.
		Click(music);
		Assert.False(Music(sound).isPlaying);
		Click(music);
		Assert.True(Music(sound).isPlaying);
	}

	[Fact]
	public void VolumeButtonFlipsItsFlagAndMutes()
	{
		SoundController();
		PlayerPrefs.SetInt("VolumeButtonTextureFlag", 0);
		VolumeButtonControllerMainMenu1 button = Make<VolumeButtonControllerMainMenu1>("Volume");
		// Creating the button turns a stored flag of 0 into 1 before any frame runs.
		Assert.Equal(1, PlayerPrefs.GetInt("VolumeButtonTextureFlag"));
		button.offNorml = new Texture2D { name = "Off" };
		Engine.PlayFrame(0.1f);

		Click(button);
		Assert.Equal(0, PlayerPrefs.GetInt("VolumeButtonTextureFlag"));
		// A click flips the flag back to 0, shows the off texture and mutes the listener; a second
		// click restores volume 1.
		Assert.Equal("Off", button.guiTexture.texture.name);
		Assert.Contains("Sound: Click", Output);
		Assert.Equal(0, AudioListener.volume);
		Click(button);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void VolumeButtonKeepsItsFlagBackFromGameplay()
	{
		PlayerPrefs.SetInt("ControlFromGamePlay", 1);
		PlayerPrefs.SetInt("VolumeButtonTextureFlag", 0);
		Make<VolumeButtonControllerMainMenu1>("Volume");
		// Back from gameplay, the stored flag is left as it was.
		Assert.Equal(0, PlayerPrefs.GetInt("VolumeButtonTextureFlag"));
	}

	[Fact]
	public void OnGuiMainMenuPlaysMusicTogglesSoundAndLoadsLevelSelect()
	{
		GameSoundControllerScript sound = SoundController();
		Make<SettingsGame>("Settings");
		Make<AirPush>("AirPush");
		Make<MainMenu>("MainMenu").mainSkin = new GUISkin();
		// Two frames let the music start and the ad line print.
		Frames(2, 0.1f);
		Assert.True(Music(sound).isPlaying);
		Assert.Contains("Ad: AirPush", Output);

		// A click just inside the top-left corner toggles sound: the first click turns it and the
		// music off, the second turns them back on.
		Engine.click = new Vector2(1, Screen.height - 1);
		Engine.PlayFrame(0.1f);
		Assert.False(SettingsGame.GetIsSound());
		Assert.False(Music(sound).isPlaying);
		Engine.click = new Vector2(1, Screen.height - 1);
		Engine.PlayFrame(0.1f);
		Assert.True(SettingsGame.GetIsSound());
		Assert.True(Music(sound).isPlaying);

		// Each click sits one pixel inside a button placed at a fraction of the screen size. This
		// one opens a web page, and the next loads SelectLevel with a click sound.
		Engine.click = new Vector2(Screen.width / 1.4f + 1, Screen.height / 1.46f + 1);
		Engine.PlayFrame(0.1f);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", Output);
		Engine.click = new Vector2(Screen.width / 1.6f + 1, Screen.height / 2.12f + 1);
		Assert.Equal("SelectLevel", Engine.PlayFrame(0.1f));
		Assert.Contains("Sound: Click", Output);
	}

	[Fact]
	public void OnGuiMainMenuQuitsOnEscapeOnAndroidOnly()
	{
		SoundController();
		Make<AirPush>("AirPush");
		Make<MainMenu>("MainMenu").mainSkin = new GUISkin();
		// Escape on the default platform does nothing; only once the platform is set to Android
		// does it quit.
		Engine.keysUp = new[] { KeyCode.Escape };
		Engine.PlayFrame(0.1f);
		Assert.DoesNotContain("Quit", Output);

		Application.platform = RuntimePlatform.Android;
		Engine.keysUp = new[] { KeyCode.Escape };
		Engine.PlayFrame(0.1f);
		Assert.Contains("Quit", Output);
	}
}
