/*
 * When the object named Player enters this trigger, picks the post-credits level by whether Enemy
 * is gone or out of health, then loads the credits scene.
 */
using UnityEngine;

public class EndIntroLevelRight : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter2D(Collider2D c) {
		if (c.gameObject.Equals(GameObject.Find("Player"))) {
			GameObject enemy = GameObject.Find("Enemy");
			if (enemy == null || enemy.GetComponent<Health>().HP <= 0) {
				ChoiceState.instance.levelToLoad = "ActionLevel";
			}
			else {
				ChoiceState.instance.levelToLoad = "PlatformingLevel";
			}
			GameObject.Find("Player").GetComponent<EndGameOnDestroy>().ignoreDestroy = true;
			Application.LoadLevel("Credits Scene");
		}
	}


}
