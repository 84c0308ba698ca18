/*
 * Greys out and slides a sprite with DOTween; Initialize must run first to cache the
 * SpriteRenderer that ColorChange tweens.
 */
using UnityEngine;
using DG.Tweening;


public class Serviette : MonoBehaviour
{
    private SpriteRenderer _spriteRenderer;
    private bool _colorIsDisabled;

    public void Initialize()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void ColorChange()
    {
        if (!_colorIsDisabled)
        {
            // The flag makes the one-second grey tween start only once.
            _colorIsDisabled = true;
            _spriteRenderer.DOColor(new Color(0.5f, 0.5f, 0.5f), 1f);
        }
    }

    public void MoveRight()
    {        
        transform.DOLocalMoveX(0.8f, 1f);
    }

    public void MoveLeft()
    {
        transform.DOLocalMoveX(0.1f, 1f);
    }
}
