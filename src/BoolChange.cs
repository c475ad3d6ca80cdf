/*
 * Sets the named animator bool to the configured value when this animator state is entered.
 */
using UnityEngine;

public class BoolChange : StateMachineBehaviour {
	public string boolName;
	public bool changeTo;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetBool(boolName, changeTo);
	}
}
