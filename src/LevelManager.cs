/*
 * On scene load, activates the current level's content by using the 1-based Preferences level as
 * an index into Levels, playerSpown and storyBoard. Time stays frozen while that storyboard is
 * shown, until closeObjective hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{

    public GameObject[] storyBoard;
    public Transform[] playerSpown;
    public Transform player;
    public List<GameObject> Levels = new List<GameObject>();

    private void Awake()
    {
        // Level 3 uses index 2 in all three arrays. A level above Levels.Count gets the last level
        // object with no spawn point or storyboard, and time keeps running.
        if (Preferences.Instance.Level <= Levels.Count)
        {
            Levels[Preferences.Instance.Level - 1].SetActive(true);
            player.position = playerSpown[Preferences.Instance.Level - 1].position;
            player.rotation = playerSpown[Preferences.Instance.Level - 1].rotation;
            storyBoard[Preferences.Instance.Level - 1].SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            Levels[Levels.Count - 1].SetActive(true);
        }
    }

    public void closeObjective()
    {
        StopAllCoroutines();
        storyBoard[Preferences.Instance.Level - 1].SetActive(false);
        Time.timeScale = 1;
    }

    public void showStory()
    {
        storyBoard[Preferences.Instance.Level - 1].SetActive(true);
    }
}
