/*
 * On every update of its animator state, reports the page's transition in as complete.
 */
using UnityEngine;

public class cPageStaticOn : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.GetComponent<cPage>().TransitionInComplete();
    }
}
