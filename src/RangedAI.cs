using UnityEngine;

/// <summary>
/// Keeps away from the player when within runDistance and otherwise faces and fires.
/// </summary>
public class RangedAI : MonoBehaviour {

	public float speed;
	public float runDistance;
	private bool coolDown = false;
	
	private bool movingLeft = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 enemyPos = transform.position;
		GameObject player = GameObject.Find("Player");

		// no player, nothing to do
		if (player == null) {
			return;
		}

		Vector3 playerPos = player.transform.position;
		float dist = Vector3.Distance(enemyPos, playerPos);

		// run from the player if she gets close else just stop and fire
		if (dist <= runDistance) {
			// Moves away from the player: the player on the left means moving right. At equal x
			// the previous direction is kept.
			if (enemyPos.x > playerPos.x) {
				movingLeft = false;
			} else if (enemyPos.x < playerPos.x) {
				movingLeft = true;
			}

			if (movingLeft) {
				moveLeft();
			} else {
				moveRight();
			}
		} else {
			if (enemyPos.x > playerPos.x) {
				fire(true);
			} else if (enemyPos.x < playerPos.x) {
				fire(false);
			}
		}
	}

	/// <summary>
	/// The cooldown flag is set once and never cleared, and no projectile is made here.
	/// </summary>
	private void fire(bool leftDirection) {
		if (!coolDown) {
			coolDown = true;
		}
	}

	private void moveRight() {
		rigidbody2D.AddForce(new Vector2(speed, 0));
	}
	
	private void moveLeft() {
		rigidbody2D.AddForce(new Vector2(-speed, 0));
	}


}
