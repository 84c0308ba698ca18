/*
 * Pause UI for the eye-dilator scene, with every target position and the tween duration set in the
 * Inspector rather than hard-coded. Pausing shows the touch blocker, pauses through PauseManager,
 * hides the button and shows the panel; resuming reverses each of these steps.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;

public class UIEyesDilatorPause : MonoBehaviour
{
	[SerializeField]
	private GameObject _touchBlocker;

	[SerializeField]
	private float _pauseDuration = 0;
	
	[HeaderAttribute("PauseButton")]
	[SerializeField]
	private RectTransform _pauseButton = null;
	[SerializeField]
	private Vector2 _pauseButtonShownAnchoredPos = Vector2.zero;
	[SerializeField]
	private Vector2 _pauseButtonHiddenAnchoredPos = Vector2.zero;

	[HeaderAttribute("PausePanel")][SerializeField]
	private RectTransform _pausePanel = null;
	[SerializeField]
	private Vector2 _pausePanelShownAnchoredPos = Vector2.zero;
	[SerializeField]
	private Vector2 _pausePanelHiddenAnchoredPos = Vector2.zero;

	public void BtnPause()
	{
		// Enabled first in BtnPause and disabled first in BtnResume, so the blocker is active
		// exactly between the two calls.
		_touchBlocker.SetActive(true);
		PauseManager.SetPause(true);
		_pauseButton.DOAnchorPos(_pauseButtonHiddenAnchoredPos, _pauseDuration);
		_pausePanel.DOAnchorPos(_pausePanelShownAnchoredPos, _pauseDuration);
	}

	public void BtnResume()
	{
		_touchBlocker.SetActive(false);
		PauseManager.SetPause(false);
		_pauseButton.DOAnchorPos(_pauseButtonShownAnchoredPos, _pauseDuration);
		_pausePanel.DOAnchorPos(_pausePanelHiddenAnchoredPos, _pauseDuration);
		// These rects were also given tweens just above, so both go to the same set positions.
		UIController.instance.Move(_pauseButton, _pauseButtonShownAnchoredPos, 0.25f);
		UIController.instance.Move(_pausePanel, _pausePanelHiddenAnchoredPos, 0.25f);
	}
	
	public void BtnMainMenu()
	{
		// Restores the time scale directly, not through PauseManager, before leaving for the main
		// menu.
		Time.timeScale = 1;
		SceneLoader.SwitchToScene(Scenes.MainMenu, OBTAVEL.SceneManagement.TransitionMethod.CrossFade);
	}
}
