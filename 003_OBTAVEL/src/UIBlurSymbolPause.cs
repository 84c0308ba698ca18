/*
 * Pause menu buttons. Pause sets PauseManager and slides the pause button and panel through
 * UIController.Move; resume clears the pause and uses mirrored vectors. Main menu delegates to
 * UIController.
 */
using OBTAVEL;
using UnityEngine;

public class UIBlurSymbolPause : MonoBehaviour
{
    public RectTransform btnPause, panelPause;

    public void BtnPause()
    {
        PauseManager.SetPause(true);
        UIController.instance.Move(btnPause, new Vector2(-45, -45), 0.5f);
        UIController.instance.Move(panelPause, new Vector2(50, 0), 0.5f);
    }

    public void BtnResume()
    {
        PauseManager.SetPause(false);
        // These vectors mirror the ones in BtnPause, so the two buttons act as a pair.
        UIController.instance.Move(btnPause, new Vector2(45, -45), 0.5f);
        UIController.instance.Move(panelPause, new Vector2(-50, 0), 0.5f);
    }

    public void BtnMainMenu() => 
        UIController.instance.BackToMainMenu(); 
}
