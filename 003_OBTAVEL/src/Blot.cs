/*
 * Publishes itself as the static instance in Awake, giving other scripts its Animator and, through
 * GetPos, the world position of its point transform.
 */
using UnityEngine;
using DG.Tweening;

public class Blot : MonoBehaviour
{
    public static Blot instance;

    public Transform point;
    public Animator anim;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    void Update()
    {
        
    }

    public Vector2 GetPos()
    {
        return point.position;
    }

}
