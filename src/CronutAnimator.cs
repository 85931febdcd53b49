/*
 * Pauses the animator by setting its speed to zero whenever this state is entered.
 */
using UnityEngine;

public class CronutAnimator : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 0;

    }
}
