using UnityEngine;

/// <summary>
/// Camera follow: it tracks `other`, or eases toward a fixed point while disabled.
/// </summary>
public class FollowOther : MonoBehaviour {
	public GameObject other;
	public float yOffset = 0;
	private Vector3 staticLoc; 
	private bool xFrozen = false;
	private bool enableFollow = true;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {			
		// targets were freed
		if(other == null) {
			return;
		}

		if (enableFollow) {	
			// Following snaps in one frame; only the frozen mode eases.
			transform.position = new Vector3(other.transform.position.x, other.transform.position.y + yOffset, transform.position.z);
		} else {
			// Move towards the static location
			float step = 10 * Time.deltaTime;

			// While x is frozen, y keeps tracking the target and x stays fixed.
			if(xFrozen) {
				staticLoc.y = other.transform.position.y + yOffset;
			}

			// Moves at 10 units per second, so a far target takes several frames to reach.
			transform.position = Vector3.MoveTowards(transform.position, staticLoc, step);
		}
	}

	// called when we need camera to hold static horizontal
	// view, while still following the target vertically.
	public void freezeX() {
		// Calling Disable first is what sets the static point; setting xFrozen after it keeps
		// vertical tracking.
		Disable (new Vector3(other.transform.position.x, other.transform.position.y + yOffset, transform.position.z));
		xFrozen = true;
	}

	// Tell the camera to remain in a static position. This
	// is the position that the camera should remain within. Used to 
	// position it over arenas..
	public void Disable(Vector3 targetPosition) {
		this.enableFollow = false;
		staticLoc = targetPosition;
		// Keeps the camera's own z so a target z can't push it out of view.
		staticLoc.z = transform.position.z;
	}


	// This resets the position of the camera. All position statics are off.
	public void Enable() {
		this.enableFollow = true;
		// Also clears xFrozen, so a later Disable holds both axes fixed.
		this.xFrozen = false;
	}
}
