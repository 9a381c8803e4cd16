/*
 * Drives the car controls through pointer messages and single-touch frames, then checks the
 * CarControl inputs they set. Each test builds a fresh CarControl on the Truck object. The Pedal
 * and Button helpers wire a touch script to it and give it a 100 by 100 screen rectangle at a
 * chosen x, so a touch at x + 50 lands inside it. The sound controller is made first so that
 * button clicks have something to play through.
 */
using UnityEngine;
using Xunit;

/// <summary>The touch driving controls.</summary>
public class ControlTests : SceneTest
{
	readonly CarControl car;

	public ControlTests()
	{
		SoundController();
		car = Make<CarControl>("Truck");
	}

	/// <summary>Plays a frame with one touch at x.</summary>
	static void Touch(float x, TouchPhase phase)
	{
		// Replaces the whole touch list, so each call makes the only touch of its frame; a y of 50
		// sits inside every 100-high rectangle.
		Engine.touches = new[] { new Touch { position = new Vector2(x, 50), phase = phase } };
		Engine.PlayFrame(0.1f);
	}

	ButtonTouch Pedal(string type, float x)
	{
		ButtonTouch pedal = Make<ButtonTouch>(type);
		pedal.btn_type = type;
		pedal.CarControllRef = car;
		pedal.textref = pedal.guiText;
		pedal.OnNorml = new Texture2D { name = "Normal" };
		pedal.OnClick = new Texture2D { name = "Pressed" };
		pedal.guiTexture.pixelInset = new Rect(x, 0, 100, 100);
		return pedal;
	}

	[Fact]
	public void PedalsSetTheCarOnPressHeldTouchAndRelease()
	{
		// Race covers x 600 to 700 and brake covers 0 to 100, so the touches at 650 and 50 below
		// each hit one pedal.
		ButtonTouch race = Pedal("Race", 600), brake = Pedal("Brake", 0);
		Engine.PlayFrame(0.1f);
		Click(race);
		Assert.True(car.motorInput == 1 && car.gearInput == 1 && car.brakeInput == 0);
		Assert.Equal("Normal", race.guiTexture.texture.name);
		Click(brake);
		Assert.True(car.motorInput == 0 && car.brakeInput == 1 && car.handbrakeInput == 1);

		Touch(650, TouchPhase.Stationary);
		Assert.True(car.motorInput == 1 && car.gearInput == 1 && car.handbrakeInput == 0);
		Touch(50, TouchPhase.Stationary);
		Assert.True(car.motorInput == 0 && car.brakeInput == 1 && car.handbrakeInput == 1);
		Assert.Equal("Pressed", brake.guiTexture.texture.name);
		// A second stationary frame on the brake switches to reverse: motor and gear go to -1 and
		// the brake lets go.
		Touch(50, TouchPhase.Stationary);
		Assert.True(car.motorInput == -1 && car.gearInput == -1 && car.brakeInput == 0);
		// Ending the touch on the race pedal zeroes motor, gear and handbrake and puts the Normal
		// texture back.
		Touch(650, TouchPhase.Ended);
		Assert.True(car.motorInput == 0 && car.gearInput == 0 && car.handbrakeInput == 0);
		Assert.Equal("Normal", race.guiTexture.texture.name);
	}

	TouchButtonRaceBrake Button(string type, float x)
	{
		TouchButtonRaceBrake button = Make<TouchButtonRaceBrake>(type);
		button.btn_type = type;
		button.CarControlRef = car;
		button.guiTexture.pixelInset = new Rect(x, 0, 100, 100);
		return button;
	}

	[Fact]
	public void RaceBrakeAndSteeringButtonsSetTheCarWhilePressed()
	{
		// The rectangles start at 0, 100, 500 and 600, so a touch at 650 hits RightTurn and one at
		// 50 hits RaceButton.
		TouchButtonRaceBrake race = Button("RaceButton", 0), brake = Button("BrakeButton", 100);
		TouchButtonRaceBrake left = Button("LeftTurn", 500), right = Button("RightTurn", 600);
		Engine.PlayFrame(0.1f);
		race.SendMessage("OnMouseDown");
		Assert.Equal(1, car.motorInput);
		Assert.Contains("Sound: Click", Output);
		race.SendMessage("OnMouseUp");
		Assert.Equal(0, car.motorInput);
		brake.SendMessage("OnMouseDown");
		Assert.True(car.motorInput == 0 && car.brakeInput == 1 && car.handbrakeInput == 1);
		brake.SendMessage("OnMouseUp");
		Assert.True(car.brakeInput == 0 && car.handbrakeInput == 0);
		left.SendMessage("OnMouseDown");
		// Steering goes through the static SteerValue, not a field of car; the base class sets it
		// back to 0 before each test.
		Assert.Equal(-1, CarControl.SteerValue);
		left.SendMessage("OnMouseUp");
		Assert.Equal(0, CarControl.SteerValue);

		Touch(650, TouchPhase.Began);
		Assert.Equal(1, CarControl.SteerValue);
		Touch(650, TouchPhase.Ended);
		Assert.Equal(0, CarControl.SteerValue);
		Touch(50, TouchPhase.Began);
		Assert.Equal(1, car.motorInput);
		Touch(50, TouchPhase.Ended);
		Assert.Equal(0, car.motorInput);
	}

	[Fact]
	public void GearLeverClicksOnPressAndFlipsOnRelease()
	{
		AnimateGear gear = Make<AnimateGear>("Gear");
		gear.Btn_Type = "Gear";
		gear.CarControlRef = car;
		gear.GearHandle = new GameObject("Handle", typeof(Animation));
		Engine.PlayFrame(0.1f);

		gear.SendMessage("OnMouseDown");
		Assert.Contains("Sound: Click", Output);
		Assert.Equal(1, car.gearInput);
		gear.SendMessage("OnMouseUp");
		Assert.Equal(-1, car.gearInput);
		Assert.True(gear.GearHandle.animation.IsPlaying("GearDownNew"));
		Click(gear);
		Assert.Equal(1, car.gearInput);
		Assert.True(gear.GearHandle.animation.IsPlaying("GearUpNew"));
	}
}
