using UnityEngine;

/// <summary>
/// Loads endGameScene when this object is destroyed unless ignoreDestroy was set first.
/// </summary>
public class EndGameOnDestroy : MonoBehaviour {

	public string endGameScene;
	public bool ignoreDestroy = false;
	Health health;

	// Use this for initialization
	void Start () {
		health = gameObject.GetComponent<Health>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// This also runs when a scene unload destroys the object, so every other scene change must set
	/// ignoreDestroy.
	/// </summary>
	void OnDestroy() {
		if (!ignoreDestroy) {
			Application.LoadLevel (endGameScene);
		}
	}
}
