/*
 * Static bridges to the current Unity Android activity: InitEPay hands its Unity_Init the object
 * and method names for success and failure, and EPayOrder hands Unity_Pay a pay code.
 */
using UnityEngine;

public class EPayController {

    public static void InitEPay(string succobject, string succmethod, string failobject, string failmethod)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Unity_Init", succobject, succmethod, failobject, failmethod);
    }

    public static void EPayOrder(string paycode)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Unity_Pay", paycode);
    }
}
