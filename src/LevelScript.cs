/*
 * Checks every frame whether the current level's targets are gone and, if so, completes the level
 * after a delay. Levels 1 to 4 count objects tagged Fish, levels 5 and 6 count BigFish, and the
 * remaining count is shown in enemyText. Any other level number matches no case, so nothing is
 * checked. Completion also needs GameManager.timeStatus, so it can only happen while the countdown
 * is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelScript : MonoBehaviour
{
    GameObject[] enemies;
    int count;
    bool isCompleting;
    public Text enemyText;
    void Update()
    {

        switch (Preferences.Instance.Level)
        {
            case 1:
                enemies = GameObject.FindGameObjectsWithTag("Fish");
                enemyText.text = enemies.Length.ToString();
                // This condition stays true on every later frame, so StartCoroutine is called
                // again and again; the isCompleting guard in LateLevelComplete lets only the first
                // call through.
                if (enemies.Length <= 0 && GameManager.Instance.timeStatus) 
                {
                    StartCoroutine(LateLevelComplete());
                }
                break;
            case 2:
                enemies = GameObject.FindGameObjectsWithTag("Fish");
                enemyText.text = enemies.Length.ToString();
                if (enemies.Length <= 0 && GameManager.Instance.timeStatus)
                {
                    StartCoroutine(LateLevelComplete());
                }
                break;
            case 3:
                enemies = GameObject.FindGameObjectsWithTag("Fish");
                enemyText.text = enemies.Length.ToString();
                if (enemies.Length <= 0 && GameManager.Instance.timeStatus)
                {
                    StartCoroutine(LateLevelComplete());
                }
                break;
            case 4:
                enemies = GameObject.FindGameObjectsWithTag("Fish");
                enemyText.text = enemies.Length.ToString();
                if (enemies.Length <= 0 && GameManager.Instance.timeStatus)
                {
                    StartCoroutine(LateLevelComplete());
                }
                break;
            case 5:
                enemies = GameObject.FindGameObjectsWithTag("BigFish");
                enemyText.text = enemies.Length.ToString();
                if (enemies.Length <= 0 && GameManager.Instance.timeStatus)
                {
                    StartCoroutine(LateLevelComplete());
                }
                break;
            case 6:
                enemies = GameObject.FindGameObjectsWithTag("BigFish");
                enemyText.text = enemies.Length.ToString();
                if (enemies.Length <= 0 && GameManager.Instance.timeStatus)
                {
                    StartCoroutine(LateLevelComplete());
                }
                break;
        }
    }
    /// <summary>
    /// This waits 3 seconds in scaled time before showing the level-complete dialog, once.
    /// </summary>
    IEnumerator LateLevelComplete()
    {
        if (isCompleting)
        {
            yield break;
        }
        // Set before the wait so that calls on the following frames exit at once. It is never
        // cleared, because a scene reload creates a new instance.
        isCompleting = true;
        // The wait is in scaled time, so it stalls while timeScale is 0, for example while the
        // game is paused.
        yield return new WaitForSeconds(3);
        FindObjectOfType<GameLogic>().OnLevelComplete();
    }
}
