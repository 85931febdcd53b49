/*
 * Freezes the animator when this state is entered, and resumes playback at normal speed once
 * either health key binding is pressed during the state.
 */
using UnityEngine;

public class ArmAnimator : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 0;

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
        if (KeyBindingManager.GetKeyDown(KeyAction.Health) || KeyBindingManager.GetKeyDown(KeyAction.GamepadHealth)) {
            animator.speed = 1;
        }
    }
}
