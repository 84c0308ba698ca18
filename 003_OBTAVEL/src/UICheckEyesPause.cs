/*
 * Handlers for the pause, resume and main-menu buttons. Pausing slides the pause panel and the
 * pause button to new anchored positions through the shared UIController and sets its isPause
 * flag; resuming reverses both.
 */
using OBTAVEL;
using UnityEngine;

public class UICheckEyesPause : MonoBehaviour
{
    public RectTransform panelPause;
    public RectTransform btnPause;

    public void BtnPause()
    {
        PauseManager.SetPause(true);
        // Each slide takes 0.25 seconds: the panel goes to x = -50 on pause and back to x = 50 on
        // resume.
        UIController.instance.Move(panelPause, new Vector2(-50, 0), 0.25f);
        UIController.instance.Move(btnPause, new Vector2(850, -50), 0.25f);
        UIController.instance.isPause = true;
    }

    public void BtnResume()
    {
        PauseManager.SetPause(false);
        UIController.instance.Move(panelPause, new Vector2(50, 0), 0.25f);
        UIController.instance.Move(btnPause, new Vector2(750, -50), 0.25f);
        UIController.instance.isPause = false;
    }


    public void BtnMainMenu()
    {
        SceneLoader.SwitchToScene(Scenes.MainMenu);
        Time.timeScale = 1;
    }
}
