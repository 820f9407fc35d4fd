/*
 * Slides this object toward a target at 10 units per second each frame; MoveTo changes only the
 * target's y, keeping the current x and z.
 */
using UnityEngine;

public class GateScript : MonoBehaviour {
	
	private Vector3 targetLoc;

	void Start () {
		targetLoc = transform.position;
	}

	void Update () {
		float step = 10 * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, targetLoc, step);
	}

	public void MoveTo(float y_pos) {
		Debug.Log("Moving Door");
		targetLoc = new Vector3(transform.position.x, y_pos, transform.position.z);
	}
}
