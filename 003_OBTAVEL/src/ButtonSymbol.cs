/*
 * Wraps a UI Button that reports its symbol name through OnButtonClicked, plays a click sound and
 * runs a short squash animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using OBTAVEL;

public class ButtonSymbol : MonoBehaviour
{
    private RectTransform _rectTramnform;
    private Button _buttonComponent;
    private Image _imageComponent;
    public String nameSymbol;

    public Action<string> OnButtonClicked;

    /// <summary>
    /// Must run before SetImage or ResetSymbol, since they use the Image cached here; listeners run
    /// in the order they are added, so the callback fires before the effect.
    /// </summary>
    public void InitButton()
    {
        _imageComponent = GetComponent<Image>();
        _buttonComponent = GetComponent<Button>();
        _rectTramnform = GetComponent<RectTransform>();
        _buttonComponent.onClick.AddListener(OnClickHolder);
        _buttonComponent.onClick.AddListener(ClickScaleEffect);
    }

    public void OnClickHolder()
    {
        OnButtonClicked?.Invoke(nameSymbol);
    }

    private void ClickScaleEffect()
    {
        AudioController.PlaySound("knopka");
        // Squashes the button to 1.5 wide and 0.5 high over 0.1 s, then tweens it back to (1, 1,
        // 1).
        _rectTramnform.DOScale(new Vector3(1.5f, 0.5f, 0), 0.1f)
            .OnComplete(() =>
        {
            _rectTramnform.DOScale(Vector3.one, 0.1f);
        });
    }

    public void SetImage(Sprite spriteToSet)
    {
        _imageComponent.sprite = spriteToSet;
    }

    public void SetSymbolName(String nameToSet)
    {
        nameSymbol = nameToSet;
    }

    public void ResetSymbol()
    {
        _imageComponent.sprite = null;
        nameSymbol = String.Empty;
    }

    public void SetSymbolActiveState(bool activeState)
    {
        gameObject.SetActive(activeState);
    }
}
