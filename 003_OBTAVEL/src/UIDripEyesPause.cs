/*
 * Drives the pause UI of the drip-eyes scene. Pausing and resuming go through PauseManager and
 * slide the pause button and panel via UIController. They also slide whichever tool panels are in
 * play: ControllerDripEye.instance.isCotton chooses the cotton buds alone, or aerosol and reagent
 * together. Tool tweens use SetUpdate(true), so they run on unscaled time and still play if the
 * time scale is zero.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;

public class UIDripEyesPause : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so if several copies exist, the last one to wake is the one reachable
	/// here.
	/// </summary>
	public static UIDripEyesPause				instance;

	public RectTransform						btnPause;
	public RectTransform						panelPause;

	public GameObject 							panelAerosol;
	public GameObject 							panelReagent;
	public GameObject 							panelCottonBuds;
	
	void Awake()
	{	
		instance = this;
	}

	public void BtnPause()
	{
		PauseManager.SetPause(true);
		UIController.instance.Move(btnPause, new Vector2(50, -50), 0.25f);
		UIController.instance.Move(panelPause, new Vector2(-50, 0), 0.25f);

		if (ControllerDripEye.instance.isCotton)
		{
			if (panelCottonBuds != null)
			{
				// World-space X, not anchored: cotton buds slide to x = -4 over 1 s on pause and
				// back to x = 0 on resume.
				panelCottonBuds.transform.DOMoveX(-4, 1).SetUpdate(true);
				AudioController.PlaySound("Poyavlen breketov", StreamGroup.FX, 1, false);
			}
		}
		else
		{
			if (panelAerosol != null)
			{
				panelAerosol.transform.DOMoveX(-3, 1).SetUpdate(true);
			}
			if (panelReagent != null)
			{
				panelReagent.transform.DOMoveX(-3, 1).SetUpdate(true);
			}
		}
	}
	public void BtnResume()
	{
		PauseManager.SetPause(false);
		UIController.instance.Move(btnPause, new Vector2(-50, -50), 0.25f);
		UIController.instance.Move(panelPause, new Vector2(50, 0), 0.25f);
		

		if (ControllerDripEye.instance.isCotton)
		{
			if (panelCottonBuds != null)
				panelCottonBuds.transform.DOMoveX(0, 1).SetUpdate(true);
			
		}
		else
		{
			if (panelAerosol != null)
			{
				// Resume target for both aerosol and reagent; BtnPause sends them to x = -3.
				panelAerosol.transform.DOMoveX(-0.2666664f, 1).SetUpdate(true);
				
			}
			if (panelReagent != null)
			{
				panelReagent.transform.DOMoveX(-0.2666664f, 1).SetUpdate(true);
			}
		}
	}
	
	public void BtnMainMenu()
	{
		UIController.instance.BackToMainMenu();
	}

	/// <summary>
	/// Unlike BtnPause, this has no null check, so panelCottonBuds must be assigned before this or
	/// CottonBudsShow is called.
	/// </summary>
	public void CottonBudsHide()
	{
		panelCottonBuds.transform.DOMoveX(-4, 1).SetUpdate(true);
	}

	public void CottonBudsShow()
	{
		panelCottonBuds.transform.DOMoveX(0, 1).SetUpdate(true);
	}
}
