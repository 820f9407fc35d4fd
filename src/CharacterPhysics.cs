using UnityEngine;

/// <summary>
/// Scales horizontal speed by a factor each physics step: groundDrag while touching, else airDrag.
/// </summary>
public class CharacterPhysics : MonoBehaviour {
	public float airDrag;
	public float groundDrag;
	bool colliding = false;
	// Use this for initialization
	void Start () {
		
	}
	void FixedUpdate () {
		float drag = 0;
		if (!colliding) {
			drag = airDrag;
		} else {
			drag = groundDrag;
		}
		// A multiplier, not Unity drag: 0.9 keeps 90% of x speed per step.
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * drag, rigidbody2D.velocity.y);		

		// Cleared every step; OnCollisionStay2D sets it again while contact lasts.
		colliding = false;
	}

	void OnCollisionStay2D() {
		colliding = true;
	}
}
