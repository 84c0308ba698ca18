/*
 * Shows a symbol sprite through a camera whose Blur effect is animated: the symbol scales in while
 * the view blurs, and the camera tint and blur can be changed or reset. Intialize must run first,
 * because every blur change uses the cached Blur component. SetSymbol stores the sprite and the
 * scale that ShowSymbol grows it to. All blur changes go through EnableBlur, which keeps at most
 * one SetBlurValue coroutine running, so a new request replaces the old one and starts from the
 * current iteration count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.ImageEffects;

public class BluredFieldOfView : MonoBehaviour
{
    #region Variables

    [SerializeField] Camera _viewCamera = null;
    [SerializeField] SpriteRenderer _symbolSpRenderer = null;
    [SerializeField] int _bluredCoeficient = 0;
    [SerializeField] int _unbluredCoeficient = 0;

    float _scaleCoeficient;

    Blur _blurEffect;
    Coroutine _blurCoroutine;

    #region Propertys
    public BluredSymbolSkin CurrentSymbol { get; private set; }
    public SpriteRenderer SymbolSpRenderer { get { return _symbolSpRenderer; } }

    #endregion

    #endregion

    #region MonoBehaviour methods

    #endregion

    #region Public Methods

    public void Intialize()
    {
        _blurEffect = _viewCamera.GetComponent<Blur>();
    }

    public void SetSymbol(BluredSymbolSkin skinToSet)
    {
        _symbolSpRenderer.sprite = skinToSet.SymbolSprite;
        _scaleCoeficient = skinToSet.ScaleCoeficient;

        CurrentSymbol = skinToSet;
    }

    public void ShowSymbol(float duration)
    {
        if (_blurCoroutine != null)
        {
            StopCoroutine(_blurCoroutine);
        }

        // DOKill(false) stops a running scale tween where it stands, so the new tween starts from
        // the current scale instead of jumping.
        SymbolSpRenderer.transform.DOKill(false);
        SymbolSpRenderer.transform.DOScale(Vector3.one * _scaleCoeficient, duration);
        EnableBlur(true, duration);
    }

    public void HideSymbol(float duration)
    {
        SymbolSpRenderer.transform.DOKill(false);
        SymbolSpRenderer.transform.DOScale(Vector3.zero, duration);
    }

    /// <summary>
    /// Steps iterations toward the target at a constant rate, so the whole change takes about
    /// duration seconds of unscaled time. For example, going from 2 to 8 over 3 s gives a rate of 2
    /// per second. The float is truncated to int each frame, and the callback runs once the target
    /// is reached.
    /// </summary>
    public IEnumerator SetBlurValue(int valueToSet, float duration, Action onCompleteAction = null)
    {
        float multiplier = 1f / duration * Mathf.Abs(_blurEffect.iterations - valueToSet);
        float temp = _blurEffect.iterations;
        while (_blurEffect.iterations != valueToSet)
        {
            temp = Mathf.MoveTowards(temp, valueToSet, Time.unscaledDeltaTime * multiplier);
            _blurEffect.iterations = (int)temp;
            yield return null;
        }

        if (onCompleteAction != null)
        {
            onCompleteAction();
        }
    }

    public void SetCameraColor(Color colorToSet, float duration)
    {
        _viewCamera.DOColor(colorToSet, duration);
        EnableBlur(false, 0.5f);
    }

    public void EnableBlur(bool enableState, float duration)
    {
        if (_blurCoroutine != null)
        {
            StopCoroutine(_blurCoroutine);
        }

        int targetValue = enableState ? _bluredCoeficient : _unbluredCoeficient;
        _blurCoroutine = StartCoroutine(SetBlurValue(targetValue, duration));
    }

    public void ResetCamera(float duration)
    {
        _viewCamera.DOColor(Color.white, duration);
        EnableBlur(true, 0.5f);
    }

    #endregion
}
