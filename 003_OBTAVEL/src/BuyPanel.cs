/*
 * Purchase panel behaviour that closes itself after any successful purchase. Awake subscribes
 * CloseWindowOnPurchase to the static BillingManagerBase.OnPurchaseSucceded event, and OnDestroy
 * removes it, so the pair brackets the panel's lifetime. Panel skins are looked up by product,
 * falling back to the first configured skin. The fader's raycast flag and the blocker object
 * control whether the panel catches input and how it is dismissed.
 */
using System.Collections.Generic;
using System.Linq;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.IAP;
using UnityEngine;
using UnityEngine.UI;

public partial class BuyPanel : MonoBehaviour
{
    public enum PurchaseEnvironmentType
    {
        Glasses,
        CybernetycEye
    }
    
    [SerializeField] private RectTransform _panelRect;
    [SerializeField] private Image _fader;
    [SerializeField] private Image _panelBg;
    [SerializeField] private PurchaseButton _purchseButton;
    [SerializeField] private List<PurchasePanelSkin> _avaliablePanelSkins;

    [SerializeField] private GameObject _nonCanvasBlocker;
    [SerializeField] private Image _glassesRimImage;
    [SerializeField] private Image _glassesLenseImage;
    [SerializeField] private OBTAVEL.PurchaseDialogue.DataManager _dataManager;

    private AudioClip _purchasePhraseName;

    private void Awake()
    {
        // The event is static, so it holds this handler until OnDestroy removes it; without that
        // removal a destroyed panel would still be called.
        BillingManagerBase.OnPurchaseSucceded += CloseWindowOnPurchase;
    }

    private void OnDestroy()
    {
        BillingManagerBase.OnPurchaseSucceded -= CloseWindowOnPurchase;
    }

    private void CloseWindowOnPurchase(ProductProperties prop)
    {
        BtnClose();
    }

    private PurchasePanelSkin GetSkinByType(OBTAVEL.IAP.Products typeOfPanel)
    {
        // FirstOrDefault takes the first match, so if two skins share a product, the one earlier
        // in the list wins.
        PurchasePanelSkin panelSkin = _avaliablePanelSkins.FirstOrDefault(skin => skin.Product == typeOfPanel);
        if (panelSkin != null)
        {
            return panelSkin;
        }
        else
        {
            Debug.Log("There is no any avaliable skin with necessary type. " +
                      "Returned first skin from list.");
            // First throws InvalidOperationException when the list is empty, so at least one skin
            // must be configured.
            return _avaliablePanelSkins.First();
        }
    }

    private void OpenSoldOutPanel()
    {
        // With raycastTarget off, the fader stops catching pointer raycasts and clicks reach what
        // lies behind it.
        _fader.raycastTarget = false;
    }

    private void CloseSoldOutPanel()
    {
        // Hides the panel and the non-canvas blocker together, so no invisible blocker is left
        // catching input.
        this.gameObject.SetActive(false);
        _nonCanvasBlocker.SetActive(false);
    }

    private void AllowCloseWindow()
    {
        _fader.raycastTarget = true;
    }
}

[System.Serializable]
public class PurchasePanelSkin
{
    [SerializeField] private Sprite _panelSprite;
    [SerializeField] private OBTAVEL.IAP.Products product;
    
    public Sprite PanelSprite => _panelSprite;
    public OBTAVEL.IAP.Products Product => product;
}
