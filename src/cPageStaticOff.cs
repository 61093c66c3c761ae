/*
 * On every update of its animator state, reports the page's transition out as complete.
 */
using UnityEngine;

public class cPageStaticOff : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.GetComponent<cPage>().TransitionOutComplete();
    }
}
