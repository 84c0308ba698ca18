/*
 * Shows and hides the lens-unlock panels and records purchases. BtnLock slides the star and lens
 * panels aside and raises one of two unlock panels by name. Buying writes a flag to PlayerPrefs,
 * sets the matching field and slides everything back.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;


public class UILock : MonoBehaviour
{
	public RectTransform panelStar;
	public Text stars;
	public RectTransform panelLense;
	public RectTransform panelUnlock;
	public RectTransform panelUnlockExclusive;


	
	public bool isunlockLense;
	public bool isunlockLenseExclusive;

	void Start()
	{
		
	}

	void Update()
	{
	}

	public void BtnLock(string name)
	{
		// Exact, case-sensitive match; any name other than "Lense" or "LenseExclusive" moves
		// nothing.
		if (name == "Lense")
		{
			panelStar.DOAnchorPos(new Vector2(40, -40), 1);
			panelLense.DOAnchorPos(new Vector2(-50, 0), 1);
			panelUnlock.DOAnchorPos(new Vector2(0, 0), 1);
		}
		
		if (name == "LenseExclusive")
		{
			panelStar.DOAnchorPos(new Vector2(40, -40), 1);
			panelLense.DOAnchorPos(new Vector2(-50, 0), 1);
			panelUnlockExclusive.DOAnchorPos(new Vector2(0, 0), 1);
		}
		
	}
	
	public void BtnBack()
	{
		panelStar.DOAnchorPos(new Vector2(-100, -40), 1);
		panelLense.DOAnchorPos(new Vector2(50, 0), 1);
		panelUnlockExclusive.DOAnchorPos(new Vector2(0, -350), 1);
		panelUnlock.DOAnchorPos(new Vector2(0, -350), 1);
	}

	public void BtnBuyLense(int count)
	{
		// UIMainMenu.ClearSave erases this key together with every other PlayerPrefs entry.
		PlayerPrefs.SetInt("Lense", 1);
		isunlockLense = true;
		PanelsHide();
	}

	public void BtnBuyLenseExclusive(int count)
	{
		PlayerPrefs.SetInt("LenseExclusive", 1);
		isunlockLenseExclusive = true;
		PanelsHide();
	}

	/// <summary>
	/// Same targets as BtnBack: both unlock panels drop to y = -350, whichever one was shown.
	/// </summary>
	void PanelsHide()
	{
		panelStar.DOAnchorPos(new Vector2(-100, -40), 1);
		panelLense.DOAnchorPos(new Vector2(50, 0), 1);
		panelUnlockExclusive.DOAnchorPos(new Vector2(0, -350), 1);
		panelUnlock.DOAnchorPos(new Vector2(0, -350), 1);
	}
}
