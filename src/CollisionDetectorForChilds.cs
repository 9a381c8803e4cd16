/*
 * Applies zero throttle and full brakes to CarControlRef each frame while Brake is set, in the
 * same way as the main detector; the trigger handlers do nothing.
 */
using UnityEngine;
[System.Serializable]

public class CollisionDetectorForChilds : MonoBehaviour {

	bool Brake=false;
	public CarControl CarControlRef;
	public float StayTime = 5f;
	public GameObject[] ChildsGameObjectArray;
	float TimeToStay;
	
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Brake)
		{
			CarControlRef.motorInput =0;CarControlRef.handbrakeInput =1;
			CarControlRef.brakeInput =1;
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
	}
	void OnTriggerStay(Collider col)
	{
	}
	void OnTriggerExit(Collider col)
	{
	}
}
