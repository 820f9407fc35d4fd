using UnityEngine;

/// <summary>
/// Empty marker component; it adds no behaviour of its own.
/// </summary>
public class GroundTag : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
