/*
 * Gives the Animator otherController while the up arrow is held and restores the controller it had
 * at Start as soon as the key is released.
 */
using UnityEngine;

public class animationswitcher : MonoBehaviour {

	public RuntimeAnimatorController otherController;

	private RuntimeAnimatorController thisController;

	private Animator animator;
	// Use this for initialization
	void Start () {
		animator = this.GetComponent<Animator>();
		thisController = animator.runtimeAnimatorController;
	}

	// Update is called once per frame
	void Update () {
	
		if (Input.GetKey (KeyCode.UpArrow)) {
			animator.runtimeAnimatorController = otherController;
		} else {
			animator.runtimeAnimatorController = thisController;
		}

	}
}
