/*
 * On exit from the animator state it is attached to, invokes OnRowPointEnd of the
 * EvdavioControllerCheckEyes on the animator's object or a parent, when both exist.
 */
using UnityEngine;

public class SymbolPointerBehaviour : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        EvdavioControllerCheckEyes evdavioController = animator.transform.GetComponentInParent<EvdavioControllerCheckEyes>();
        if (evdavioController != null && evdavioController.OnRowPointEnd != null)
        {
            evdavioController.OnRowPointEnd();
        }
    }
}
