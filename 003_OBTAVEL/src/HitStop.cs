/*
 * When the animator leaves the state this behaviour is attached to, it calls
 * Corridor.Instance.EvdavioRepair.
 */
using UnityEngine;


public class HitStop : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator
        , AnimatorStateInfo stateInfo, int layerIndex)
    {
        Corridor.Instance.EvdavioRepair();
    }
}
