/*
 * Runs one gameplay scene. Start resets the shared GameManager flags, sets the level's time limit
 * and controls, and starts a one-second countdown; when it reaches zero, Update raises game over.
 * Pause, game over and level complete each show a dialog and disable the RadarSystem and the touch
 * controller. Each then waits briefly in scaled time before freezing time and audio and possibly
 * showing an interstitial. Resume undoes that and cancels any pending freeze, while replay, next
 * level and main menu load scenes, with Preferences carrying the level number across the reload.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameLogic : MonoBehaviour
{
    public GameObject pausedDial;
    public GameObject GameOverDial;
    public GameObject LevelCompleteDial;
    public GameObject nxtBtn;
    public GameObject loading;
    public GameObject touchController;
    public GameObject attackBtn;
    public GameObject enemyhealth;
    public GameObject helpScreen;

    public Text timerText;
    /// <summary>
    /// Seconds left in the level. Start sets it to 300 for levels 5 and 6 and to 200 otherwise, and
    /// timer counts it down to 0.
    /// </summary>
    int levelTime = 200;
    void Start()
    {
        // GameManager is a plain singleton that outlives scene reloads, so flags from an earlier
        // run, such as isGameOver still true after a replay, must be cleared here or game over and
        // completion would not fire again.
        GameManager.Instance.isAttack = false;
        GameManager.Instance.isEnemyAttack = false;
        GameManager.Instance.isGameOver = false;
        GameManager.Instance.isLevelComplete = false;
        GameManager.Instance.playerAttack = false;
        GameManager.Instance.timeStatus = false;
        helpScreen.SetActive(false);

        if (Preferences.Instance.Level == 5 || Preferences.Instance.Level == 6)
        {
            attackBtn.SetActive(true);
            enemyhealth.SetActive(true);
            levelTime = 300;
        }
        else
        { 
            attackBtn.SetActive(false);
            enemyhealth.SetActive(false);
            levelTime = 200;
        }
        FindObjectOfType<GameLogic>().GetComponent<RadarSystem>().enabled = true;
        touchController.SetActive(true);
        // Time stays frozen while LevelManager shows a storyboard.
        Time.timeScale = Preferences.Instance.Level <= FindObjectOfType<LevelManager>().Levels.Count ? 0 : 1;
        AudioListener.pause = false;
        // Ticks once a second after a one-second delay, so a 200-second level ends about 200 ticks
        // after Start.
        InvokeRepeating("timer", 1.0f, 1.0f);
        loading.SetActive(false);

        //Hide Banner When Gameplay Started
        ConsoliAds.Instance.HideBanner();
    }

    void timer()
    {
        if (levelTime > 0)
        {
            levelTime--;
            // Set only while seconds remain, so LevelScript cannot award completion before the
            // first tick or after the time has run out.
            GameManager.Instance.timeStatus = true;
        }
        // The count stops at 0 rather than going negative, and Update watches for that 0.
        timerText.text = levelTime.ToString();
    }

    void Update()
    {
        if (levelTime <= 0)
        {
            GameManager.Instance.timeStatus = false;
            // Without this guard, OnGameOver would run on every frame once the timer reaches 0.
            if (!GameManager.Instance.isGameOver)
            {
                OnGameOver();
                GameManager.Instance.isGameOver = true;
            }
        }
    }
    IEnumerator LateLevelComplete()
    {
        yield return new WaitForSeconds(3);
        OnLevelComplete();
    }

    #region Button Clicks

    public void OnGamePause()
    {
        pausedDial.SetActive(true);
        FindObjectOfType<GameLogic>().GetComponent<RadarSystem>().enabled = false;

        //New Logic for Touch Controller
        touchController.SetActive(false);

        // Pause waits 1 second before freezing, while game over and level complete wait 2.
        StartCoroutine(OnLateGamePause(1, 2));
    }


    public void OnGameOver()
    {
        GameManager.Instance.isGameOver = true;
        GameOverDial.SetActive(true);
        FindObjectOfType<GameLogic>().GetComponent<RadarSystem>().enabled = false;

        //New Logic for Touch Controller
        touchController.SetActive(false);

        StartCoroutine(OnLateGamePause(2, 2));
    }

    public void OnLevelComplete()
    {
        GameManager.Instance.isLevelComplete = true;
        FindObjectOfType<GameLogic>().GetComponent<RadarSystem>().enabled = false;

        //New Logic for Touch Controller
        touchController.SetActive(false);

        if (Preferences.Instance.Level == 6)
        {
            // Level 6 is the last level, so no next level is offered.
            nxtBtn.SetActive(false);
        }

        // Check for Level Unlocking 
        // Only beating the highest unlocked level unlocks another, and nothing unlocks past 6. For
        // example, Level 3 with LevelUnlock 3 gives 4, but replaying Level 2 leaves it at 3.
        if (Preferences.Instance.Level == Preferences.Instance.LevelUnlock && Preferences.Instance.Level < 6)
        {
            Preferences.Instance.LevelUnlock++;

        }
        LevelCompleteDial.SetActive(true);


        StartCoroutine(OnLateGamePause(2, 2));
    }

    public void OnGameResume()
    {
        FindObjectOfType<GameLogic>().GetComponent<RadarSystem>().enabled = true;

        //New Logic for Touch Controller
        touchController.SetActive(true);

        Debug.Log("On Game Resume Called !");
        Preferences.Instance.Reward = false;
        // Cancels an OnLateGamePause that is still waiting; otherwise it would set timeScale to 0
        // after the resume.
        StopAllCoroutines();
        pausedDial.SetActive(false);
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    public void OnGameReplay()
    {
        loading.SetActive(true);
        // Reloads the current scene, and LevelManager.Awake rebuilds it from
        // Preferences.Instance.Level.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void OnNextLevel()
    {
        loading.SetActive(true);
        // The saved level is advanced before the reload so that LevelManager.Awake activates the
        // next level object.
        Preferences.Instance.Level += 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenu()
    {
        loading.SetActive(true);
        Application.LoadLevel("MainMenu");

    }



    #endregion

    #region Late Call Methods

    /// <summary>
    /// delay is the wait in seconds before the freeze. The wait uses scaled time, so it must finish
    /// before timeScale is set to 0. sequence is passed straight to ShowInterstitial.
    /// </summary>
    IEnumerator OnLateGamePause(int delay, int sequence)
    {
        yield return new WaitForSeconds(delay);
        Time.timeScale = 0;
        AudioListener.pause = true;

        //New Interstitial Code
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads")) {
            ConsoliAds.Instance.ShowInterstitial(sequence);
        }
    }


    #endregion

    #region RewardVideos
    public void WatchVideo()
    {
        Debug.Log("Watch Video Called");
    }

    #endregion
    //Help Dial Functions
    public void showHelp()
    {
        helpScreen.SetActive(true);

    }

    public void hideHelp()
    {
        helpScreen.SetActive(false);

    }

}
