using UnityEngine;

/// <summary>
/// Holds the chosen difficulty for the lens round; instance is only set in Start, so Awake code
/// elsewhere sees it null.
/// </summary>
public class DifficultyController : MonoBehaviour {

    /// <summary>
    /// The difficulty values by name: Easy is 1 (taps), Medium is 2 (drags).
    /// </summary>
    public enum DifficultyMode { Easy = 1, Medium = 2 }

    public static DifficultyController instance;
    public int difficulty;

    void Start () {
        instance = this;
    }

    public void SetDifficulty(int difficultyTmp)
    {
        difficulty = difficultyTmp;
    }

}
