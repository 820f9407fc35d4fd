using UnityEngine;

public class Persist : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object alive through later Application.LoadLevel calls.
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
