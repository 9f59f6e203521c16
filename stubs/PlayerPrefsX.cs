// Stand-in for PlayerPrefsX, a PlayerPrefs helper script: a bool is kept as the int 1.
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }
}
