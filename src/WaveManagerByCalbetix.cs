/*
 * Runs a level timed by a countdown: it places the truck, activates the wave for the saved level
 * and watches static mission flags set elsewhere. Update runs only while CallUpdate is true. Each
 * coroutine clears CallUpdate before its first wait, so a flag seen in one frame starts a
 * coroutine only once. Failure or timeout shows the game-over menu, and success unlocks the next
 * level key. Either ending deactivates this object.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class WaveManagerByCalbetix : MonoBehaviour
{
	public GameObject TruckRef;
	public GameObject[] PositionOfTruckArray;
	public GameObject[] WavesArray;
	public GameObject GameOverMenu;
	public GameObject ControlsRef;
	private bool CallUpdate;
	[HideInInspector]
	public int CompletedWavesCount;
	[HideInInspector]
	public bool StartTime;
	[HideInInspector]
	public float Timer;
	[HideInInspector]
	public bool Once;
	public GUIText LevelNo;
	public float[] TotalTimeArray;
	public GUIText TimeText;
	private int Minutes;
	private int Seconds;
	private bool TimeOver;
	public GameObject MissionAccomplished;

	public WaveManagerByCalbetix()
	{
		CallUpdate = true;
		Seconds = 1;
	}

	public virtual void Start()
	{
		Timer = Time.time;
		// The saved level is the index into WavesArray, PositionOfTruckArray and TotalTimeArray,
		// so each array needs an entry for it.
		CompletedWavesCount = PlayerPrefs.GetInt("PlayerLevel");
		StartCoroutine(ActivateWaveViaLevelScene());
		// Makes the first Update that runs restart Timer. The countdown therefore begins after the
		// one-second wait in ActivateWaveViaLevelScene, not at Start.
		Once = true;
		StartTime = true;
	}

	public virtual void Update()
	{
		if (CallUpdate)
		{
			// Shown one-based: a saved level of 0 displays as 1.
			LevelNo.text = (PlayerPrefs.GetInt("PlayerLevel") + 1).ToString();
			if (CollisionDetector.MissionAcomplished)
				StartCoroutine(MissionAccomplishedPlayerDiedWithUnlocking());
			if (ObjectCollisionChecker.MissionFailed)
				StartCoroutine(PlayerDied());
			if (Once)
			{
				Timer = Time.time;
				Once = false;
			}
			if (!PauseTextureontroller.Pause && StartTime && !TimeOver)
			{
				// Remaining time is the limit minus elapsed time. Example: limit 120 and 30
				// seconds elapsed gives 90, shown as 01 : 30.
				float rawtime = Mathf.Abs(Time.time - Timer - TotalTimeArray[CompletedWavesCount]);
				Minutes = (int)(rawtime / 60);
				Seconds = (int)(rawtime % 60);
				// Both parts are truncated, so time is over once less than one second remains, for
				// example at 0.5 seconds.
				if (Minutes <= 0 && Seconds <= 0)
					TimeOver = true;
				TimeText.text = string.Format("{0:00} : {1:00}", Minutes, Seconds);
			}
			else if (StartTime && TimeOver)
			{
				ObjectCollisionChecker.MissionFailed = true;
				StartCoroutine(PlayerDied());
			}
		}
	}

	public virtual IEnumerator ActivateNextWaveWithOutLevelScene()
	{
		CollisionDetector.MissionAcomplished = false;
		CallUpdate = false;
		WavesArray[CompletedWavesCount].SetActive(false);
		CompletedWavesCount++;
		// Requires another entry after the current index in WavesArray and in
		// PositionOfTruckArray.
		WavesArray[CompletedWavesCount].SetActive(true);
		TruckRef.transform.position = PositionOfTruckArray[CompletedWavesCount].transform.position;
		TruckRef.transform.rotation = PositionOfTruckArray[CompletedWavesCount].transform.rotation;
		yield return new WaitForSeconds(1);
		CallUpdate = true;
	}

	public virtual IEnumerator ActivateWaveViaLevelScene()
	{
		CallUpdate = false;
		WavesArray[CompletedWavesCount].SetActive(true);
		TruckRef.transform.position = PositionOfTruckArray[CompletedWavesCount].transform.position;
		TruckRef.transform.rotation = PositionOfTruckArray[CompletedWavesCount].transform.rotation;
		yield return new WaitForSeconds(1);
		CallUpdate = true;
	}

	public virtual IEnumerator PlayerDied()
	{
		UnityAdsHelper.ShowAd();
		CallUpdate = false;
		ControlsRef.SetActive(false);
		yield return new WaitForSeconds(2);
		GameOverMenu.SetActive(true);
		Once = true;
		CallUpdate = true;
		gameObject.SetActive(false);
	}

	public virtual void MissionAccomplishedPlayerDiedWithOutUnlocking()
	{
		UnityAdsHelper.ShowAd();
		CallUpdate = false;
		ControlsRef.SetActive(false);
		Once = true;
		CallUpdate = true;
		MissionAccomplished.SetActive(true);
	}

	public virtual IEnumerator MissionAccomplishedPlayerDiedWithUnlocking()
	{
		CallUpdate = false;
		UnityAdsHelper.ShowAd();
		ControlsRef.SetActive(false);
		yield return new WaitForSeconds(2);
		MissionAccomplished.SetActive(true);
		Once = true;
		CallUpdate = true;
		// Example: PlayerLevel 2 sets the key Level3Unlocked to 1.
		PlayerPrefs.SetInt("Level" + (PlayerPrefs.GetInt("PlayerLevel") + 1) + "Unlocked", 1);
		CompletedWavesCount = 0;
		// Deactivating the object stops Update, so the ending runs only once.
		gameObject.SetActive(false);
	}
}
