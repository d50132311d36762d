// Stand-in for Unity's bridge to the phone's Java side (UnityEngine.AndroidJavaClass and
// AndroidJavaObject): there is no phone here, so each call that would reach it writes one line
// to standard output, naming the object, the method and the arguments.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string javaName;

        internal AndroidJavaObject(string javaName) { this.javaName = javaName; }

        /// <summary>The object in a static field: named class.field.</summary>
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(javaName + "." + fieldName); }

        public void Call(string methodName, params object[] args) { Player.Say(javaName + "." + methodName, args); }

        public void CallStatic(string methodName, params object[] args) { Player.Say(javaName + "." + methodName, args); }

        public void Dispose() { }

        public override string ToString() { return javaName; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UMGameAnalyticsLibForAndroid
{
    /// <summary>Stand-in for the Umeng game analytics library's Android helper.</summary>
    public static class UMGameAnalyticsTool
    {
        public static void Init(UnityEngine.AndroidJavaClass agent) { UnityEngine.Player.Say("UMGameAnalyticsTool.Init", agent); }
    }
}
