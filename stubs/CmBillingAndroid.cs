// Stand-in for the phone's billing SDK (CmBillingAndroid). It answers every purchase unpaid: it
// sends "payCode|2" to the named GameObject's callback. Only a test's own call can make it answer
// paid. Each call writes one line to standard output, as the calls to the phone do.
using UnityEngine;

public class CmBillingAndroid
{
    static CmBillingAndroid instance;

    /// <summary>Set by the tests alone (internal, visible to the test assembly only).</summary>
    internal bool answersPaid;

    /// <summary>The platform's music setting; on unless a test sets it off.</summary>
    internal bool musicEnabled = true;

    public static CmBillingAndroid Instance { get { return instance ?? (instance = new CmBillingAndroid()); } }

    public void InitializeApp() { Player.Say("CmBillingAndroid.InitializeApp"); }

    public void DoBilling(bool useSms, bool isRepeated, string payCode, string cpParam, string gameObjectName, string callbackMethod)
    {
        Player.Say("CmBillingAndroid.DoBilling", useSms, isRepeated, payCode, cpParam, gameObjectName, callbackMethod);
        GameObject.Find(gameObjectName).SendMessage(callbackMethod, payCode + (answersPaid ? "|1" : "|2"));
    }

    public bool IsMusicEnabled()
    {
        Player.Say("CmBillingAndroid.IsMusicEnabled");
        return musicEnabled;
    }

    /// <summary>The SDK's exit screen: the game ends.</summary>
    public void ExitWithUI()
    {
        Player.Say("CmBillingAndroid.ExitWithUI");
        Application.Quit();
    }
}
