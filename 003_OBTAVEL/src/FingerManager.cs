using UnityEngine;

/// <summary>
/// Keeps the tutorial finger of the current scene: a hidden object that FingerTutorials show and
/// move.
/// </summary>
public static class FingerManager
{
    private static GameObject finger;

    public static GameObject Finger
    {
        get
        {
            Init();
            return finger;
        }
    }

    public static void Init()
    {
        if (!finger)
        {
            finger = new GameObject("Finger", typeof(SpriteRenderer));
            finger.SetActive(false);
        }
    }
}
