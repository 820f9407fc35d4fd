using UnityEngine;

/// <summary>
/// Holds, across scene loads, the level the credits screen loads next. instance is set in Start.
/// </summary>
public class ChoiceState : MonoBehaviour {

	public static ChoiceState instance;

	public string levelToLoad;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
		ChoiceState.instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
