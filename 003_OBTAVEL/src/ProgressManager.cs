/*
 * Stores the current level number in PlayerPrefs under "Level", treats a missing key as level 1,
 * and saves after each write.
 */
using UnityEngine;

public static class ProgressManager
{
    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static void NextLevel()
    {
        // The first NextLevel call with no saved key stores 1, not 2; after that, for example, 3
        // becomes 4.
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
        // Reading also writes and saves the default of 1, so the key exists afterwards.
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
        // The passed level is stored whether or not a key was saved before.
        if (!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetInt("Level", level);
        }
        else PlayerPrefs.SetInt("Level", level);
        Save();
    }
}
