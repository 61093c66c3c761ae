/*
 * On entering its animator state, tells the run manager the transition can begin.
 */
using UnityEngine;

public class cTransitionScreenSwitchGameState : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        cMasterManager.GetInstance().m_RunManager.TransitionCanBegin();
    }
}
