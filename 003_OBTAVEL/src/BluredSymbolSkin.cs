/*
 * Serializable description of one blurred symbol: its sprite, its scale factor and the name of the
 * phrase that voices it.
 */
using System;
using UnityEngine;

[Serializable]
public class BluredSymbolSkin
{
    [SerializeField] private Sprite _symbolSprite;
    [SerializeField] private float _scaleCoeficient;
    [SerializeField] private string _symbolNamePhrase;

    /// <summary>
    /// Needs SpriteRenderer and SoundSymbol components on the object; only the x of its local scale
    /// is kept as the scale factor.
    /// </summary>
    public BluredSymbolSkin(GameObject symbol)
    {
        this._symbolSprite = symbol.GetComponent<SpriteRenderer>().sprite;
        this._symbolNamePhrase = symbol.GetComponent<SoundSymbol>().nameSound;
        this._scaleCoeficient = symbol.transform.localScale.x;
    }

    public Sprite SymbolSprite
    {
        get { return _symbolSprite; }
    }

    public float ScaleCoeficient
    {
        get { return _scaleCoeficient; }
    }

    public string SymbolNamePhrase
    {
        get => _symbolNamePhrase;
    }
}
