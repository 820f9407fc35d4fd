/*
 * Each frame sets the child Animator's shield flag and attack trigger from input, both only while
 * the parent's HP is above zero.
 */
using UnityEngine;

public class CharCombatAnimScript : MonoBehaviour {
	public bool shielding;
	// Use this for initialization
	void Start() {
		
	}
	
	// Update is called once per frame
	void Update() {
		Transform trans = gameObject.GetComponent<Transform>();
    	Health health = trans.parent.gameObject.GetComponent<Health>();
		Animator anim = gameObject.GetComponent<Animator>();

		// Cleared first so an unconsumed trigger does not carry into later frames.
		anim.ResetTrigger("attack");
			
		shielding = Input.GetButton ("Shield") && health.HP > 0;
		anim.SetBool ("shield", shielding);
		
		if (Input.GetButtonDown ("Attack") && health.HP > 0) {
			anim.SetTrigger("attack");
		}
	}
}
