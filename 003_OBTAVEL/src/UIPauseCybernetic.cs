/*
 * Pause UI for the cybernetic-eye scene. Pause and resume toggle PauseManager and, over 0.25 s,
 * slide the button between x = 30 and -30 and the panel between y = -45 and 45.
 */
using OBTAVEL;
using UnityEngine;

public class UIPauseCybernetic : MonoBehaviour
{
	public RectTransform         btnPause;
	public RectTransform         panelPause;

	public void BtnPause()
	{
		PauseManager.SetPause(true);
		UIController.instance.Move(btnPause, new Vector2(30, -30), 0.25f);
		UIController.instance.Move(panelPause, new Vector2(0, -45), 0.25f);
	}

	public void BtnResume()
	{
		PauseManager.SetPause(false);
		UIController.instance.Move(btnPause, new Vector2(-30, -30), 0.25f);
		UIController.instance.Move(panelPause, new Vector2(0, 45), 0.25f);
	}
	
	public void BtnMainMenu()
	{
		UIController.instance.BackToMainMenu();
	}
}
