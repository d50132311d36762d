// Stand-ins for the 2D sprite kit (tk2d) components and the iTween tween script that the game's
// scripts call. The kit's parts keep what the scripts set (text, sprite, colour, animation) so the
// start can print it; the tweens run frame by frame on scaled time, so a frozen game holds them.
using System;
using System.Collections;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1);
    public string spriteName = "";

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string clipName = "";
    public bool playing;

    public void Play(string name)
    {
        clipName = name;
        playing = true;
    }

    public void Play() { playing = true; }
}

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Hashtable args;
    Vector3 start;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves the target by "amount" over "time" seconds, linearly.</summary>
    public static void MoveBy(GameObject target, Hashtable args) { Tween(target, args).start = target.transform.localPosition; }

    /// <summary>Runs from "from" to "to" over "time" seconds, sending "onupdate" to "onupdatetarget" each frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Tween(target, args); }

    static iTween Tween(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float done = Math.Min(1, elapsed / Convert.ToSingle(args["time"]));
        if (args.ContainsKey("amount"))
        {
            transform.localPosition = start + (Vector3)args["amount"] * done;
        }
        else
        {
            float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
            ((GameObject)args["onupdatetarget"]).SendMessage((string)args["onupdate"], done < 1 ? from + (to - from) * done : to);
        }
        if (done >= 1) Destroy(this);
    }
}
