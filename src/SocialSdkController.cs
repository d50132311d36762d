/*
 * Calls the current Unity Android activity to set up sharing and to open a share.
 */
using UnityEngine;

public class SocialSdkController
{

    //初始化友盟社交分享
    public static void InitSocial(string umengAppKey, string title, string content, string url, bool useWeixin)
    {
        // This array fills Call's params argument list, so initShare receives seven separate
        // arguments, the last two fixed to true.
        object[] parms = { umengAppKey, title, content, url, useWeixin, true, true };
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("initShare", parms);
    }

    public static void OpenShare(string shareContent)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("openShare", shareContent);
    }
}
