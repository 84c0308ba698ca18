using DG.Tweening;
using OBTAVEL.IAP;
using UnityEngine;

public partial class BuyPanel
{
	/// <summary>
	/// Opens the panel for the product: its skin, the item's rim and lens pictures, and the
	/// purchase button set to the product. The backdrop closes it only after a moment, so the tap
	/// that opened it cannot close it.
	/// </summary>
	public void PanelShow(Products product, Sprite rimSprite, Sprite lenseSprite)
	{
		gameObject.SetActive(true);
		_nonCanvasBlocker.SetActive(true);
		_panelBg.sprite = GetSkinByType(product).PanelSprite;
		_glassesRimImage.sprite = rimSprite;
		_glassesLenseImage.sprite = lenseSprite;
		_purchseButton.product = product;
		OpenSoldOutPanel();
		DOVirtual.DelayedCall(0.5f, AllowCloseWindow);
	}

	public void BtnClose()
	{
		CloseSoldOutPanel();
	}
}
