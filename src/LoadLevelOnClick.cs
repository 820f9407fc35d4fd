using UnityEngine;

public class LoadLevelOnClick : MonoBehaviour {

	public string level;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Runs only when the mouse is released over the same collider it was pressed on.
	/// </summary>
	void OnMouseUpAsButton()
	{
		Application.LoadLevel(this.level);
	}

}
