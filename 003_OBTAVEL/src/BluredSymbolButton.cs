/*
 * Shows a skin's sprite on a UI button and reports that skin through OnButtonClicked on each
 * click. InitButton must run before SetButtonImage, because it caches the Image and Button
 * components and hooks the click listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class BluredSymbolButton : MonoBehaviour
{
    #region Events       
    public System.Action<BluredSymbolSkin> OnButtonClicked;
    #endregion

    #region Variables

    Image _imageComponent;
    Button _buttonComponent;

    BluredSymbolSkin _currentSkin;

    #endregion

    #region MonoBehaviour methods

    #endregion

    #region Public Methods

    public void InitButton()
    {
        _imageComponent = GetComponent<Image>();
        _buttonComponent = GetComponent<Button>();

        _buttonComponent.onClick.AddListener(ButtonClickHolder);
    }

    public void SetButtonImage(BluredSymbolSkin skinToSet)
    {
        _currentSkin = skinToSet;

        _imageComponent.sprite = skinToSet.SymbolSprite;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Passes null if no skin has been set yet.
    /// </summary>
    void ButtonClickHolder()
    {
        if (OnButtonClicked != null)
        {
            OnButtonClicked(_currentSkin);
        }
    }

    #endregion
}
