// Does Unity's part: builds the two scenes in code, loads the main menu and plays typed commands.
using System;
using System.Linq;
using System.Numerics;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Build indexes follow the order added, MainMenu 0 and Game 1, which are the indexes Main and
    /// the tests load; each lambda runs again on every load and makes fresh objects.
    /// </summary>
    public static void AddScenes()
    {
        SceneManager.AddScene("MainMenu", () =>
        {
            // The Animator goes on the menu's own object, so a GetComponent call from MainMenuUI
            // finds it.
            Fill(new GameObject("MainMenuUI").AddComponent<MainMenuUI>()).gameObject.AddComponent<Animator>();
        });
        SceneManager.AddScene("Game", () =>
        {
            GameLogic logic = Fill(new GameObject("GameLogic").AddComponent<GameLogic>());
            logic.gameObject.AddComponent<RadarSystem>();
            logic.pausedDial.SetActive(false);
            logic.GameOverDial.SetActive(false);
            logic.LevelCompleteDial.SetActive(false);
            LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
            manager.player = new GameObject("player").transform;
            manager.playerSpown = new Transform[6];
            manager.storyBoard = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                GameObject level = new GameObject("Level" + (i + 1));
                // Levels start inactive and their targets are parented to them, so
                // FindGameObjectsWithTag, which checks activeInHierarchy, sees only the targets of
                // the level that is switched on.
                level.SetActive(false);
                manager.Levels.Add(level);
                for (int j = 0; j < 3; j++)
                {
                    GameObject target = new GameObject("target" + (i + 1) + j);
                    // Levels 1 to 4 (i is 0 to 3) get Fish and levels 5 and 6 get BigFish; each
                    // level has three targets.
                    target.tag = i < 4 ? "Fish" : "BigFish";
                    target.transform.parent = level.transform;
                }
                manager.playerSpown[i] = new GameObject("spawn" + (i + 1)).transform;
                manager.playerSpown[i].parent = manager.transform;
                // Spawn i sits at (10i, 0, 5i) with a yaw of 0.3i radians: spawn3 (i = 2) is at
                // (20, 0, 10) with yaw 0.6, so every spawn is distinct.
                manager.playerSpown[i].position = new Vector3(10 * i, 0, 5 * i);
                manager.playerSpown[i].rotation = Quaternion.CreateFromYawPitchRoll(0.3f * i, 0, 0);
                manager.storyBoard[i] = new GameObject("storyBoard" + (i + 1));
                manager.storyBoard[i].SetActive(false);
            }
            Fill(new GameObject("LevelScript").AddComponent<LevelScript>());
        });
    }

    // Gives each GameObject and Text field of the script a new object named after the field.
    static T Fill<T>(T script) where T : MonoBehaviour
    {
        // Only public instance fields declared on T itself are filled. A Text field gets the Text
        // component and any other field gets the GameObject, so a field of some other type makes
        // SetValue throw.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            GameObject made = new GameObject(field.Name);
            field.SetValue(script, field.FieldType == typeof(Text) ? made.AddComponent<Text>() : made);
        }
        return script;
    }

    static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        AddScenes();
        SceneManager.LoadScene(0);
        // Starting from an empty line makes the first pass a plain frame; ReadLine gives null at
        // the end of input, which ends the loop.
        string line = "";
        while (!quit && line != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case null:
                    // At launch, and on an empty line, only a frame runs.
                    break;
                case "click":
                    // As a Button's On Click does: the public method on the active component.
                    UnityEngine.Object script = UnityEngine.Object.FindObjectsOfType(typeof(Component))
                        .FirstOrDefault(c => c.GetType().Name == words[1]);
                    // script is the first component on an active object whose type name matches;
                    // GetMethod sees public methods only, and Invoke below passes no arguments.
                    MethodInfo method = script?.GetType().GetMethod(words[2]);
                    if (method == null)
                    {
                        goto default;
                    }
                    method.Invoke(script, null);
                    break;
                case "key":
                    // The key stays held only for the frame that follows, since Frame clears
                    // Input.held.
                    Input.held = Enum.Parse<KeyCode>(words[1]);
                    break;
                case "wait":
                    // Frames of 0.1 s, their count rounded half to even: wait 1.5 runs 15 frames
                    // and wait 0.25 runs 2. At timeScale 0 these frames pass no time to coroutines
                    // or invokes.
                    for (int i = 0; i < Math.Round(float.Parse(words[1]) * 10); i++)
                    {
                        PlayerLoop.Frame(0.1f);
                    }
                    break;
                case "kill":
                    // Switches off one target, a Fish if any is active and otherwise a BigFish;
                    // with none, nothing happens.
                    GameObject.FindGameObjectsWithTag("Fish").Concat(GameObject.FindGameObjectsWithTag("BigFish"))
                        .FirstOrDefault()?.SetActive(false);
                    break;
                case "level":
                    Preferences.Instance.Level = int.Parse(words[1]);
                    SceneManager.LoadScene(1);
                    break;
                default:
                    Console.WriteLine("Unknown command here: " + line);
                    break;
            }
            if (quit)
            {
                break;
            }
            PlayerLoop.Frame(0.1f);
            Scene scene = SceneManager.GetActiveScene();
            Console.WriteLine("[" + scene.name + "] timeScale " + Time.timeScale + ", pause " + AudioListener.pause
                + string.Concat(UnityEngine.Object.FindObjectsOfType(typeof(Text)).Select(o => ", " + o.name + " " + ((Text)o).text))
                + " | " + string.Join(" ", scene.GetRootGameObjects().Where(o => o.activeSelf).Select(o => o.name)));
            line = Console.ReadLine();
        }
    }
}
