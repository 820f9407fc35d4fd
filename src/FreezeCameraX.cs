using UnityEngine;

public class FreezeCameraX : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	/// <summary>
	/// Freezing lasts until something calls Enable, such as a defeated arena.
	/// </summary>
	void OnTriggerEnter2D(Collider2D c) {
		if (c.gameObject.Equals(GameObject.Find("Player"))) {
			GameObject.Find("Main Camera").GetComponent<FollowOther>().freezeX();
		}
	}

}
