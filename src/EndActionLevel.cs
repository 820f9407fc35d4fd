using UnityEngine;

public class EndActionLevel : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Only the object named "Player" ends the level.
	/// </summary>
	void OnTriggerEnter2D(Collider2D c) {
		if (c.gameObject.Equals(GameObject.Find("Player"))) {

			// need to ignore the player being dead
			GameObject.Find("Player").GetComponent<EndGameOnDestroy>().ignoreDestroy = true;
			Application.LoadLevel("MenuScene");
		}
	}
}
