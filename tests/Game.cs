using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new process would (statics as at launch, its own saved-values file, a fixed
/// seed), through the start's Boot, and drives it with the start's commands.
/// </summary>
static class Game
{
    /// <summary>Everything the game sent to the phone since the launch.</summary>
    public static StringWriter Phone;
    public static string Folder;
    static Dictionary<FieldInfo, object> initial;

    public static void Launch(params (string key, int value)[] saved) { LaunchIn(null, saved); }

    /// <summary>
    /// Launches with the saved values of an earlier launch's folder, or a new one. Static fields go
    /// back to the values they had before the first launch; collections start empty again.
    /// </summary>
    public static void LaunchIn(string folder, params (string key, int value)[] saved)
    {
        Phone = new StringWriter();
        Console.SetOut(Phone);
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Assembly assembly in new[] { typeof(Program).Assembly, typeof(_Runner).Assembly, typeof(Player).Assembly })
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.ContainsGenericParameters) continue;
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsLiteral && !field.IsInitOnly) initial[field] = field.GetValue(null);
                }
        }
        foreach (KeyValuePair<FieldInfo, object> field in initial)
            field.Key.SetValue(null, field.Value is IEnumerable && !(field.Value is string) ? Activator.CreateInstance(field.Value.GetType()) : field.Value);
        Folder = folder ?? Directory.CreateTempSubdirectory("runner-test").FullName;
        PlayerPrefs.path = Path.Combine(Folder, "PlayerPrefs.txt");
        foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
        UnityEngine.Random.seed = 3;
        Program.Boot();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(Program.Command(command));
    }

    /// <summary>The panels in the camera's view, as the start prints them.</summary>
    public static string Panels { get { return Program.Status().Split('\n')[1] + " "; } }

    public static GameObject Runner { get { return Level0.Runner; } }
    public static Rigidbody2D Body { get { return Runner.GetComponent<Rigidbody2D>(); } }
    public static string Animation { get { return Runner.GetComponent<tk2dSpriteAnimator>().clipName; } }
    public static string Effect { get { return Sound(typeof(EffectMusicController)).lastOneShot.name; } }
    public static AudioSource Music { get { return Sound(typeof(BackgroundMusicController)); } }
    public static Transform Clouds { get { return GameObject.Find("Clouds").transform; } }

    static AudioSource Sound(Type controller) { return ((Component)UnityEngine.Object.FindObjectOfType(controller)).audio; }

    public static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }

    /// <summary>A bird of the factory's slow kind, spawned where it meets the runner.</summary>
    public static _SeaMewFly BirdAtRunner() { return Find<_SeaMewFactory>().seaMews[0].Spawn(Runner.transform.position); }

    /// <summary>Runs frames until the condition holds, at most the given seconds; false if it never did.</summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / 0.02f; i++)
        {
            if (condition()) return true;
            Player.Frame();
        }
        return condition();
    }

    /// <summary>Starts a run and ends it by a fall with the given distance as its score.</summary>
    public static void EndRunAt(int score)
    {
        Do("GameStart");
        Clouds.position = new Vector3(-score - 0.5f, 0, 0);
        Runner.transform.position = new Vector3(-2.76f, -4.5f, -1);
        Do("wait 0.02");
    }
}
