/*
 * Checks the Game scene through SceneTest. Each test stores a level number, loads the scene with
 * Level, advances 0.1 s frames with Run, switches targets off with KillAll and calls GameLogic and
 * LevelManager methods directly, as buttons would. Expectations are read from active flags, Text
 * contents, Time.timeScale, AudioListener.pause, Preferences and the last logged line. Preferences
 * live in PlayerPrefs, which persist between tests, so a test sets the values it depends on, such
 * as LevelUnlock, before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void LevelStartsAtItsSpawnWithItsStoryboardAndFreshFlags()
    {
        // Both flags are set beforehand so the assertions below can show that loading a level
        // clears them.
        GameManager.Instance.isGameOver = true;
        GameManager.Instance.isLevelComplete = true;
        // storyShown leaves the storyboard open; level 2 is index 1 in every array.
        GameLogic logic = Level(2, true);
        LevelManager manager = Object.FindObjectOfType<LevelManager>();
        Assert.Equal(new[] { false, true, false, false, false, false }, manager.Levels.ConvertAll(l => l.activeSelf));
        Assert.Equal((manager.playerSpown[1].position, manager.playerSpown[1].rotation), (manager.player.position, manager.player.rotation));
        Assert.True(manager.storyBoard[1].activeSelf);
        Assert.False(GameManager.Instance.isGameOver || GameManager.Instance.isLevelComplete);
        Assert.Equal((true, true), Controls(logic));
        Assert.False(logic.loading.activeSelf || logic.helpScreen.activeSelf);
        Assert.Equal("Ads: hide banner", LastLog);
    }

    [Fact]
    public void BossLevelsGetAttackHealthThreeHundredSecondsAndBigFish()
    {
        foreach (int level in new[] { 4, 5 })
        {
            GameLogic logic = Level(level);
            // After a second of play the timer must read 199 on level 4 and 299 on level 5, one
            // less than 200 and 300.
            Run(1);
            bool boss = level == 5;
            Assert.Equal((boss, boss), (logic.attackBtn.activeSelf, logic.enemyhealth.activeSelf));
            Assert.Equal(boss ? "299" : "199", logic.timerText.text);
            // Targets of an inactive level are never found by tag, so killing the other tag
            // switches nothing off, and the count must still be the level's three targets.
            KillAll(boss ? "Fish" : "BigFish");
            Run(0.1f);
            Assert.Equal("3", Object.FindObjectOfType<LevelScript>().enemyText.text);
        }
    }

    [Fact]
    public void LevelAboveSixFallsBackToTheLastLevelObject()
    {
        // Level 7 has no object of its own, so the sixth is expected instead, with no storyboard
        // shown.
        Level(7, true);
        LevelManager manager = Object.FindObjectOfType<LevelManager>();
        Assert.Equal(new[] { false, false, false, false, false, true }, manager.Levels.ConvertAll(l => l.activeSelf));
        Assert.DoesNotContain(manager.storyBoard, s => s.activeSelf);
    }

    [Fact]
    public void StoryboardClosesAndShowsAgain()
    {
        Level(1, true);
        LevelManager manager = Object.FindObjectOfType<LevelManager>();
        Assert.Equal(0, Time.timeScale);
        manager.closeObjective();
        Assert.Equal((false, 1f), (manager.storyBoard[0].activeSelf, Time.timeScale));
        manager.showStory();
        Assert.True(manager.storyBoard[0].activeSelf);
    }

    [Fact]
    public void CountdownEndsInGameOverThenFreezes()
    {
        GameLogic logic = Level(1);
        // 200 seconds is 2000 frames. The timer reaches 0 and the game-over dialog shows while
        // timeScale is still 1; two seconds later the game freezes.
        Run(200);
        Assert.Equal("0", logic.timerText.text);
        Assert.Equal((true, 1f), (logic.GameOverDial.activeSelf, Time.timeScale));
        Assert.Equal((false, false), Controls(logic));
        Run(2);
        Assert.Equal((0f, true, "Ads: show interstitial 2"), (Time.timeScale, AudioListener.pause, LastLog));
    }

    [Fact]
    public void ClearedLevelCompletesUnlocksTheNextAndFreezes()
    {
        Preferences.Instance.LevelUnlock = 1;
        GameLogic logic = Level(1);
        Text count = Object.FindObjectOfType<LevelScript>().enemyText;
        Assert.Equal("3", count.text);
        KillAll("Fish");
        // Completion is expected within 4.5 s of the kill; the empty-level test below expects none
        // 3.5 s after an immediate kill.
        Run(4.5f);
        Assert.Equal("0", count.text);
        Assert.True(logic.LevelCompleteDial.activeSelf && logic.nxtBtn.activeSelf);
        Assert.Equal(2, Preferences.Instance.LevelUnlock);
        Assert.Equal((false, false), Controls(logic));
        Run(2);
        Assert.Equal((0f, "Ads: show interstitial 2"), (Time.timeScale, LastLog));
        // After resuming, five more seconds must not freeze the completed level again.
        logic.OnGameResume();
        Run(5);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void OnlyTheHighestUnlockedLevelBelowSixUnlocksAnother()
    {
        // Each tuple is the level, the stored unlock and the expected unlock. Level 2 with 4
        // unlocked leaves 4, and level 6 with 6 unlocked leaves 6, with no next button on level 6.
        foreach ((int level, int unlock, int after) in new[] { (2, 4, 4), (6, 6, 6) })
        {
            Preferences.Instance.LevelUnlock = unlock;
            GameLogic logic = Level(level);
            KillAll(level < 5 ? "Fish" : "BigFish");
            Run(4.5f);
            Assert.Equal(after, Preferences.Instance.LevelUnlock);
            Assert.Equal(level != 6, logic.nxtBtn.activeSelf);
        }
    }

    [Fact]
    public void EmptyLevelWaitsForTheFirstSecondAndNeverCompletesAfterTimeRunsOut()
    {
        GameLogic logic = Level(1);
        KillAll("Fish");
        Run(3.5f);
        Assert.False(logic.LevelCompleteDial.activeSelf);
        logic = Level(2);
        Run(200);
        KillAll("Fish");
        logic.OnGameResume();
        Run(5);
        Assert.False(logic.LevelCompleteDial.activeSelf);
    }

    [Fact]
    public void PauseFreezesAfterASecondAndResumeRunsAgain()
    {
        // Reward is set so that the resume below can be seen clearing it.
        Preferences.Instance.Reward = true;
        GameLogic logic = Level(1);
        logic.OnGamePause();
        Assert.True(logic.pausedDial.activeSelf);
        Assert.Equal((false, false), Controls(logic));
        Run(1);
        Assert.Equal((0f, true, "Ads: show interstitial 2"), (Time.timeScale, AudioListener.pause, LastLog));
        logic.OnGameResume();
        Assert.False(logic.pausedDial.activeSelf || Preferences.Instance.Reward);
        Assert.Equal((true, true), Controls(logic));
        Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
    }

    [Fact]
    public void ResumeWithinTheFirstSecondCancelsTheFreeze()
    {
        GameLogic logic = Level(1);
        logic.OnGamePause();
        // Resuming at 0.5 s, before the one-second freeze, must cancel the freeze entirely.
        Run(0.5f);
        logic.OnGameResume();
        Run(1);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Ads: show interstitial", log.ToString());
    }

    [Fact]
    public void ReplayNextLevelAndMainMenuShowLoadingAndLoad()
    {
        GameLogic logic = Level(2);
        logic.OnGameReplay();
        Assert.True(logic.loading.activeSelf);
        // The left argument is read before the assignment, so this compares the old GameLogic with
        // the one in the reloaded scene.
        Assert.NotSame(logic, logic = Object.FindObjectOfType<GameLogic>());
        Assert.Equal(2, Preferences.Instance.Level);
        logic.OnNextLevel();
        Assert.True(logic.loading.activeSelf && Object.FindObjectOfType<LevelManager>().Levels[2].activeSelf);
        Assert.Equal(3, Preferences.Instance.Level);
        logic = Object.FindObjectOfType<GameLogic>();
        logic.MainMenu();
        Assert.True(logic.loading.activeSelf);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HelpShowsAndHides()
    {
        GameLogic logic = Level(1);
        logic.showHelp();
        Assert.True(logic.helpScreen.activeSelf);
        logic.hideHelp();
        Assert.False(logic.helpScreen.activeSelf);
    }

    [Fact]
    public void WatchVideoLogs()
    {
        Level(1).WatchVideo();
        Assert.Equal("Watch Video Called", LastLog);
    }
}
