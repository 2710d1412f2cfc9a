/*
 * Gives each test class a base whose constructor, which xUnit runs before every test, wipes saved
 * prefs, restores the time scale, resets the ad and Play Games stubs and registers scenes. Its
 * helpers load a scene and play its first frame, find objects and components, spawn pooled copies
 * of inactive templates, count active objects and capture console output. Tests run one at a time
 * because this state and Console.Out are static and shared.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using Lean;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test clean, in a scene the example builds, driven as the example drives it.
/// </summary>
public abstract class SceneTest {

    protected SceneTest() {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        PlayGamesPlatform.connected = true;
        PlayGamesPlatform.Instance.scores.Clear();
        PlayGamesPlatform.Instance.progress.Clear();
        Scenes.Register();
    }

    /// <summary>
    /// Loads the scene and plays its first frame, where Start runs.
    /// </summary>
    protected static void Load(string scene) {
        SceneManager.LoadScene(scene);
        Host.Play(1 / 60f);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

    protected static GameObject Spawn(string template, float x, float y) {
        // The inactive object with the template's name serves as the prefab, and First throws if
        // there is none.
        var prefab = Host.Objects.First(go => go.name == template && !go.activeSelf);
        return LeanPool.Spawn(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    protected static int Active(string name) => Host.Objects.Count(go => go.name == name && go.activeInHierarchy);

    protected static string Output(Action action) {
        var before = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try {
            action();
        } finally {
            // Console.Out is restored in finally, so an action that throws doesn't leave later
            // tests writing into this buffer.
            Console.SetOut(before);
        }
        return text.ToString();
    }
}
