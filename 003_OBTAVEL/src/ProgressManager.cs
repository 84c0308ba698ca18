using UnityEngine;

public static class ProgressManager
{
    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static void NextLevel()
    {
        // A missing key starts at level 1 instead of incrementing from zero.
        if (!PlayerPrefs.HasKey("Level")){ 
            PlayerPrefs.SetInt("Level", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        }
        Save();
    }

    public static int GetLevel ()
    {
        // A first read stores and saves level 1, so later reads find the key.
        if (!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetInt("Level", 1);
            Save();
            return 1;
        }
        else return PlayerPrefs.GetInt("Level");
    }

    public static void SetLevel(int level)
    {
        // With no saved key the passed level is ignored and 1 is stored; the requested level only
        // applies once a key exists.
        if (!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetInt("Level", 1);
        }
        else PlayerPrefs.SetInt("Level", level);
        Save();
    }
}
