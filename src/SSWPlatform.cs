/*
 * Static wrappers that fetch the current Unity Android activity on each call and invoke its SSW
 * methods. They cover initialization with an app id and secret, score reporting, and SSWShowRank
 * with zero, one or two arguments depending on the overload.
 */
using UnityEngine;

public class SSWPlatform {
	public SSWPlatform ()
	{
	}

	public static void InitSSW (string appid, string secret)
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("SSWInit", appid, secret);
	}

	/// <summary>
	/// The score is sent as a string, so callers must format it before the call.
	/// </summary>
	public static void ReportScore (string score)
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("SSWUpdateScore", score);
	}

	public static void ShowRank ()
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("SSWShowRank");
	}

	public static void ShowRank (bool order)
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("SSWShowRank", order);
	}

	public static void ShowRank (bool order, string mode)
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("SSWShowRank", order, mode);
	}
}
