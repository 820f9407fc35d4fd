/*
 * Drives the Animator on a child sprite from input and its parent's physics: sets "moving" from
 * the horizontal axis, steps a jump state through ground, rising and falling, and flips the
 * sprite's x scale toward the mouse; the parent must carry Rigidbody2D and Health.
 */
using UnityEngine;

public class CharAnimScript : MonoBehaviour {
	// 0: ground
	// 1: going up
	// 2: going down
	int jumpState = 0;
	public bool facingRight = true;
	// Use this for initialization
	void Start() {
	
	}
	
	// Update is called once per frame
	void Update() {
		bool aleft = Input.GetAxis("Horizontal") < 0;
		bool aright = Input.GetAxis("Horizontal") > 0;
		Transform trans = gameObject.GetComponent<Transform>();
		Animator anim = gameObject.GetComponent<Animator>();
		Rigidbody2D rigid = trans.parent.gameObject.GetComponent<Rigidbody2D>();
		Transform parentTrans = trans.parent.gameObject.GetComponent<Transform>();
		Health health = trans.parent.gameObject.GetComponent<Health>();
		
		CharCombatAnimScript combat = gameObject.GetComponent<CharCombatAnimScript>();
		bool shielding = combat == null? false : combat.shielding;
		
		// Shielding counts as dead here, so neither walking nor a new jump is animated while the
		// shield is up.
		bool dead = health.HP <= 0 || shielding;


		if (aleft && !aright && !dead) {
			anim.SetBool("moving", true);
		} else if (!aleft && aright && !dead) {
			anim.SetBool("moving", true);
		} else {
			anim.SetBool("moving", false);
		}
		if (jumpState != 0) {
			if (rigid.velocity.y < 0) {
				jumpState = 2;
				anim.SetInteger("jump state", jumpState);
			} else if (Mathf.Abs(rigid.velocity.y) < 0.1 && jumpState == 2) {
				jumpState = 0;
				anim.SetInteger("jump state", jumpState);
			}
		} else {
			if (Input.GetButtonDown("Jump") && !dead){
				jumpState = 1;
				anim.SetInteger("jump state", jumpState);
			}
		}

		Vector3 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (mousepos.x < parentTrans.position.x && health.HP > 0) {
			facingRight = false;
			trans.localScale = new Vector3(-Mathf.Abs(trans.localScale.x), trans.localScale.y, trans.localScale.z);
		} else if (health.HP > 0){
			facingRight = true;
			trans.localScale = new Vector3(Mathf.Abs(trans.localScale.x), trans.localScale.y, trans.localScale.z);
		}
	}
}
