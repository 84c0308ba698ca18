using UnityEngine;

/// <summary>
/// Holds the chosen difficulty for the lens round; instance is only set in Start, so Awake code
/// elsewhere sees it null.
/// </summary>
public class DifficultyController : MonoBehaviour {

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
