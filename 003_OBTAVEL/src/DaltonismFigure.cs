/*
 * A touchable sprite figure that reports clicks through OnFigureTouched, can be marked found, and
 * tints its sprite with DOTween, optionally fading it to clear afterwards. InitializeFigure must
 * run first, since the touch, found and colour methods all use the collider and renderer it
 * caches.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class DaltonismFigure : MonoBehaviour
{
    [SerializeField] string _figureTaskSpeech;
    [SerializeField] DaltonismFigureeType _figureType;
    Collider2D _collider;
    SpriteRenderer _spriteRenderer;

    public Action<DaltonismFigure> OnFigureTouched;
    public bool IsFound { get; private set; }

    public DaltonismFigureeType FigureType => _figureType;
    public string FigureTaskSpeech => _figureTaskSpeech;

    public void InitializeFigure()
    {
        _collider = GetComponent<Collider2D>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void SetFigureTouchableState(bool touchableState)
    {
        _collider.enabled = touchableState;
    }

    /// <summary>
    /// Being found also disables the collider, so the figure stops receiving clicks.
    /// </summary>
    public void SetFound()
    {
        IsFound = true;
        SetFigureTouchableState(false);
    }

    /// <summary>
    /// Unity sends OnMouseDown only through an enabled collider, so disabling touchability silences
    /// this.
    /// </summary>
    private void OnMouseDown()
    {
        if(OnFigureTouched != null)
        OnFigureTouched.Invoke(this);
    }

    /// <summary>
    /// OnColorSetted fires when the first colour tween completes, without waiting for the clear
    /// tween.
    /// </summary>
    public void SetFigureColor(Color colorToSet, bool clearOnComplete = false, float duration = 0.7f, System.Action OnColorSetted = null)
    {
        _spriteRenderer.DOFade(0.5f, duration);
        _spriteRenderer.DOColor(colorToSet, duration)
            .OnComplete(() =>
            {
                if (clearOnComplete)
                    _spriteRenderer.DOColor(Color.clear, duration);

                if (OnColorSetted != null)
                    OnColorSetted.Invoke();
            });
    }
}
