/*
 * Lets other scripts, through the static instance assigned in Start, move this object onto a
 * transform's position and set its local scale.
 */
using UnityEngine;
using DG.Tweening;

public class CircleRotation : MonoBehaviour
{
    public static CircleRotation instance;

    private void Start()
    {
        instance = this;
    }

    public void SetPos(Transform pos)
    {
        gameObject.transform.position = pos.position;
    }

    public void SetScale(Vector2 scale)
    {
        gameObject.transform.localScale = scale;
    }

    void Update()
    {

    }
}
