// Stand-in for UnityEngine.UI: the components hold their values and fire their events; nothing
// is drawn or laid out.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return gameObject.GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); } }

        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        public Sprite sprite;
        public Type type;
        float fill_amount = 1f;

        public float fillAmount { get { return fill_amount; } set { fill_amount = Mathf.Clamp01(value); } }
    }

    public class Text : MaskableGraphic
    {
        public string text = string.Empty;
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
        public bool resizeTextForBestFit;
    }

    public class Selectable : UIBehaviour
    {
        public Graphic targetGraphic;
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only interactable is checked here; Unity also requires the button to be active and
            // enabled, any enclosing CanvasGroup to be interactable, and the press to be the left
            // button.
            if (interactable)
                onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public enum ToggleTransition { None, Fade }

        public class ToggleEvent : UnityEvent<bool> { }

        bool is_on;
        public ToggleTransition toggleTransition;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return is_on; }
            set
            {
                if (is_on == value)
                    return;
                is_on = value;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable)
                isOn = !isOn;
        }
    }

    /// <summary>A horizontal slider: a press or a drag sets the value under the pointer along
    /// its width (the pointer in its canvas's units).</summary>
    public class Slider : Selectable, IPointerDownHandler, IDragHandler
    {
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        float slider_value;

        public float value
        {
            get { return slider_value; }
            // Setting the value fires no event in this stub, where Unity's Slider invokes
            // onValueChanged whenever the value changes.
            set { slider_value = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue); }
        }

        /// <summary>
        /// A press or a drag moves the value even when interactable is false, whereas Unity ignores
        /// it.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData) { Follow(eventData.position); }

        public void OnDrag(PointerEventData eventData) { Follow(eventData.position); }

        void Follow(Vector2 pointer)
        {
            var rect = (RectTransform)transform;
            float width = rect.sizeDelta.x * rect.lossyScale.x;
            value = Mathf.Lerp(minValue, maxValue, (pointer.x - rect.position.x + width / 2f) / width);
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }

        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }

        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
    }

    public class GraphicRaycaster : UIBehaviour { }

    public class Mask : UIBehaviour { }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset(0, 0, 0, 0);
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true;
    }
}
