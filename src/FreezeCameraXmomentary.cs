using UnityEngine;

public class FreezeCameraXmomentary : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D c) {
		if (c.gameObject.Equals(GameObject.Find("Player"))) {
			GameObject.Find("Main Camera").GetComponent<FollowOther>().freezeX();
		}
	}

	/// <summary>
	/// Leaving the trigger always restores full follow, even if an arena froze the camera
	/// meanwhile.
	/// </summary>
	void OnTriggerExit2D(Collider2D c) {
		if (c.gameObject.Equals(GameObject.Find("Player"))) {
			GameObject.Find("Main Camera").GetComponent<FollowOther>().Enable();
		}
	}
}
