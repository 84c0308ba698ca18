/*
 * Pause UI for the contact-lens choice scene. The blocker is enabled and time paused before the
 * button and panel slide via UIController, and resume undoes both in the same order.
 */
using OBTAVEL;
using UnityEngine;

public class UIPauseChooiceContactLense : MonoBehaviour
{
	public RectTransform         btnPause;
	public RectTransform         panelPause;
	[SerializeField] 
	private GameObject           _panelBlocker;

	public void BtnPause()
	{
		_panelBlocker.gameObject.SetActive(true);
		PauseManager.SetPause(true);
		UIController.instance.Move(btnPause, new Vector2(100, 50), 0.25f);
		UIController.instance.Move(panelPause, new Vector2(0, 60), 0.25f);
	}

	public void BtnResume()
	{
		_panelBlocker.gameObject.SetActive(false);
		PauseManager.SetPause(false);
		UIController.instance.Move(btnPause, new Vector2(-50, 50), 0.25f);
		UIController.instance.Move(panelPause, new Vector2(130, 60), 0.25f);
	}
	
	public void BtnMainMenu()
	{
		UIController.instance.BackToMainMenu();
	}
}
