/*
 * Pause UI for the waiting room, tweening the button and panel with DOTween directly.
 * SetUpdate(true) keeps these tweens on unscaled time, so they still play if the time scale is
 * zero.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;

public class UIPauseWaitingRoom : MonoBehaviour
{
	public RectTransform         btnPause;
	public RectTransform         panelPause;

	public void BtnPause()
	{
		PauseManager.SetPause(true);
		btnPause.DOAnchorPos(new Vector2(45, -45), 0.25f).SetUpdate(true);
		panelPause.DOAnchorPos(new Vector2(0, -45), 0.25f).SetUpdate(true);
	}

	public void BtnResume()
	{
		PauseManager.SetPause(false);
		btnPause.DOAnchorPos(new Vector2(-45, -45), 0.25f).SetUpdate(true);
		panelPause.DOAnchorPos(new Vector2(0, 45), 0.25f).SetUpdate(true);
	}
	
	public void BtnMainMenu()
	{
		// Resets the time scale directly, rather than through PauseManager, before the main menu
		// loads.
		Time.timeScale = 1;
		SceneLoader.SwitchToScene(Scenes.MainMenu, OBTAVEL.SceneManagement.TransitionMethod.CrossFade);
	}
}
