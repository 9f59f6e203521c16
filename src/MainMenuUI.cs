/*
 * Drives the main menu scene. Start shows the main panel, decides from saved counters whether to
 * show the rate prompt, and shows banner and interstitial ads unless the remove-ads flag is set.
 * The button handlers switch between the main panel, level selection, help, exit and rate dialogs,
 * open store links, and start an in-app purchase or a restore. isMainMenuEnable records whether a
 * dialog is covering the main panel.
 */
using UnityEngine;

public class MainMenuUI : MonoBehaviour
{

    public GameObject mainMenu;
    public GameObject levelSelection;
    public GameObject exitDial;
    public GameObject rateUsDial;
    public GameObject HelpScreen;

    bool isMainMenuEnable;

    void Start()
    {
        mainMenu.SetActive(true);
        levelSelection.SetActive(false);
        exitDial.SetActive(false);
        rateUsDial.SetActive(false);
        HelpScreen.SetActive(false);
        isMainMenuEnable = true;
        // Gameplay can leave time and audio paused when it returns here, so both are restored.
        Time.timeScale = 1;
        AudioListener.pause = false;
        // RateUs counts menu visits and is incremented at the end of Start. On the first visit (0)
        // the prompt stays hidden. Once isRate is 1, it returns only on every seventh visit, for
        // example at 7 or 14; otherwise it shows on every visit.
        if (Preferences.Instance.RateUs == 0)
        {
            rateUsDial.SetActive(false);
        }
        else if (Preferences.Instance.isRate == 1)
        {
            if (Preferences.Instance.RateUs % 7 == 0)
            {
                rateUsDial.SetActive(true);
                isMainMenuEnable = false;
            }
            else {
                rateUsDial.SetActive(false);

            }
        }
        else
        {
            rateUsDial.SetActive(true);
            isMainMenuEnable = false;
        }
        //Hide the Banner
        ConsoliAds.Instance.HideBanner();

        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowBanner(0);
            ConsoliAds.Instance.ShowInterstitial(0);
        }
        Preferences.Instance.RateUs++;

    }
    void Update()
    {
        // GetKey is true on every frame the key is held, so the exit dialog is reactivated on each
        // of those frames.
        if (Input.GetKey(KeyCode.Escape))
        {
            exitDial.SetActive(true);
            isMainMenuEnable = false;
        }
    }


    public void Play()
    {
        mainMenu.SetActive(false);
        levelSelection.SetActive(true);

        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
    }
    public void MoreFun()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    public void RateUs()
    {
        // Marks the user as having rated, which limits the Start prompt to every seventh visit.
        Preferences.Instance.isRate = 1;
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        NPBinding.Utility.RateMyApp.AskForReviewNow();
    }

    public void Help()
    {

        HelpScreen.SetActive(true);
    }

    public void CloseHelp()
    {

        HelpScreen.SetActive(false);
        isMainMenuEnable = true;

        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads")) {
            ConsoliAds.Instance.ShowBanner(0);
        }

        
    }

    public void Exit()
    {
        exitDial.SetActive(true);

    }

    public void CloseLevelSelection()
    {
        mainMenu.SetActive(true);
        levelSelection.SetActive(false);

        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowInterstitial(0);
        }
    }

    public void NoExit()
    {
        exitDial.SetActive(false);
        isMainMenuEnable = true;
    }

    public void YesExit()
    {
        Application.Quit();
    }


    public void RateUsNow()
    {
        Preferences.Instance.isRate = 1;

        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        rateUsDial.SetActive(false);
        isMainMenuEnable = true;
    }

    public void RateUsLater()
    {
        rateUsDial.SetActive(false);
        isMainMenuEnable = true;
    }

   

    //Remove Ads Methods
    public void RemoveAds()
    {
        // Buys the REMOVEADS product through the in-app controller; the ad checks in this class
        // read the cts_unlock_remove_ads flag.
        GSF_InAppController.Instance.BuyInAppProduct((int)GSF_InApps.REMOVEADS);
    }

    public void Restore()
    {
        GSF_InAppController.Instance.RestorePurchases();
    }

    public void Open()
    {
        Debug.Log("Inside Open");
        gameObject.GetComponent<Animator>().Play("MainMenu 1");

    }

    public void Close()
    {

        gameObject.GetComponent<Animator>().Play("MainMenu 2");

    }

}
