// Plain stand-in for the bridge to the phone platform's services (share, game centre, ads, mail,
// store rating): each call prints one line and does nothing more; no ad is shown, nobody signs in.
using UnityEngine;

public static class SdkToU3d
{
	public static void TencentShare(int score) { Debug.Log("[sdk] TencentShare " + score); }
	public static void FBShare() { Debug.Log("[sdk] FBShare"); }
	public static void OpenGameCenter() { Debug.Log("[sdk] OpenGameCenter"); }
	public static void MoreGames() { Debug.Log("[sdk] MoreGames"); }
	public static void SendEmail() { Debug.Log("[sdk] SendEmail"); }
	public static void Comment() { Debug.Log("[sdk] Comment"); }
	public static void ReportScore(int score) { Debug.Log("[sdk] ReportScore " + score); }
	public static void OverGame() { Debug.Log("[sdk] OverGame"); }
	public static void FBLogIn() { Debug.Log("[sdk] FBLogIn"); }
	public static void ShowUnityAds() { Debug.Log("[sdk] ShowUnityAds"); }
}
