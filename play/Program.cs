using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: loads level 0 on the engine stand-in and plays it from commands typed one a line,
/// printing the game's state after each.
/// </summary>
public static class Program
{
    /// <summary>Each button's message, by the script of the object that holds the button.</summary>
    static readonly Dictionary<Type, string[]> buttons = new Dictionary<Type, string[]>
    {
        { typeof(_GameControl), new[] { "Ready", "GameStart", "Pause", "Resum", "Share", "Restart", "GetBack", "LevelupButton",
            "SoundSwitch", "ResurgenceSure", "ResurgenceNotSure" } },
        { typeof(_Runner), new[] { "ToSafe", "ToSuper" } },
        { typeof(PayTest), new[] { "FPQ", "FPE", "GoBack", "Next", "Before", "FS1", "FS2", "FS3", "FS4", "FS5", "FS6", "FS8", "FS9",
            "SS1", "SS2", "SS5", "SC1", "SC2", "SC5" } },
        { typeof(_CaremaMove), new[] { "ToActivated", "Bujihuo" } },
        { typeof(EasySDK), new[] { "SSWSdkConfig" } },
        { typeof(tk2dDemoButtonController), new[] { "SpinLeft", "SpinRight", "StopSpinning" } },
        { typeof(tk2dDemoReloadController), new[] { "Reload" } },
    };

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Boot();
        Console.WriteLine(Status());
        string line;
        while (!Player.HasQuit && (line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) Console.WriteLine(Command(line) ?? Status());
        if (!Player.HasQuit)
        {
            Application.Quit();
            Player.Frame();
        }
    }

    /// <summary>Registers level 0, loads it and runs its first frame.</summary>
    public static void Boot()
    {
        Player.RegisterLevel(0, "GameScene", Level0.Build);
        Application.LoadLevel(0);
        Player.Frame();
        Player.Frame();
    }

    /// <summary>Runs one command and its frames; returns a line when the command was not taken.</summary>
    public static string Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : null;
        int frames = 1;
        KeyCode key;
        float x, y, seconds;
        if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            frames = Math.Max(1, (int)Math.Round(seconds / 0.02f));
        else if (words[0] == "key" && Enum.TryParse(argument, true, out key))
            Player.PressKey(key);
        else if (words[0] == "tap" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            Player.Tap(x, y);
        else if (words[0] == "click" && argument != null)
            Player.Click(argument);
        else if (words[0] == "background" || words[0] == "foreground")
            Player.ApplicationPause(words[0] == "background");
        else if (line.Trim() == "quit")
            Application.Quit();
        else
        {
            Type holder = null;
            foreach (KeyValuePair<Type, string[]> pair in buttons)
                if (Array.IndexOf(pair.Value, words[0]) >= 0) holder = pair.Key;
            if (holder == null) return "not known: " + line.Trim();
            Component target = (Component)UnityEngine.Object.FindObjectOfType(holder);
            if (target == null) return words[0] + ": its button is not in the scene now";
            target.gameObject.SendMessage(words[0], argument);
        }
        List<GameObject> panels = Level0.Panels;
        for (int i = 0; i < frames && !Player.HasQuit; i++) Player.Frame();
        if (Level0.Panels != panels && !Player.HasQuit) Player.Frame(); // the reloaded level's first frame
        return null;
    }

    /// <summary>What the screen would show: panels and texts in the camera's view, the runner and the sound.</summary>
    public static string Status()
    {
        StringBuilder status = new StringBuilder();
        status.AppendFormat(CultureInfo.InvariantCulture, "time {0:0.00} s, timeScale {1}\n", Player.Seconds, Time.timeScale);
        status.Append("panels:");
        foreach (GameObject panel in Level0.Panels)
            if (InView(panel)) status.Append(" " + panel.name);
        status.Append("\ntexts:");
        foreach (UnityEngine.Object text in UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)))
            if (InView(((tk2dTextMesh)text).gameObject)) status.Append(" " + text.name + "=" + ((tk2dTextMesh)text).text);
        tk2dSlicedSprite icon = GameObject.Find("SoundIcon").GetComponent<tk2dSlicedSprite>();
        status.Append("\nsound icon: " + icon.spriteName);
        GameObject runner = Level0.Runner;
        status.AppendFormat("\nrunner: {0} animation {1}, active {2}, shield {3}, boost {4}", runner.transform.position,
            runner.GetComponent<tk2dSpriteAnimator>().clipName, runner.activeInHierarchy, runner.GetComponent<_Runner>().isSafe, _Runner.isSuper);
        AudioSource music = Source(typeof(BackgroundMusicController)), effects = Source(typeof(EffectMusicController));
        status.AppendFormat(CultureInfo.InvariantCulture, "\nmusic: {0}, volume {1}", music == null || music.clip == null ? "none" : music.clip.name,
            music == null ? 0 : music.volume);
        status.Append("\nlast effect: " + (effects == null || effects.lastOneShot == null ? "none" : effects.lastOneShot.name));
        return status.ToString();
    }

    static AudioSource Source(Type controller)
    {
        Component found = (Component)UnityEngine.Object.FindObjectOfType(controller);
        return found == null ? null : found.audio;
    }

    static bool InView(GameObject shown)
    {
        Camera camera = Camera.main;
        Vector3 at = shown.transform.position - camera.transform.position;
        return shown.activeInHierarchy && Math.Abs(at.x) <= camera.orthographicSize * camera.pixelWidth / camera.pixelHeight
            && Math.Abs(at.y) <= camera.orthographicSize;
    }
}
