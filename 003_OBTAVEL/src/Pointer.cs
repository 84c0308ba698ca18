/*
 * Moves the pointer so its head, not its pivot, lands on a target point, and calls an optional
 * callback afterwards.
 */
using DG.Tweening;
using UnityEngine;

public class Pointer : MonoBehaviour
{
    [SerializeField] private Transform _pointerHead;
    [SerializeField] private float _movingDuration;

    public Transform testTarget;

    public void MovePointerToPoint(Vector3 pointToMove, System.Action onMoveEnd = null)
    {
        // Example: with the head at (1,2) and the pivot at (0,0), a target of (5,5) moves the
        // pivot to (4,3).
        Vector3 diff = _pointerHead.position - transform.position;
        Vector3 positionToMove = pointToMove - diff;
        positionToMove.z = 0;
        transform.DOMove(positionToMove, _movingDuration).SetEase(Ease.Linear).OnComplete(() => 
        {
            onMoveEnd?.Invoke();
        });
    }

    [ContextMenu("TesMove")]
    public void TesMove()
    {
        MovePointerToPoint(testTarget.position);
    }
}
