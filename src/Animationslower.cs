using UnityEngine;

public class Animationslower : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame, so it overrides any speed set elsewhere. 0.1 plays the clip at a
		// tenth of normal speed.
		animation["Take 001"].speed = 0.1f;
	}
}
