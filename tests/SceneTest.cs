/*
 * Gives every test a fresh start. The constructor resets the engine, clears the scripts' static
 * flags and captures console output. The helpers build objects, click them, run frames and set up
 * the sound controller with named clips, and tests read what scripts printed through Output.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state and the scripts' flags are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh on the engine stand-in and reads what it printed.</summary>
public abstract class SceneTest
{
	readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Engine.Reset();
		CollisionDetector.Colliding = CollisionDetector.MissionAcomplished = false;
		ObjectCollisionChecker.CheckCollisionNow = ObjectCollisionChecker.MissionFailed = ObjectCollisionChecker.CollidingWithTerrain = false;
		PauseTextureontroller.Pause = false;
		CarControl.SteerValue = 0;
		TextureButtonControllerMainMenu.ButtonTextureFlag = 1;
		// CanPlay is private, so it is reset to false through reflection.
		typeof(TextureButtonControllerLevelScene).GetField("CanPlay", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		// Everything the scripts print, such as sounds, ads, Quit and opened links, ends up in
		// output.
		Console.SetOut(output);
	}

	protected string Output { get { return output.ToString(); } }

	protected static T Make<T>(string name) where T : Component
	{
		// Each object made here also carries a GUITexture, GUIText, Collider and AudioSource, so
		// any script can be pointed at these without extra setup.
		return new GameObject(name, typeof(GUITexture), typeof(GUIText), typeof(Collider), typeof(AudioSource), typeof(T)).GetComponent<T>();
	}

	protected static void Click(Component button)
	{
		// Sends down, then up, the order a real press produces.
		button.SendMessage("OnMouseDown");
		button.SendMessage("OnMouseUp");
	}

	protected static void Frames(int count, float seconds)
	{
		for (int i = 0; i < count; i++)
			Engine.PlayFrame(seconds);
	}

	protected static GameSoundControllerScript SoundController()
	{
		GameSoundControllerScript sound = new GameObject("GameSoundController", typeof(GameSoundControllerScript)).GetComponent<GameSoundControllerScript>();
		sound.bgAudioClip = new AudioClip { name = "MenuMusic" };
		sound.gameplayBGAudioClip = new AudioClip { name = "GameplayMusic" };
		sound.gameplayBGAudioClip1 = new AudioClip { name = "GameplayMusic2" };
		sound.buttonClickAudioClip = new AudioClip { name = "Click" };
		return sound;
	}

	/// <summary>The music source: the first one the sound controller adds.</summary>
	protected static AudioSource Music(GameSoundControllerScript sound)
	{
		return sound.gameObject.GetComponent<AudioSource>();
	}
}
