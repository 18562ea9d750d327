using UnityEngine;

public class dice_result : StateMachineBehaviour {

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Runs each time the animator leaves the state this behaviour is attached to.
		h.script._world.cookie_result_event ();
	}
}
