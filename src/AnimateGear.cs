using UnityEngine;

public class AnimateGear : MonoBehaviour {
	
	public CarControl CarControlRef;
	public GameObject GearHandle;
	public string Btn_Type;
	
	GameSoundControllerScript soundController;
	
	// Use this for initialization
	void Start () {
	
		soundController = (GameSoundControllerScript) FindObjectOfType(typeof(GameSoundControllerScript));
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The gear flips on release, while the click sound plays on press.
	/// </summary>
	void OnMouseUp()
	{
		ActionOnButtonPress();
	}
	
	void OnMouseDown() {
		soundController.SendMessage("PlayButtonSound");
	}
	 
	
	 
	//OnTouchEvent this is called, when we have pressed Game Button
	
	public void ActionOnButtonPress()
	{
		
		if(Btn_Type.Equals("Gear"))
		{
			// Only 1 and -1 are toggled. Any other gearInput value, such as the 0 set by
			// ButtonTouch on touch end, leaves both the gear and the animation unchanged.
			if(CarControlRef.gearInput == 1)
			{
				GearHandle.animation.Play("GearDownNew");
				CarControlRef.gearInput = -1;
			}
			else if(CarControlRef.gearInput == -1)
			{
				GearHandle.animation.Play("GearUpNew");
				CarControlRef.gearInput = 1;
			}
	
		}
	
	}
	 

	
	
}
