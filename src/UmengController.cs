/*
 * Wraps the analytics game agent Java class for Unity. SingletonHolder caches the agent class and
 * the current activity together on first use, and every agent call passes that cached activity as
 * its context. InitUmeng sets the static channel, initializes the agent and starts a level named
 * Game. channel stays null until InitUmeng runs, so onResume(appkey, channel) callers depend on it
 * having run first.
 */
using UnityEngine;

public class UmengController {

    public static string channel = null;

    //初始化友盟
    public static void InitUmeng(string appkey)
    {
        channel = "suishenwan";
      UMGameAgentInit();
      Agent.CallStatic("startLevel", "Game");
    }

    /// <summary>
    /// 反馈
    /// </summary>
    public static void UmengFeedBack()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShowFeedback");
    }

    protected static AndroidJavaClass Agent
    {
        get
        {

            return SingletonHolder.instance_mobclick;
        }
    }

    protected static AndroidJavaObject Context
    {
        get
        {
            return SingletonHolder.instance_context;
        }
    }

    /// <summary>
    /// The static constructor runs on the first access to Agent or Context. The activity captured
    /// then is reused for every later call. The using block disposes only the UnityPlayer class
    /// handle.
    /// </summary>
    private static class SingletonHolder
    {
        public static AndroidJavaClass instance_mobclick;
        public static AndroidJavaObject instance_context;

        static SingletonHolder()
        {
            instance_mobclick = new AndroidJavaClass("com.umeng.analytics.game.UMGameAgent");
            UMGameAnalyticsLibForAndroid.UMGameAnalyticsTool.Init(instance_mobclick);
            
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                instance_context = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

        }

    }


    public static void UMGameAgentInit()
    {
        Agent.CallStatic("init", Context);
    }

    public static void onResume()
    {
        Agent.CallStatic("onResume", Context);
    }

    public static void onResume(string appkey, string channelId)
    {
        Agent.CallStatic("onResume", new object[] { Context, appkey, channelId });
    }

    public static void onPause()
    {
        Agent.CallStatic("onPause", Context);
    }

    public static void onKillProcess()
    {
        Agent.CallStatic("onKillProcess", Context);
    }
}
