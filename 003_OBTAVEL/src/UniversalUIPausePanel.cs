/*
 * Pause panel whose main-menu action clears the pause through PauseManager before cross-fading to
 * the main menu.
 */
using OBTAVEL;
using System.Collections.Generic;
using UnityEngine;

public class UniversalUIPausePanel : MonoBehaviour
{
	[SerializeField]
	private GameObject _fader = null;
	[SerializeField]
	private List<MovableUIElement> _movableUIElements = null;
    
	public void GoToMainMenu()
	{
		PauseManager.SetPause(false);
		SceneLoader.SwitchToScene(Scenes.MainMenu, OBTAVEL.SceneManagement.TransitionMethod.CrossFade);
	}
}
