/*
 * Pause UI for the cabinet scene. PauseManager toggles the pause while UIController slides the
 * button between x = 45 and -45 and the panel between y = -45 and 45 over 0.25 s.
 */
using OBTAVEL;
using UnityEngine;

public class UIPauseOculistCabinet : MonoBehaviour
{
	public RectTransform         btnPause;
	public RectTransform         panelPause;

	public void BtnPause()
	{
		PauseManager.SetPause(true);
		UIController.instance.Move(btnPause, new Vector2(45, -45), 0.25f);
		UIController.instance.Move(panelPause, new Vector2(0, -45), 0.25f);
	}

	public void BtnResume()
	{
		PauseManager.SetPause(false);
		UIController.instance.Move(btnPause, new Vector2(-45, -45), 0.25f);
		UIController.instance.Move(panelPause, new Vector2(0, 45), 0.25f);
	}
	
	public void BtnMainMenu()
	{
		UIController.instance.BackToMainMenu();
	}
}
