/*
 * Treats the SpriteRenderers under this object as a block of sorting orders that can be shifted as
 * one, in edit mode as well. Awake measures the lowest and highest order among descendants,
 * skipping ignored parts, plus the span between them, and records the current layer. Setting
 * minSpriteOrder or maxSpriteOrder shifts every order by the difference and moves the other bound
 * by the same amount. Setting layer shifts by the span times the change in layer, so each layer
 * index is a slot one span wide. The _current fields hold what has been applied, and the Check
 * methods compare them with the serialized values.
 */
using System.Collections.Generic;
using UnityEngine;
using Extensions;

[ExecuteInEditMode]
public class SpriteOrderAndLayerController : MonoBehaviour
{
    private int _currentMinSpriteOrder;
    private int _currentMaxSpriteOrder;
    private int _currentLayer;
    private int _currentEditorLayer;
    /// <summary>
    /// Span from the last RefreshDelta: orders 3 to 7 give 4.
    /// </summary>
    private int _deltaOrders;

    [SerializeField]
    private List<Transform> _ignoredParts;
    [SerializeField]
    private int _minSpriteOrder;
    [SerializeField]
    private int _maxSpriteOrder;
    [SerializeField]
    private int _layer;
    [SerializeField]
    private int _editorLayer;

    public int layer
    {
        get
        {
            return _layer;
        }
        set
        {
            _layer = value;
            CheckLayer();
        }
    }

    public int minSpriteOrder
    {
        get
        {
            return _minSpriteOrder;
        }
        set
        {
            _minSpriteOrder = value;
            CheckMinSpriteOrder();
        }
    }

    public int maxSpriteOrder
    {
        get
        {
            return _maxSpriteOrder;
        }
        set
        {
            _maxSpriteOrder = value;
            CheckMaxSpriteOrder();
        }
    }

    public int editorLayer
    {
        get
        {
            return _editorLayer;
        }
        set
        {
            _editorLayer = value;
            CheckEditorLayer();
        }
    }

    public List<Transform> ignoredParts
    {
        get
        {
            return _ignoredParts;
        }
        set
        {
            _ignoredParts = value;
        }
    }

    public int deltaOrders
    {
        get
        {
            return _deltaOrders;
        }
        private set
        {
            _deltaOrders = value;
        }
    }

    public int ChangeLayerAndGetDelta(int newLayer)
    {
        // Example: span 4, current layer 0, min 3, max 7. newLayer 2 gives a delta of 8, min 11
        // and max 15.
        var deltaReturned = _deltaOrders * (newLayer - _currentLayer);

        _currentLayer = newLayer;
        _currentMinSpriteOrder += deltaReturned;
        _currentMaxSpriteOrder += deltaReturned;

        // These property writes trigger Check methods, which find the values already current and
        // do nothing, so only the caller applies the delta.
        maxSpriteOrder = _currentMaxSpriteOrder;
        minSpriteOrder = _currentMinSpriteOrder;

        return deltaReturned;
    }

    public int ChangeMinOrderAndGetDelta(int newMinOrder)
    {
        // Both bounds move together, so the span is kept: min 3 and max 7 with a new min of 5 give
        // a delta of 2 and a max of 9.
        var deltaReturned = newMinOrder - _currentMinSpriteOrder;

        _currentMinSpriteOrder = newMinOrder;
        _currentMaxSpriteOrder += deltaReturned;

        maxSpriteOrder = _currentMaxSpriteOrder;

        return deltaReturned;
    }

    public int ChangeMaxOrderAndGetDelta(int newMaxOrder)
    {
        var deltaReturned = newMaxOrder - _currentMaxSpriteOrder;

        // The mirror of the min case: the min bound moves with the new max.
        _currentMaxSpriteOrder = newMaxOrder;
        _currentMinSpriteOrder += deltaReturned;

        minSpriteOrder = _currentMinSpriteOrder;

        return deltaReturned;
    }

    /// <summary>
    /// Returns the span and gives the bounds through min and max. With no counted sprite, all three
    /// are 0. Only descendants are measured, not this transform.
    /// </summary>
    private int GetTransformOrdersRange(Transform parentTransform, out int min, out int max)
    {
        var childrens = new Stack<SpriteRenderer>();

        parentTransform.GetComponentsInChildrenRecursively(ref childrens);

        // Ignored parts on top are skipped, so only a counted sprite seeds min and max.
        while (childrens.Count > 0 && _ignoredParts.Contains(childrens.Peek().transform))
            childrens.Pop();

        if (childrens.Count > 0)
        {
            min = childrens.Pop().sortingOrder;
            max = min;
        }
        else
        {
            min = 0;
            max = 0;
        }

        while (childrens.Count != 0)
        {
            SpriteRenderer child = childrens.Pop();
            
            if (_ignoredParts.Contains(child.transform))
            {
                continue;
            }

            var buffOrder = child.sortingOrder;

            // A value below min cannot also be above max, since max never falls below min.
            if (buffOrder < min)
            {
                min = buffOrder;
            }
            else if (buffOrder > max)
            {
                max = buffOrder;
            }
        }

        return (max - min);
    }

    private void ChangeEditorLayerRecoursevly(Transform parentTransform, int newEditorLayer)
    {
        var childrens = new Stack<SpriteRenderer>();

        parentTransform.GetComponentsInChildrenRecursively(ref childrens);

        while (childrens.Count != 0)
        {
            SpriteRenderer child = childrens.Pop();

            if (ignoredParts.Contains(child.transform))
            {
                continue;
            }

            // The value is written as a sorting layer ID, not an index.
            child.sortingLayerID = newEditorLayer;
        }

        // Recorded so CheckEditorLayer skips a value already applied.
        _currentEditorLayer = newEditorLayer;
    }

    public void LoadCurrentLayer()
    {
        // Takes the serialized layer as already applied, so loading shifts nothing.
        _currentLayer = layer;
    }

    public void RefreshDelta()
    {
        // Also overwrites the serialized min and max with the measured values.
        _deltaOrders = GetTransformOrdersRange(transform, out _currentMinSpriteOrder, out _currentMaxSpriteOrder);
        _minSpriteOrder = _currentMinSpriteOrder;
        _maxSpriteOrder = _currentMaxSpriteOrder;
    }

    public void CheckMinSpriteOrder()
    {
        if (minSpriteOrder != _currentMinSpriteOrder)
        {
            // The Change method runs first and updates both bounds. The delta is then applied to
            // the hierarchy, skipping direct children on the ignore list.
            transform.ChangeOrderRecursively(ChangeMinOrderAndGetDelta(minSpriteOrder), ref _ignoredParts);
        }
    }

    public void CheckMaxSpriteOrder()
    {
        if (maxSpriteOrder != _currentMaxSpriteOrder)
        {
            transform.ChangeOrderRecursively(ChangeMaxOrderAndGetDelta(maxSpriteOrder), ref _ignoredParts);
        }
    }

    public void CheckLayer()
    {
        if (layer != _currentLayer)
        {
            transform.ChangeOrderRecursively(ChangeLayerAndGetDelta(layer), ref _ignoredParts);
        }
    }

    public void CheckEditorLayer()
    {
        if (editorLayer != _currentEditorLayer)
        {
            ChangeEditorLayerRecoursevly(transform, editorLayer);
        }
    }

    private void Awake()
    {
        // Ensures a list exists before RefreshDelta calls Contains on it.
        if (ignoredParts == null)
        {
            ignoredParts = new List<Transform>();
        }

        // The orders are measured before the layer is loaded, so later layer changes step by the
        // measured span.
        RefreshDelta();
        LoadCurrentLayer();
    }
}
