/*
 * Serializable data pairing a symbol's scene Transform with an index and a coefficient, exposed
 * read-only for Table to pick from.
 */
using UnityEngine;

[System.Serializable]
public class CheckEyeSymbol
{
    [SerializeField]
    private Transform _symbolPosition;
    [SerializeField]
    private int _symbolIndex;
    [SerializeField]
    private float _pointerCoeficient;

    public Transform SymbolPosition { get { return _symbolPosition; } }
    public int SymbolIndex { get { return _symbolIndex; } }
    public float PointerCoeficient { get { return _pointerCoeficient; } }
}
