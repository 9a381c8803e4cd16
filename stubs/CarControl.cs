// Stand-in for the car-controller asset that the touch controls drive: only the inputs they write.
// No physics.
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float motorInput;
	public float brakeInput;
	public float handbrakeInput;
	public int gearInput = 1;
	public static float SteerValue;
}
