/*
 * Turns presses on this object's GUITexture into CarControl inputs chosen by btn_type: mouse down
 * and touches that begin inside it set motor, brake and handbrake or the shared steer value, and
 * mouse up or an ended touch clears them. Start must have found the sound controller before the
 * first mouse press.
 */
using UnityEngine;

 public class TouchButtonRaceBrake : MonoBehaviour{
		
	private bool Once = true;
	public string btn_type;
	public Texture2D	OnNorml; 
	public Texture2D OnClick; 
	
	
	public CarControl CarControlRef;
	
	private GameSoundControllerScript soundController;
	
	public void Start()
	{
			soundController = (GameSoundControllerScript)FindObjectOfType(typeof(GameSoundControllerScript)); 
	}	

 	 public void OnMouseDown()
	{
		soundController.SendMessage("PlayButtonSound");	
		guiTexture.texture=OnClick; 
		ActionContorlOnLongPress();
	}
	
	public void OnMouseUp()
	{
			guiTexture.texture=OnNorml; 
			// Release clears all three inputs and the static steer value, whatever btn_type is.
			CarControlRef.motorInput=0;
			CarControlRef.brakeInput=0;
			CarControlRef.handbrakeInput=0;
			CarControl.SteerValue=0;
	}
	public void Update()
	{
		if(Input.touches.Length > 0){
			
			for (int i = 0; i < Input.touchCount; ++i){
				// The half test decides what a release clears: with a width of 800, a touch at x =
				// 400 passes >= first and counts as the right half, whose release clears only
				// steering; left-half releases clear motor, brake and handbrake.
				if(Input.GetTouch(i).position.x >= Screen.width/2){
						if(guiTexture.HitTest(Input.GetTouch(i).position) ){
							if (Input.GetTouch(i).phase == TouchPhase.Began){
								guiTexture.texture=OnClick;
								ActionContorlSinglePress();
							}
							if (Input.GetTouch(i).phase == TouchPhase.Ended){
								guiTexture.texture=OnNorml;
								CarControl.SteerValue=0;
							}
						}
				}
				
				else if(Input.GetTouch(i).position.x <= Screen.width/2){
					
							if(guiTexture.HitTest(Input.GetTouch(i).position) ){
							if (Input.GetTouch(i).phase == TouchPhase.Began){
								
								guiTexture.texture=OnClick;
								ActionContorlOnLongPress();
							}
							if (Input.GetTouch(i).phase == TouchPhase.Ended){
								
								
								guiTexture.texture=OnNorml;
								CarControlRef.motorInput=0;
								CarControlRef.brakeInput=0;
								CarControlRef.handbrakeInput=0;
							}
						}
				
				}
			}
		}
	}
		
		
	public void ActionContorlOnLongPress()
	{
	// RaceButton leaves brakeInput as it was; the turn checks run apart from the first pair, and
	// SteerValue is static, so it is shared by every CarControl.
	if(btn_type=="RaceButton")
			CarControlRef.motorInput=1;
		else if(btn_type=="BrakeButton"){
			CarControlRef.motorInput=0;
			CarControlRef.brakeInput=1;
			CarControlRef.handbrakeInput=1;
		}
	
	if(btn_type=="LeftTurn")
		CarControl.SteerValue=-1;
	if(btn_type=="RightTurn")
		CarControl.SteerValue=1;
	}
	public void ActionContorlSinglePress()
	{
	
	if(btn_type=="RaceButton")
			CarControlRef.motorInput=1;
		else if(btn_type=="BrakeButton"){
			CarControlRef.motorInput=0;
			CarControlRef.brakeInput=1;
			CarControlRef.handbrakeInput=1;
		}
	
	if(btn_type=="LeftTurn")
		CarControl.SteerValue=-1;
	if(btn_type=="RightTurn")
		CarControl.SteerValue=1;
	}
}
