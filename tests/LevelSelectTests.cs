/*
 * Clicks the level menu's buttons and checks the description shown, the lock texture, PlayerPrefs
 * and the scene loaded. All four buttons share one description, one pair of texts, the loading
 * screen and the two menus, and each holds a reference to the play button.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The level menu's buttons.</summary>
public class LevelSelectTests : SceneTest
{
	readonly Dictionary<string, TextureButtonControllerLevelScene> buttons = new Dictionary<string, TextureButtonControllerLevelScene>();
	readonly GameObject mainMenu, levelMenu, loading;
	readonly GameObject[] texts;
	readonly GUITexture description;
	readonly Texture locked = new Texture2D { name = "Lock" };
	readonly GameSoundControllerScript sound;

	public LevelSelectTests()
	{
		sound = SoundController();
		mainMenu = new GameObject("MainMenu");
		levelMenu = new GameObject("LevelMenu");
		loading = new GameObject("Loading");
		texts = new[] { new GameObject("Text1"), new GameObject("Text2") };
		description = Make<GUITexture>("Description");
		// PlayButton is made first, so every later button can look it up in buttons. The play
		// button itself can too, because the assignment comes earlier in the same statement.
		foreach (string name in new[] { "PlayButton", "Level1", "Level2", "BackButton" })
		{
			TextureButtonControllerLevelScene button = buttons[name] = Make<TextureButtonControllerLevelScene>(name);
			button.ButtonName = name;
			button.ButtonTextureRef = button.guiTexture;
			button.ButtonNormal = button.guiTexture.texture = new Texture2D { name = "Normal" };
			button.ButtonClicked = new Texture2D { name = "Clicked" };
			button.LockTexture = locked;
			button.Description = description;
			button.DescriptionTextArray = new Texture[] { new Texture2D { name = "Description1" }, new Texture2D { name = "Description2" } };
			button.TextArray = texts;
			button.PlayButtonTextureController = buttons["PlayButton"];
			button.PlayButton = buttons["PlayButton"].guiTexture;
			button.loading = loading;
			button.MainMenu = mainMenu;
			button.LevelMenu = levelMenu;
		}
	}

	[Fact]
	public void UnlockedLevelIsChosenAndPlayLoadsTheGame()
	{
		PlayerPrefs.SetInt("PlayerLevel", 3);
		PlayerPrefs.SetInt("Level1Unlocked", 1);
		Engine.PlayFrame(0.1f);
		// Start resets PlayerLevel to 0 whatever was stored, and shows the first description.
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal("Description1", description.texture.name);
		// Level1Unlocked set to 1 unlocks Level2, so it keeps its own texture.
		Assert.NotEqual(locked, buttons["Level2"].guiTexture.texture);

		Click(buttons["Level2"]);
		Assert.Equal("Description2", description.texture.name);
		Assert.True(texts[1].activeSelf && !texts[0].activeSelf);
		// Levels are zero-based: choosing Level2 stores 1.
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerLevel"));
		Click(buttons["PlayButton"]);
		Assert.True(loading.activeSelf);
		Assert.Equal("GameplayMusic", Music(sound).clip.name);
		Assert.Equal("GamePlayScene", Engine.PlayFrame(0.1f));
	}

	[Fact]
	public void LockedLevelTurnsPlayToFalseAndKeepsTheLevel()
	{
		PlayerPrefs.SetInt("PlayerLevel", 3);
		Engine.PlayFrame(0.1f);
		// Without Level1Unlocked, Level2 shows the lock.
		Assert.Equal(locked, buttons["Level2"].guiTexture.texture);

		Click(buttons["Level2"]);
		// A locked choice renames the play button to False and leaves PlayerLevel alone; choosing
		// an open level restores the name.
		Assert.Equal("False", buttons["PlayButton"].ButtonName);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal(locked, buttons["Level2"].guiTexture.texture);
		Click(buttons["Level1"]);
		Assert.Equal("PlayButton", buttons["PlayButton"].ButtonName);
	}

	[Fact]
	public void PlayWithoutMusicKeepsTheMenuMusic()
	{
		Engine.PlayFrame(0.1f);
		// With background music off, Play keeps the menu clip instead of switching to gameplay
		// music.
		PlayerPrefs.SetInt("BgMusicState", 0);

		Click(buttons["PlayButton"]);
		Assert.Equal("MenuMusic", Music(sound).clip.name);
		Assert.Equal("GamePlayScene", Engine.PlayFrame(0.1f));
	}

	[Fact]
	public void BackReturnsToTheMainMenu()
	{
		levelMenu.SetActive(true);
		mainMenu.SetActive(false);
		Engine.PlayFrame(0.1f);

		Click(buttons["BackButton"]);
		Assert.True(mainMenu.activeSelf);
		Assert.False(levelMenu.activeSelf || loading.activeSelf);
	}

	[Fact]
	public void StartGameLoadsTheSceneOfTheLevel()
	{
		Engine.PlayFrame(0.1f);
		buttons["PlayButton"].StartGame();
		// The scene number is the chosen level plus two. Level 0 gives _Scene2, and after Level2
		// is chosen it gives _Scene3, even with PlayerLevel set to 5.
		Assert.Equal("_Scene2", Engine.PlayFrame(0.1f));

		PlayerPrefs.SetInt("Level1Unlocked", 1);
		Click(buttons["Level2"]);
		PlayerPrefs.SetInt("PlayerLevel", 5);
		buttons["PlayButton"].StartGame();
		Assert.Equal("_Scene3", Engine.PlayFrame(0.1f));
	}
}
