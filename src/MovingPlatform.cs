/*
 * Moves the object up and down between origY + yOffsetUp and origY - yOffsetDown by speed world
 * units each frame, so its pace follows the frame rate.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {

	public float yOffsetUp;
	public float yOffsetDown;
	public float speed;

	private float origY;

	// Use this for initialization
	void Start () {
		origY = this.transform.position.y;
	}

	private bool isMovingUp = true;

	// Update is called once per frame
	void Update () {

		if (isMovingUp) {
			this.transform.position += new Vector3(0, speed, 0);
			// On passing a limit the position is clamped back to it and the direction flips, so
			// the object never stays past either bound.
			if (this.transform.position.y > origY + this.yOffsetUp) {
				isMovingUp = false;
				this.transform.position = new Vector3(this.transform.position.x, origY + this.yOffsetUp, this.transform.position.z);
			}
		}
		else {
			this.transform.position -= new Vector3(0, speed, 0);
			if (this.transform.position.y < origY - this.yOffsetDown) {
				isMovingUp = true;
				this.transform.position = new Vector3(this.transform.position.x, origY - this.yOffsetDown, this.transform.position.z);
			}
		}

		Debug.Log(this.transform.position);
	}
}
