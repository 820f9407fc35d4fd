using UnityEngine;
using System.Collections;

/// <summary>
/// Player movement and jumping. Ground contact comes from collision-stay callbacks on this object
/// and its direct children.
/// </summary>
public class Controller : MonoBehaviour
{
	public float moveSpeed;
	public float airMoveSpeed;
	public float jumpSpeed;
	public float restiness;
	public float verticalSpeed;
	public bool freezeControl = false;

	int numCollisions = 0;

	bool doJump = false;
	bool colliding = false;

	Health playerHealth;
	CharCombatAnimScript combatAnim;

	// Use this for initialization
	void Start () {
		// Only direct children are hooked up, not deeper descendants.
		attachCollisionListenerToChildGameObjects(gameObject, handleCollisionStay);

        playerHealth = GetComponent<Health> ();
		combatAnim = gameObject.GetComponentInChildren<CharCombatAnimScript>();
	}

	void attachCollisionListenerToChildGameObjects(GameObject parent, NotifyParentOfCollisions.CollisionEventHandler callback) {
		foreach (Transform child in parent.transform) {
			GameObject childGameObject = child.gameObject;
			NotifyParentOfCollisions notifier = childGameObject.AddComponent<NotifyParentOfCollisions>();
			notifier.OnCollisionStay2DEvent += callback;
		}
	}

	// Update is called once per frame
	void Update () {

		// As in CharAnimScript, shielding blocks movement like death.
		bool shielding = combatAnim == null? false : combatAnim.shielding;

		bool dead = playerHealth.HP <= 0 || shielding;

		// Jumping
		if(Input.GetButtonDown("Jump") && !dead) {
			doJump = true;

			// The request lives for at most one fixed step, so an airborne press is dropped
			// instead of fired on landing.
			StartCoroutine(cancelJump());
		}
	}

	void FixedUpdate() {
		// Ground and air use separate push strengths.
		float accel = 0;
		if (!colliding) {
			accel = airMoveSpeed;
		} else {
			accel = moveSpeed;
		}

		bool shielding = combatAnim == null? false : combatAnim.shielding;
		
		bool dead = playerHealth.HP <= 0 || shielding;

		// Movement
        if (isAcceleratingLeft() && !dead)
        {
			rigidbody2D.AddForce(new Vector2(-accel, 0));
        } 
		if (isAcceleratingRight() && !dead)
		{
			rigidbody2D.AddForce(new Vector2(accel, 0));
        } 
		// With no input, or when dead or shielding, x speed is scaled by restiness each step.
		if((!isAcceleratingLeft() && !isAcceleratingRight()) || dead) {
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * restiness, rigidbody2D.velocity.y);
		}

		// Cleared every step; the collision-stay callbacks set it again while contact lasts.
		colliding = false;
	}

	// we have a collision on our children, pass it up the tree, since we are on the outer most
	// type.
	void OnCollisionStay2D() {
		handleCollisionStay();
	}

	// Marks the character as touching something. A jump requested in Update
	// is applied here, while touching; it is cancelled after the next fixed
	// update so that the character cannot jump in mid air.
	void handleCollisionStay() {
		colliding = true;
		if (doJump)
		{
			doJump = false;
			rigidbody2D.velocity = rigidbody2D.velocity + new Vector2(0, jumpSpeed);
		}
		else
		{
			// Adds verticalSpeed as a force every step while touching.
			rigidbody2D.AddForce(new Vector2(0, verticalSpeed));
		}
	}

	IEnumerator cancelJump() {
		yield return new WaitForFixedUpdate();
		doJump = false;
	}

	private static bool isAcceleratingRight() {
		return Input.GetAxis ("Horizontal") > 0;
	}

	private static bool isAcceleratingLeft() {
		return Input.GetAxis ("Horizontal") < 0;
	}
}
