/*
 * Shows the hover sprite while the mouse is over the object and restores the Start sprite when it
 * leaves.
 */
using UnityEngine;

public class HoverImageChanger : MonoBehaviour {

	public Sprite hover;

	private SpriteRenderer rend;
	private Sprite normal;

	// Use this for initialization
	void Start () {
	
		this.rend = this.GetComponent<SpriteRenderer>();
		this.normal = this.rend.sprite;
	}

	void OnMouseEnter()
	{
		this.rend.sprite = this.hover;
	}
	
	void OnMouseExit()
	{
		this.rend.sprite = this.normal;
	}
}
