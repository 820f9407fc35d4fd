using UnityEngine;

public class BravelixSpriteAnimator : MonoBehaviour {

	public Sprite leftMoveSprite;
	public Sprite rightMoveSprite;
	public Sprite standingSprite;
	/// <summary>
	/// Remembers the direction last pressed, so releasing the other key doesn't switch back to the
	/// standing sprite.
	/// </summary>
	private KeyCode heldKey;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		SpriteRenderer[] spriteRenderers = this.gameObject.GetComponents<SpriteRenderer>();

		if (spriteRenderers.Length == 0) {
			return;
		}

		// Only the first SpriteRenderer is driven. With none, the frame does nothing.
		SpriteRenderer spriteRenderer = spriteRenderers[0];

		//check to see if the input keys are pressed, in which case change the sprite accordingly
		if (Input.GetKeyDown (KeyCode.A)) {
			this.heldKey = KeyCode.A;
			spriteRenderer.sprite = this.leftMoveSprite;
		} else if (Input.GetKeyDown (KeyCode.D)) {
			this.heldKey = KeyCode.D;
			spriteRenderer.sprite = this.rightMoveSprite;
		} else if (Input.GetKeyUp (KeyCode.A) && this.heldKey == KeyCode.A ||
		           Input.GetKeyUp(KeyCode.D) && this.heldKey == KeyCode.D) { //revert to standing sprite if the key released was the held one
			this.heldKey = KeyCode.None;
			spriteRenderer.sprite = this.standingSprite;
		}
	}
}
