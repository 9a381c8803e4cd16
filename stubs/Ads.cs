// Stand-ins for the ad SDKs: each prints that an ad would show, and nothing else.
using UnityEngine;

public static class UnityAdsHelper
{
	public static void ShowAd() { Debug.Log("Ad: UnityAds"); }
}

/// <summary>Sits on the "AirPush" object.</summary>
public class AirPush : MonoBehaviour
{
	public void showads() { Debug.Log("Ad: AirPush"); }
}

/// <summary>Sits on the "AdMobHayZapController" object.</summary>
public class AdMobHayZapController : MonoBehaviour
{
	public void ShowHeyZap() { Debug.Log("Ad: HeyZap"); }
}
