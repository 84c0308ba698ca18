/*
 * Pause UI for the daltonism scene, using slower 0.5 s slides. The button moves between x = 45 and
 * -45, and the panel between x = -45 and 45.
 */
using OBTAVEL;
using UnityEngine;

public class UIPauseDaltonism : MonoBehaviour
{
	public RectTransform         btnPause;
	public RectTransform         panelPause;

	public void BtnPause()
	{
		PauseManager.SetPause(true);
		UIController.instance.Move(btnPause, new Vector2(45, -45), 0.5f);
		UIController.instance.Move(panelPause, new Vector2(-45, 0), 0.5f);
	}

	public void BtnResume()
	{
		PauseManager.SetPause(false);
		UIController.instance.Move(btnPause, new Vector2(-45, -45), 0.5f);
		UIController.instance.Move(panelPause, new Vector2(45, 0), 0.5f);
	}
	
	public void BtnMainMenu()
	{
		UIController.instance.BackToMainMenu();
	}
}
