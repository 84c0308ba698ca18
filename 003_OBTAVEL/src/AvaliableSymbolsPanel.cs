/*
 * A UI panel that slides between two anchored positions with DOTween and passes clicks from its
 * symbol buttons on to one public event. InitPanel must run first: it caches the RectTransform,
 * starts the panel at the hidden position, and initializes and subscribes each button. Show and
 * Hide use that cached transform.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class AvaliableSymbolsPanel : MonoBehaviour
{		
    public int PanelButtonsCount => _panelButtons.Count;

    public System.Action<BluredSymbolSkin> OnSomeButtonClicked;

    [SerializeField] private List<BluredSymbolButton>			_panelButtons;
    [SerializeField] private Vector2							_hiddenAnchoredPos;
    [SerializeField] private Vector2							_shownAnchoredPos;
	
    private RectTransform										_rectTransform;

    #region ===========LIFE CYCLE===========

    public void InitPanel()
    {
        _rectTransform = gameObject.GetComponent<RectTransform>();
        _rectTransform.anchoredPosition = _hiddenAnchoredPos;

        foreach (var panelButton in _panelButtons)
        {
            panelButton.InitButton();
            panelButton.OnButtonClicked += OnSomeButtonClickedHolder;
        }
    }

    #endregion

    #region ===========PUBLIC METHODS===========

    /// <summary>
    /// Images are matched to buttons by index, so the list needs at least PanelButtonsCount entries
    /// or indexing throws; extra entries are ignored.
    /// </summary>
    public void SetButtonsImages(List<BluredSymbolSkin> buttonsImages)
    {
        for (int i = 0; i < _panelButtons.Count; i++)
        {
            _panelButtons[i].SetButtonImage(buttonsImages[i]);
        }
    }

    public void Show(float duration)
    {
        // Tweens from wherever the panel currently sits toward the shown position over duration
        // seconds.
        _rectTransform.DOAnchorPos(_shownAnchoredPos, duration);
    }
    public void Hide(float duration)
    {
        _rectTransform.DOAnchorPos(_hiddenAnchoredPos, duration);
    }

    #endregion

    /// <summary>
    /// Forwards the clicked button's skin; the null check means clicks do nothing when no one has
    /// subscribed.
    /// </summary>
    private void OnSomeButtonClickedHolder(BluredSymbolSkin clickedButtonSprite)
    {
        OnSomeButtonClicked?.Invoke(clickedButtonSprite);
    }
}
