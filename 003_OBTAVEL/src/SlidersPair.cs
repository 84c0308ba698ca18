/*
 * Couples this slider to another: while held, every frame moves the opposite slider by this
 * slider's change times a coefficient.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlidersPair : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    [SerializeField] private Slider _opositeSlider;
    [SerializeField] private float _movingNoiseCoeficient;
    private Slider _sliderComponent;
    private float _previousValue;
    private bool _isTouched;

    private void Start()
    {
        // The slider must be on the same object as this script.
        _sliderComponent = GetComponent<Slider>();
    }

    private void Update()
    {
        // The drag start is recorded on touch, so the first delta is only the new movement.
        if (!_isTouched)
            return;

        // With a coefficient of 0.5, moving this slider up by 0.2 moves the opposite one up by
        // 0.1; a negative coefficient moves it the other way.
        _opositeSlider.value += (_sliderComponent.value - _previousValue) * _movingNoiseCoeficient;
        _previousValue = _sliderComponent.value;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _isTouched = true;
        _previousValue = _sliderComponent.value;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _isTouched = false;
    }
}
