/*
 * Moves the object along TargetsArray at Speed units per second, turning toward each waypoint and
 * jumping back to the first after the last.
 */
using UnityEngine;

public class WaypointFollower : MonoBehaviour
{
	public float Speed;
 private GameObject Target;
 private int Index =0;
 public GameObject[] TargetsArray;
 
	public void Start()
	{

	}

	public void Update()
	{
	Vector3 offset=transform.position- TargetsArray[Index].transform.position;
	// Arrival needs the x and z offsets both between 0 and 1, and y is ignored; for example (0.5,
	// 3, 0.2) counts as arrived.
	if(!(offset.x>1) && !(offset.x <0) && !(offset.z > 1) && !(offset.z<0)) offset = new Vector3(0,0,0);
		if(offset == new Vector3(0,0,0)){
			if(Index==TargetsArray.Length-1){
				Index=0;
				transform.position=TargetsArray[Index].transform.position;
			}
			else{
				Index+=1;
				transform.LookAt(TargetsArray[Index].transform);
			}
			
		}
		else
		transform.position=Vector3.MoveTowards( transform.position,TargetsArray[Index].transform.position, Speed*Time.deltaTime);
		
	}
}
