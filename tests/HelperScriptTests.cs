/*
 * Checks five small scripts, each on its own object: the typewriter text, the animation slower,
 * the colour changer, the time slower and the waypoint follower.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The small helper scripts.</summary>
public class HelperScriptTests : SceneTest
{
	[Fact]
	public void TypewriterWritesOneLetterEachPauseWithItsSound()
	{
		AutoTypeText typer = Make<AutoTypeText>("Intro");
		typer.guiText.text = "Hi there";
		typer.sound = new AudioClip { name = "Key" };
		// Letters come one per pause longer than 0.1 s and no longer than 0.2 s. A 0.2 s frame
		// gives H, 0.1 s more gives nothing, and another 0.1 s gives Hi.
		Engine.PlayFrame(0.2f);
		Assert.Equal("H", typer.guiText.text);
		Engine.PlayFrame(0.1f);
		Assert.Equal("H", typer.guiText.text);
		Engine.PlayFrame(0.1f);
		Assert.Equal("Hi", typer.guiText.text);

		Engine.PlayFrame(0.2f);
		Assert.Equal("Hi ", typer.guiText.text);
		Engine.PlayFrame(0);
		Assert.Equal("Hi t", typer.guiText.text);
		// Four characters are shown, but only three key sounds are expected.
		Assert.Equal(3, Regex.Matches(Output, "Sound: Key").Count);
	}

	[Fact]
	public void AnimationSlowerPlaysTakeAtATenth()
	{
		GameObject model = new GameObject("Model", typeof(Animation), typeof(Animationslower));
		Engine.PlayFrame(0.1f);
		Assert.Equal(0.1f, model.animation["Take 001"].speed);
	}

	[Fact]
	public void ChangeColorTurnsTheTrucksMainColourGreen()
	{
		GameObject truck = new GameObject("Truck", typeof(Renderer), typeof(ChangeColor));
		Material main = new Material { name = "dumper_truck-main color (Instance)" }, glass = new Material { name = "glass (Instance)" };
		truck.GetComponent<Renderer>().materials = new[] { main, glass };
		Engine.PlayFrame(0.1f);
		Assert.Equal(Color.green, main.color);
		// Only the material named as the truck's main colour instance is changed.
		Assert.NotEqual(Color.green, glass.color);
	}

	[Fact]
	public void TimeSlowerHoldsTheTimeScaleEveryFrame()
	{
		new GameObject("Slower", typeof(TimeSlower));
		Engine.PlayFrame(0.1f);
		Assert.Equal(0.25f, Time.timeScale);
		// Set to 0 to show that the script puts 0.25 back on the next frame.
		Time.timeScale = 0;
		Engine.PlayFrame(0.1f);
		Assert.Equal(0.25f, Time.timeScale);
	}

	[Fact]
	public void WaypointFollowerDrivesToEachWaypointAndJumpsBackAfterTheLast()
	{
		WaypointFollower car = new GameObject("Car", typeof(WaypointFollower)).GetComponent<WaypointFollower>();
		GameObject first = new GameObject("First"), second = new GameObject("Second");
		second.transform.position = new Vector3(10, 0, 0);
		car.TargetsArray = new[] { first, second };
		car.Speed = 2;
		Engine.PlayFrame(1);
		// A y of 0.7071 is a 90 degree yaw, facing +x, where the second waypoint lies.
		Assert.Equal(0.7071f, car.transform.rotation.y, 3);

		Engine.PlayFrame(1);
		// Speed 2 over one second moves 2 units; four more seconds reach 10, and the frame after
		// that jumps back to the first waypoint.
		Assert.Equal(new Vector3(2, 0, 0), car.transform.position);
		Frames(4, 1);
		Assert.Equal(second.transform.position, car.transform.position);
		Engine.PlayFrame(1);
		Assert.Equal(first.transform.position, car.transform.position);
	}
}
