using UnityEngine;

/// <summary>
/// Drives the attack hit circle: it is placed close to the player when a swing starts, then eased
/// outward to its rest offset.
/// </summary>
public class Weapon : MonoBehaviour {
	
	// The circle collider to grow
	public CircleCollider2D hitZone;
	private float x_position;
    private bool fireOnceOnSwing;
	
	void Start () {
		// The facing-right rest offset; facing left uses its negation.
		x_position = hitZone.transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {

		GameObject player = GameObject.Find("Player");
		bool facingRight = player.GetComponentInChildren<CharAnimScript> ().facingRight;

		// we can assume that if it is active, it is hit detecting
		if (checkAttackAnim()) {

            // The first time we detect the anim is only when we plant the hitzone
            if (!fireOnceOnSwing)
            {
                hitZone.enabled = true;

                // The zone starts half a unit from the player on the facing side and then moves
                // out at 4 units per second to ±x_position.
                float xPos = facingRight ? 0.5F : -0.5F;
                hitZone.transform.localPosition = new Vector3(xPos,
                                                              hitZone.transform.localPosition.y,
                                                              hitZone.transform.localPosition.z);
            }
            fireOnceOnSwing = true;
		} else {
            // Reset when the attack state ends, so the next swing places the zone again.
            fireOnceOnSwing = false;
			hitZone.enabled = false;
		}

		// Shift the weapon's position
		float step = 4 * Time.deltaTime;
		// This easing also runs while the zone is disabled, so a turn between swings leaves it
		// already on the correct side.
		if (facingRight) {

			// its infront of the player
			// move the hit collider
			hitZone.transform.localPosition = Vector3.MoveTowards(hitZone.transform.localPosition, 
			                                                      new Vector3(x_position, hitZone.transform.localPosition.y, hitZone.transform.localPosition.z), 
			                                                      step);
		} else {

			// Behind the player
			hitZone.transform.localPosition = Vector3.MoveTowards(hitZone.transform.localPosition, 
			                                                      new Vector3(-x_position, hitZone.transform.localPosition.y, hitZone.transform.localPosition.z), 
			                                                      step);
		}

	}

	bool checkAttackAnim(){
		GameObject player = GameObject.Find("Player");
		Animator anim = player.GetComponentInChildren<Animator>();
		// Checks only base layer 0 and the exact state name "CombatAttack".
		return anim.GetCurrentAnimatorStateInfo(0).IsName("CombatAttack");
	}
}
