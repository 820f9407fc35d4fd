/*
 * When the object named Player enters this trigger, swaps it for a combatPlayer instance at the
 * same position and rotation, repoints each FollowOther that tracked the old player, and removes
 * the old player and this pickup.
 */
using UnityEngine;

public class PickUpSword : MonoBehaviour {

	public Transform combatPlayer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D c) {
		if (c.gameObject.Equals(GameObject.Find("Player"))) {
			GameObject oldPlayer = c.gameObject;
			GameObject newPlayer = ((Transform) Instantiate(this.combatPlayer, oldPlayer.transform.position, oldPlayer.transform.rotation)).gameObject;

			FollowOther[] followers = FindObjectsOfType<FollowOther>();
			foreach (FollowOther follower in followers) {
				if (follower.other == oldPlayer) {
					follower.other = newPlayer;
				}
			}

			// Keeps later GameObject.Find("Player") lookups finding the new instance.
			newPlayer.name = "Player";
			oldPlayer.GetComponent<EndGameOnDestroy>().ignoreDestroy = true;
			oldPlayer.GetComponent<Health>().cleanDestroy();

			Destroy(this.gameObject);
		}
	}
}
