/*
 * A serializable pair of a symbol point, where aims settle, and a backlight sprite that is pulsed
 * while the aims are tuned.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class TuningSymbol
{
    [SerializeField] Transform _symobolPoint = null;
    [SerializeField] SpriteRenderer _backlight = null;

    #region Propertys

    public Transform SymobolPoint { get { return _symobolPoint; } }
    public SpriteRenderer Backlight { get { return _backlight; } }

    #endregion

    #region Public methods

    public void StartBacklight()
    {
        // Fades alpha to 0.2 over 0.6 s and back, forever, until StopBacklight kills the tween.
        Backlight.DOFade(0.2f, 0.6f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    public void StopBacklight()
    {
        // Kills the endless fade and leaves the backlight fully lit.
        Backlight.DOKill();
        Color color = Backlight.color;
        color.a = 1f;
        Backlight.color = color;
    }
    #endregion
}
