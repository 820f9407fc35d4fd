/*
 * Draws grid gizmo lines at multiples of width and height around the current camera, only after
 * setEnabled(true).
 */
using UnityEngine;

public class SnapToGrid : MonoBehaviour {

	bool enabled;

	public float width = 2.5f;
	public float height = 2.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void setEnabled(bool enabled) {
		this.enabled = enabled;
	}

	private void OnDrawGizmos()
	{
		if (!this.enabled) {
			return;
		}

		Vector3 campos = Camera.current.transform.position;

		float ystart = campos.y - 800;
		// Covers 800 units below and above the camera, each line spanning a million units either
		// way.
		for (float y = ystart; y < campos.y + 800; y += this.height)
		{
			// Flooring to a multiple of height aligns lines to world zero, not the camera: y 7
			// with height 2.5 gives 5.
			Gizmos.DrawLine(new Vector3(-1000000f, Mathf.Floor(y/this.height)*this.height, 0.0f), new Vector3(1000000f, Mathf.Floor(y/this.height)*this.height, 0.0f));
		}

		float xstart = campos.x - 1200;
		for (float x = xstart; x < campos.x + 1200; x += this.width)
		{
			Gizmos.DrawLine(new Vector3(Mathf.Floor(x/this.width)*this.width, -1000000f, 0.0f), new Vector3(Mathf.Floor(x/this.width)*this.width, 1000000f, 0.0f));
		}
	}
}
