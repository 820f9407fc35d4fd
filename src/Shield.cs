using UnityEngine;

/// <summary>
/// Enables the shield collider only while the player's animator is in the shield-hold state, and
/// mirrors it and its knockback to the side the player faces.
/// </summary>
public class Shield : MonoBehaviour {
	
	// The box collider to grow
	public BoxCollider2D shieldZone;
	private float x_position;
	
	void Start () {
		// The facing-right offset is stored; facing left uses its negation, so the prefab must be
		// set up facing right.
		x_position = shieldZone.transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {

		// we can assume that if it is active, it is hit detecting
		if (checkShieldAnim()) {
			shieldZone.enabled = true;
		} else {
			shieldZone.enabled = false;
		}

		// adjust the side
		GameObject player = GameObject.Find("Player");
		// This runs every frame and expects a "Player" object with CharAnimScript; there is no
		// null check.
		CharAnimScript character = player.GetComponentInChildren<CharAnimScript>();
		if (character.facingRight) {

			// its infront of the player
			// move the hit collider
            shieldZone.transform.localPosition = new Vector3(x_position,
			                                                 shieldZone.transform.localPosition.y, 
			                                                 shieldZone.transform.localPosition.z);

			// Knockback pushes away from the player: leftward when the shield is in front while
			// facing right.
			GetComponent<KnockbackOnCollision>().KnockbackVelocity = new Vector2(-22.00F, 6.00F);

		} else {

			// Behind the player
            shieldZone.transform.localPosition = new Vector3(-x_position,
			                                                 shieldZone.transform.localPosition.y, 
			                                                 shieldZone.transform.localPosition.z);

			// Mirrored knockback for when the player faces left.
			GetComponent<KnockbackOnCollision>().KnockbackVelocity = new Vector2(22.00F, 6.00F);

		}

	}

	bool checkShieldAnim(){
		GameObject player = GameObject.Find("Player");
		Animator anim = player.GetComponentInChildren<Animator>();
		// Checks only base layer 0 and the exact state name, so renaming the animator state
		// disables the shield.
		return anim.GetCurrentAnimatorStateInfo(0).IsName("CombatShieldHold");
	}
}
