/*
 * Serializable settings for a UI element that tweens between two anchored positions over
 * MoveDuration. _showOnPause decides which configured position counts as shown.
 */
using UnityEngine;

[System.Serializable]
public class MovableUIElement
{
    [SerializeField] private bool _showOnPause;
    
    [SerializeField] private float _moveDuration;
    [SerializeField] private RectTransform _elementRectTransform;
    [SerializeField] private Vector2 _shownAnchoredPos = new Vector2();
    [SerializeField] private Vector2 _hiddenAnchoredPos = new Vector2();

    public RectTransform ElementRectTransform
    {
        get { return _elementRectTransform; }
        set { _elementRectTransform = value; }
    }

    /// <summary>
    /// When _showOnPause is false, the two positions swap: ShownAnchoredPos returns the configured
    /// hidden one, and HiddenAnchoredPos returns the shown one.
    /// </summary>
    public Vector2 ShownAnchoredPos => _showOnPause ? _shownAnchoredPos : _hiddenAnchoredPos;
    public Vector2 HiddenAnchoredPos => _showOnPause ? _hiddenAnchoredPos : _shownAnchoredPos;
    public float MoveDuration
    {
        get { return _moveDuration; }
    }
}
