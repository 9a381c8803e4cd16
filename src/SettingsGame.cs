using UnityEngine;

/// <summary>
/// Keeps the sound setting of the OnGUI main menu in PlayerPrefs under "IsSound".
/// </summary>
public class SettingsGame : MonoBehaviour {

	public void SetIsSound(int value)
	{
		PlayerPrefs.SetInt("IsSound",value);
	}

	// Sound starts on, so a missing key reads as on.
	public static bool GetIsSound()
	{
		return PlayerPrefs.GetInt("IsSound",1)!=0;
	}
}
