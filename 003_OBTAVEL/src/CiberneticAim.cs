/*
 * Runs one aiming round. An aim sweeps back and forth along the symbol's row or column between two
 * border points and turns green near the symbol; a tap while it is near snaps it onto the symbol
 * and marks it tuned. Init must run first to cache the collider and renderer. StartAimingCoroutine
 * drives the motion, OnMouseDown sets the flag that ends the sweep, and GetTargetPoint picks each
 * next endpoint.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;
using OBTAVEL.Audio;

public class CiberneticAim : MonoBehaviour
{
    #region Variables

    [SerializeField] CiberneticSightOrientation _orientation;
    [SerializeField] float _movingSpeed = 0;
    [SerializeField] float _focusSeed = 0;

    [SerializeField] Transform _leftAimBorder = null;
    [SerializeField] Transform _rightAimBorder = null;
    [SerializeField] Transform _topAimBorder = null;
    [SerializeField] Transform _bottomAimBorder = null;
    [SerializeField] GameObject _background = null;

    Collider2D _collder;
    SpriteRenderer _spriteRenderer;

    Vector3 _movingTarget;
    float _sqrTargetOffset;

    bool _isAimFocusedOnTarget;
    bool _isAimNearTarget;

    TuningSymbol _currentTuningSymbol;
    #endregion

    #region Propertys

    public bool IsAimTuned { get; private set; }

    #endregion

    #region Public methods

    public void Init()
    {
        _collder = GetComponent<Collider2D>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Endpoints keep the symbol's y on a horizontal sight or its x on a vertical one. Random mode
    /// picks either end; otherwise it returns the end other than the current target, which makes
    /// the sweep bounce.
    /// </summary>
    public Vector3 GetTargetPoint(Vector3 symbolPostition, bool randimizedTarget)
    {
        Vector3 tempFirstTarget = Vector3.zero;
        Vector3 tempBackTarget = Vector3.zero;
        Vector3 resultTarget = Vector3.zero;

        if (_orientation == CiberneticSightOrientation.Horizontal)
        {
            tempFirstTarget = new Vector3(_leftAimBorder.position.x, symbolPostition.y, symbolPostition.z);
            tempBackTarget = new Vector3(_rightAimBorder.position.x, symbolPostition.y, symbolPostition.z);
        }
        else
        {
            tempFirstTarget = new Vector3(symbolPostition.x, _topAimBorder.position.y, symbolPostition.z);
            tempBackTarget = new Vector3(symbolPostition.x, _bottomAimBorder.position.y, symbolPostition.z);
        }

        if (randimizedTarget)
        {
            int randomIndex = Random.Range(0, 2);

            resultTarget = randomIndex == 0 ? tempFirstTarget : tempBackTarget;
        }
        else
        {
            resultTarget = _movingTarget == tempFirstTarget ? tempBackTarget : tempFirstTarget;
        }      

        return resultTarget;
    }

    /// <summary>
    /// Starts at a random point between the symbol and the first target, so the aim moves away from
    /// the symbol before it can come back.
    /// </summary>
    public void SetAimOnStartDirection(Vector3 symbolPosition, Vector3 movingTargetposition)
    {
        if (_orientation == CiberneticSightOrientation.Horizontal)
        {
            transform.position = new Vector3(Random.Range(symbolPosition.x, movingTargetposition.x), symbolPosition.y, symbolPosition.z);
        }
        else
        {
            transform.position = new Vector3(symbolPosition.x, Random.Range(symbolPosition.y, movingTargetposition.y), symbolPosition.z);
        }
    }

    public IEnumerator StartAimingCoroutine(TuningSymbol symbolToTune, float avaliableOffset)
    {
        AudioControllerBase.Play(new[] { "visor" }).Group(OBTAVEL.StreamGroup.FX).Loop(true).Start();
        _collder.enabled = true;
        _spriteRenderer.enabled = true;

        _currentTuningSymbol = symbolToTune;

        var symbolPosition = _currentTuningSymbol.SymobolPoint.position;

        _movingTarget = GetTargetPoint(symbolPosition, true);

        SetAimOnStartDirection(symbolPosition, _movingTarget);

        // Distances are compared squared to skip a square root; an offset of 0.5 gives 0.25.
        _sqrTargetOffset = Mathf.Pow(avaliableOffset, 2);
        _isAimFocusedOnTarget = false;

        while (!_isAimFocusedOnTarget)
        {
            transform.position = Vector3.MoveTowards(transform.position, _movingTarget, _movingSpeed * Time.deltaTime);

            if (transform.position == _movingTarget)
            {
                _movingTarget = GetTargetPoint(symbolPosition, false);
            }

            // The near state changes only when the limit is crossed, so the colour and background
            // switch once per crossing rather than every frame. A distance exactly at the limit
            // changes nothing.
            if ((transform.position - symbolPosition).sqrMagnitude < _sqrTargetOffset && !_isAimNearTarget)
            {
                _background.SetActive(true);
                _isAimNearTarget = true;
                _spriteRenderer.color = Color.green;
            }
            else if ((transform.position - symbolPosition).sqrMagnitude > _sqrTargetOffset && _isAimNearTarget)
            {
                _background.SetActive(false);
                _isAimNearTarget = false;
                _spriteRenderer.color = Color.red;
            }

            yield return null;
        }

        // MoveTowards lands exactly on the symbol once a step covers the remaining distance, so
        // this loop ends.
        while ((transform.position - symbolPosition).sqrMagnitude > float.Epsilon)
        {
            transform.position = Vector3.MoveTowards(transform.position, symbolPosition, _focusSeed * Time.deltaTime);
            yield return null;
        }

        _spriteRenderer.color = Color.green;    
        // Disabling the collider stops further taps from reaching OnMouseDown.
        _collder.enabled = false;
        IsAimTuned = true;

        AudioControllerBase.StopSound("visor");
    }

    #endregion

    #region Touch methods

    void OnMouseDown()
    {
        // Taps count only while the aim is inside the offset.
        if (_isAimNearTarget)
        {
            _isAimFocusedOnTarget = true;
        }
    }

    #endregion
}
