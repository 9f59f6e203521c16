/*
 * Shared base for the scene tests: it registers the scenes once, sends each test's console output
 * to log, and offers helpers that load a scene, run 0.1 s frames and switch targets off. Test
 * parallelization is turned off because the scenes, Console, Time and PlayerPrefs are static
 * state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scenes in the Unity stand-in, runs frames of 0.1 s and keeps what is logged.
public abstract class SceneTest
{
    /// <summary>
    /// Runs once per process; a second AddScenes would append the scenes again at indexes 2 and 3.
    /// </summary>
    static SceneTest()
    {
        Program.AddScenes();
    }

    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        // xUnit makes a new instance for each test, so log holds only this test's output.
        Console.SetOut(log);
        PlayerPrefs.SetInt("cts_unlock_remove_ads", 0);
    }

    protected string LastLog
    {
        // Trim drops the final newline, so this gives the last logged line.
        get { return log.ToString().Trim().Split('\n')[^1]; }
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 10); i++)
        {
            PlayerLoop.Frame(0.1f);
        }
    }

    protected static MainMenuUI Menu(int visits, int rated)
    {
        Preferences.Instance.RateUs = visits;
        Preferences.Instance.isRate = rated;
        SceneManager.LoadScene(0);
        Run(0.1f);
        return UnityEngine.Object.FindObjectOfType<MainMenuUI>();
    }

    protected static GameLogic Level(int level, bool storyShown = false)
    {
        Preferences.Instance.Level = level;
        SceneManager.LoadScene(1);
        // One frame runs so that Start is called before the test looks at the scene.
        Run(0.1f);
        if (!storyShown)
        {
            UnityEngine.Object.FindObjectOfType<LevelManager>().closeObjective();
        }
        return UnityEngine.Object.FindObjectOfType<GameLogic>();
    }

    protected static void KillAll(string tag)
    {
        foreach (GameObject target in GameObject.FindGameObjectsWithTag(tag))
        {
            target.SetActive(false);
        }
    }

    // Whether the radar and the touch control are on.
    protected static (bool, bool) Controls(GameLogic logic)
    {
        return (logic.GetComponent<RadarSystem>().enabled, logic.touchController.activeSelf);
    }
}
