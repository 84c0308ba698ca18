/*
 * Covers an environment that is not yet bought: tapping it opens the buy panel with its product
 * and preview sprites, and it hides itself once that product is owned. SetTouchableState uses the
 * collider that InitBuyLocker caches, so InitBuyLocker must run first.
 */
using OBTAVEL.IAP;
using UnityEngine;

public class BuyLocker : MonoBehaviour
{
    [SerializeField] private BuyPanel _buyPanel;
    [SerializeField] private Products _buyEnvironmentType;
    [SerializeField] private Sprite _rimSprite;
    [SerializeField] private Sprite _lenseSprite;
    private Collider2D _collider;

    public void InitBuyLocker(Products productToLock)
    {
        _buyEnvironmentType = productToLock;
        _collider = GetComponent<Collider2D>();
        if (BillingManager.IsProductPurchased(_buyEnvironmentType))
        {
            gameObject.SetActive(false);
        }
    }

    private void OnMouseDown()
    {
        _buyPanel.PanelShow(_buyEnvironmentType,_rimSprite,_lenseSprite);
    }

    public void SetTouchableState(bool touchableState)
    {
        _collider.enabled = touchableState;
    }

    public void DisableBuyLocker()
    {
        gameObject.SetActive(false);
    }
}
