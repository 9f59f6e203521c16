using UnityEngine;

/// <summary>
/// Like GameManager, but its values are kept in PlayerPrefs, so they hold across loads and runs.
/// </summary>
public class Preferences
{

    private static Preferences instance;

    private Preferences() { }
    public static Preferences Instance
    {

        get
        {
            if (instance == null)
            {
                instance = new Preferences();
            }
            return instance;
        }

    }

    // Level is the 1-based level being played, LevelUnlock the highest unlocked level.
    public int Level
    {
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    public int LevelUnlock
    {
        get { return PlayerPrefs.GetInt("LevelUnlock", 1); }
        set { PlayerPrefs.SetInt("LevelUnlock", value); }
    }

    // RateUs counts the main menu visits; isRate is 1 once the player has rated.
    public int RateUs
    {
        get { return PlayerPrefs.GetInt("RateUs"); }
        set { PlayerPrefs.SetInt("RateUs", value); }
    }

    public int isRate
    {
        get { return PlayerPrefs.GetInt("isRate"); }
        set { PlayerPrefs.SetInt("isRate", value); }
    }

    public bool Reward
    {
        get { return PlayerPrefs.GetInt("Reward") == 1; }
        set { PlayerPrefs.SetInt("Reward", value ? 1 : 0); }
    }
}
