/*
 * Checks the main menu scene. Each test opens it with Menu, which first stores a visit count and a
 * rated flag, then calls MainMenuUI methods as buttons would and compares the logged ad, store,
 * link and animation lines. ConsoliAds, GSF_InAppController and NPBinding here only log, so those
 * lines are all the tests can observe of them.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
    [Fact]
    public void MenuOpensWithAdsAndCountsTheVisit()
    {
        MainMenuUI menu = Menu(0, 0);
        Assert.True(menu.mainMenu.activeSelf);
        Assert.False(menu.levelSelection.activeSelf || menu.exitDial.activeSelf || menu.rateUsDial.activeSelf || menu.HelpScreen.activeSelf);
        Assert.EndsWith("Ads: hide banner\nAds: show banner 0\nAds: show interstitial 0\n", log.ToString());
        // A stored count of 0 reads 1 after one opening.
        Assert.Equal(1, Preferences.Instance.RateUs);
    }

    [Fact]
    public void RatePromptShowsEveryVisitUntilRatedThenEverySeventh()
    {
        // With isRate 0, a stored count of 8 shows the prompt; with isRate 1, a count of 14 shows
        // it and 15 does not.
        Assert.True(Menu(8, 0).rateUsDial.activeSelf);
        Assert.True(Menu(14, 1).rateUsDial.activeSelf);
        Assert.False(Menu(15, 1).rateUsDial.activeSelf);
    }

    [Fact]
    public void PlayShowsLevelSelectionAndCloseGoesBack()
    {
        MainMenuUI menu = Menu(0, 0);
        menu.Play();
        Assert.Equal((false, true, "Ads: show interstitial 1"), (menu.mainMenu.activeSelf, menu.levelSelection.activeSelf, LastLog));
        menu.CloseLevelSelection();
        Assert.Equal((true, false, "Ads: show interstitial 0"), (menu.mainMenu.activeSelf, menu.levelSelection.activeSelf, LastLog));
    }

    [Fact]
    public void EscapeOrExitShowsTheDialogNoHidesItYesQuits()
    {
        MainMenuUI menu = Menu(0, 0);
        // The key counts as held for one frame only, since Frame clears it.
        Input.held = KeyCode.Escape;
        Run(0.1f);
        Assert.True(menu.exitDial.activeSelf);
        menu.NoExit();
        Run(0.1f);
        Assert.False(menu.exitDial.activeSelf);
        menu.Exit();
        Assert.True(menu.exitDial.activeSelf);
        bool quit = false;
        // Application.Quit here only raises this event, so the test process keeps running.
        Application.quitting += () => quit = true;
        menu.YesExit();
        Assert.True(quit);
    }

    [Fact]
    public void RatingOpensTheLinkAndThePromptCloses()
    {
        // The link comes from ConsoliAds.RateUsURL, so the test does not fix the URL itself.
        string link = "OpenURL " + ConsoliAds.Instance.RateUsURL();
        Menu(0, 0).RateUs();
        Assert.Equal(1, Preferences.Instance.isRate);
        Assert.EndsWith(link + "\nNative review asked for\n", log.ToString());
        MainMenuUI menu = Menu(1, 0);
        menu.RateUsNow();
        Assert.Equal((1, false, link), (Preferences.Instance.isRate, menu.rateUsDial.activeSelf, LastLog));
        menu = Menu(1, 0);
        menu.RateUsLater();
        Assert.False(menu.rateUsDial.activeSelf);
    }

    [Fact]
    public void MoreFunOpensTheMoreGamesLink()
    {
        Menu(0, 0).MoreFun();
        Assert.Equal("OpenURL " + ConsoliAds.Instance.MoreFunURL(), LastLog);
    }

    [Fact]
    public void HelpShowsAndCloseHelpHidesWithBanner()
    {
        MainMenuUI menu = Menu(0, 0);
        menu.Help();
        Assert.True(menu.HelpScreen.activeSelf);
        menu.CloseHelp();
        Assert.Equal((false, "Ads: show banner 0"), (menu.HelpScreen.activeSelf, LastLog));
    }

    [Fact]
    public void RemoveAdsAndRestoreAreUnpaidSoAdsStay()
    {
        MainMenuUI menu = Menu(0, 0);
        menu.RemoveAds();
        menu.Restore();
        Assert.EndsWith("REMOVEADS not bought, unpaid\nStore: nothing to restore\n", log.ToString());
        Assert.False(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
    }

    [Fact]
    public void OpenAndClosePlayTheMenuAnimations()
    {
        MainMenuUI menu = Menu(0, 0);
        menu.Open();
        menu.Close();
        Assert.EndsWith("Animator plays MainMenu 1\nAnimator plays MainMenu 2\n", log.ToString());
    }

    [Fact]
    public void RemovedAdsStopEveryBannerAndInterstitial()
    {
        PlayerPrefs.SetInt("cts_unlock_remove_ads", 1);
        MainMenuUI menu = Menu(0, 0);
        menu.Play();
        menu.CloseLevelSelection();
        menu.CloseHelp();
        Level(1).OnGamePause();
        Run(1.5f);
        // The flag is cleared before the asserts so that a failing one cannot leave it set in the
        // prefs file, which outlives the test.
        PlayerPrefs.SetInt("cts_unlock_remove_ads", 0);
        Assert.Equal(0, Time.timeScale);
        // No banner or interstitial may be shown, either in the menu or in the paused level.
        Assert.DoesNotContain("Ads: show", log.ToString());
    }
}
