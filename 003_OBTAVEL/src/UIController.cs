/*
 * Persistent singleton with DOTween-based scale and move helpers and an isPause flag that pause
 * screens write. It survives scene loads, and each Awake overwrites the static instance reference.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
public class UIController : MonoBehaviour
{
    public static UIController instance;
    public bool isPause;
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    public void Scale(RectTransform rect,float scale,float time)
    {
        // SetUpdate(true) runs the tween on unscaled time, so it still animates while
        // Time.timeScale is 0.
        rect.DOScale(scale, time).SetUpdate(true).SetEase(Ease.OutQuint);
    }

    public void Move(RectTransform rect, Vector2 pos,float time)
    {
        rect.DOAnchorPos(pos, time).SetUpdate(true);
    }

    /// <summary>
    /// Clears the pause state and restores normal time before switching scenes, so the main menu
    /// does not open frozen.
    /// </summary>
    public void BackToMainMenu()
    {
        PauseManager.SetPause(false);
        Time.timeScale = 1;
        SceneLoader.SwitchToScene(Scenes.MainMenu);
    }

    [ContextMenu("ClearPlayerPrefs")]
    private void ClearPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("PlayerPrefs are cleared");
    }
}
