using UnityEngine;

public class DoorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Only the first GateScript child is moved; any further gates under this door stay put.
	/// </summary>
	public void RaiseGates() {
		GateScript[] gates = GetComponentsInChildren<GateScript>();
		
		// ignore duplicates, I must not care.
		gates[0].MoveTo(0.3f);
	}

	/// <summary>
	/// The target y is an absolute world position, not an offset from the gate's start.
	/// </summary>
	public void LowerGates() {
		GateScript[] gates = GetComponentsInChildren<GateScript>();
		
		// ignore duplicates, I must not care.
		gates[0].MoveTo(-9.9f);
	}



}
