/*
 * Drives the parent door animator from 2D triggers: the "DoorCloser" collider shuts an open door,
 * and a crutch obstacle heading to its line opens it with a sound.
 */
using UnityEngine;

public class DoorState : MonoBehaviour
{
    private Animator animator;
    void Start ()
    {
        animator = GetComponentInParent<Animator>();
    }
	
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name == "DoorCloser" && animator.GetBool("IsOpened"))
        {
            animator.SetBool("IsOpened", false);
        }
        // Both conditions are checked on every trigger, so one collider can close the door and
        // another can open it.
        if (coll.tag == "Obstacle" && coll.GetComponent<Obstacle>().type == ObsType.Crutch && coll.GetComponent<Obstacle>().isGoingToLine)
        {
            OBTAVEL.AudioController.PlaySound("Koza otk dver");
            GetComponentInParent<Animator>().SetBool("IsOpened", true);
        }
    }
}
