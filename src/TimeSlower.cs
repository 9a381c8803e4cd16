/*
 * Keeps game time at quarter speed by setting Time.timeScale every frame.
 */
using UnityEngine;

public class TimeSlower:MonoBehaviour
{
	public void Start()
	{
	}

	public void Update()
	{
		Time.timeScale=0.25f;
	}
}
