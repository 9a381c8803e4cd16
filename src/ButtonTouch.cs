/*
 * Turns presses on a GUI texture into drive inputs on a shared CarControl, through mouse clicks or
 * through touches checked each frame. A mouse release runs the single-press action. A touch held
 * still over the texture runs the long-press action, and a touch that ends zeroes every input.
 * btn_type picks Race or Brake behaviour, and textref shows which path ran.
 */
using UnityEngine;

public class ButtonTouch : MonoBehaviour {
	
	public CarControl CarControllRef;
	public GUIText textref;
	public string btn_type;
	
	public  Texture2D OnNorml;
	public  Texture2D OnClick;
	 

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown()
	{
		guiTexture.texture = OnClick;
	}
	
	void OnMouseUp()
	{
		guiTexture.texture = OnNorml;
		ActionContorlSinglePress();
 	 
	}
	
	// Update is called once per frame
	void Update () {
	
		
		// With no touches, Update returns before it uses textref, so mouse play relies only on
		// OnMouseDown and OnMouseUp.
		if(Input.touches.Length <=0 )
			return;
		textref.text = "Else Coming in";
		
		for(int i=0;i<Input.touchCount;i++)
		{
			if(guiTexture.HitTest(Input.GetTouch(i).position))
			{
				// A touch held still stays Stationary across frames, so the long-press action is
				// applied again on each such frame, not once.
				if(Input.GetTouch(i).phase == TouchPhase.Stationary)
				{
					textref.text = "Else Coming in stationary";
					guiTexture.texture = OnClick;
					ActionContorlOnLongPress() ;
				}
				
				
				if(Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					textref.text = "Else Coming in Ended";
					guiTexture.texture = OnNorml;
					ActionContorlOnTouchEnded();
				}
			}
	
		}
	
	}
	
	
	public void ActionContorlOnLongPress() {
		
		// Only the exact strings "Race" or "Brake" act. Any other btn_type leaves the car's inputs
		// unchanged.
		if(btn_type=="Race")
		{
			CarControllRef.brakeInput = 0;
			CarControllRef.handbrakeInput = 0;
			CarControllRef.motorInput = +1;

			CarControllRef.gearInput = 1;
			
		}
		
		
		if(btn_type=="Brake")
		{
			textref.text = "Else Coming in stationary brake";
			// Driving forward with the handbrake off brakes and sets the handbrake. Otherwise the
			// car goes into reverse with motorInput -1.
			if(CarControllRef.motorInput >0 && CarControllRef.handbrakeInput ==0)
			{
				CarControllRef.motorInput = 0;
				CarControllRef.brakeInput = 1;
				CarControllRef.handbrakeInput =1;
				
			}
			else
			{
				CarControllRef.handbrakeInput = 0;
				CarControllRef.brakeInput = 0;
				
				CarControllRef.gearInput = -1;
				CarControllRef.motorInput = -1;
			}
			
		}
	}
	 
	public void ActionContorlSinglePress() {
		
		if(btn_type=="Race")
		{
			CarControllRef.brakeInput = 0;
			CarControllRef.motorInput = +1;
			
			CarControllRef.gearInput = 1;
			 
		}
		
		
		if(btn_type=="Brake")
		{
			textref.text = "Else Coming in single break";
			if(CarControllRef.motorInput >0 && CarControllRef.handbrakeInput ==0)
			{
				CarControllRef.motorInput = 0;
				CarControllRef.brakeInput = 1;
				CarControllRef.handbrakeInput =1;
				
			}
			else
			{
				CarControllRef.handbrakeInput = 0;
				CarControllRef.brakeInput = 0;
				
				CarControllRef.gearInput = -1;
				CarControllRef.motorInput = 1;
			}
			
		}
	}

	
	/// <summary>
	/// Runs whatever btn_type is, so lifting a finger from any button clears motor, brake,
	/// handbrake and gear together.
	/// </summary>
	public void ActionContorlOnTouchEnded()
	{

			CarControllRef.motorInput = 0;
			CarControllRef.brakeInput = 0;
			CarControllRef.handbrakeInput = 0;
			CarControllRef.gearInput = 0;

	}

 
	
}
