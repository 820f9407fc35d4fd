/*
 * Tracks hit points and draws a health bar above the object from two generated sprite objects, an
 * outline and a fill scaled to the remaining share of StartingHealth. Every write to HP restarts a
 * timer, and the bar shows only for timeToDisplayAfterChange seconds afterwards. At zero or less
 * HP, Update starts doDie, which removes the bar, shows deathSprite on the child named Sprite and
 * destroys the object after deathTime seconds.
 */
using UnityEngine;
using System.Collections;

public class Health : MonoBehaviour {

	/// <summary>
	/// The fill is 94% of the outline's height and width, leaving a margin inside the outline.
	/// </summary>
	private const float BKG_RELATIVE_SIZE = 0.94f;

	public int StartingHealth;

	public Sprite barOutline;
	public Sprite barBackground;
	public float barLength;
	public float timeToDisplayAfterChange;

	public int deathTime;
	public Sprite deathSprite;

	private float lastChange;

	private SpriteRenderer barOutlineRenderer;
	private SpriteRenderer barBackgroundRenderer;

	private GameObject barObj;
	private GameObject barBackgroundObj;

	private int hp;

	public int HP {
		get {
			return hp;
		}

		// Any write, even of the same value, restarts the display timer read in Update.
		set {
			this.hp = value;
			this.lastChange = Time.time;
		}
	}

	private float maxBkgWidth;
	private float marginLeft;

	// Use this for initialization
	void Start () {
		this.HP = StartingHealth;

		this.barObj = new GameObject();
		this.barOutlineRenderer = this.barObj.AddComponent<SpriteRenderer>();
		this.barOutlineRenderer.sprite = this.barOutline;
		this.barOutlineRenderer.enabled = false;

		this.barBackgroundObj = new GameObject();
		this.barBackgroundRenderer = this.barBackgroundObj.AddComponent<SpriteRenderer>();
		this.barBackgroundRenderer.sprite = this.barBackground;
		this.barBackgroundRenderer.enabled = false;

		// Scales the outline uniformly so its world width equals barLength.
		this.barObj.transform.localScale = this.barObj.transform.localScale * this.barLength / this.barOutlineRenderer.bounds.size.x;

		float newBkgYScale = this.barBackgroundObj.transform.localScale.y * (this.barOutlineRenderer.bounds.size.y * BKG_RELATIVE_SIZE) / this.barBackgroundRenderer.bounds.size.y;
		this.barBackgroundObj.transform.localScale = new Vector3(this.barBackgroundObj.transform.localScale.x, newBkgYScale, this.barBackgroundObj.transform.localScale.z);

		this.maxBkgWidth = this.barOutlineRenderer.bounds.size.x * BKG_RELATIVE_SIZE;
		// Half of the leftover 6% width, so the fill starts inside the outline's left edge.
		this.marginLeft = (this.barOutlineRenderer.bounds.size.x - this.maxBkgWidth) / 2;

		SpriteRenderer myRenderer = this.gameObject.GetComponent<SpriteRenderer>();
		
		// Half a bar height above the top of this sprite, so the bar rests on it.
		float yPosition = myRenderer.bounds.max.y + this.barOutlineRenderer.bounds.extents.y;
		
		this.barObj.transform.position = new Vector3(this.barObj.transform.position.x, yPosition, -9.0f);
		this.barBackgroundObj.transform.position = new Vector3(this.barObj.transform.position.x, yPosition, -8.0f);

		// Parenting makes the fill follow when Update moves barObj.
		this.barBackgroundObj.transform.parent = this.barObj.transform;
	}
	
	// Update is called once per frame
	void Update () {

		if (this.HP <= 0) {
			StartCoroutine (doDie ());
			return;
		}

		bool displayBar = (Time.time - this.lastChange < this.timeToDisplayAfterChange);	

		this.barBackgroundRenderer.enabled = displayBar;
		this.barOutlineRenderer.enabled = displayBar;

		if (displayBar) {
			SpriteRenderer myRenderer = this.gameObject.GetComponent<SpriteRenderer>();

			float yPosition = myRenderer.bounds.max.y + this.barOutlineRenderer.bounds.extents.y;

			this.barObj.transform.position = new Vector3(myRenderer.bounds.center.x, yPosition, this.barObj.transform.position.z);

			// Fill width in proportion to health: with maxBkgWidth 4.7, HP 30 of StartingHealth 60
			// gives 2.35.
			float barHealthWidth = this.maxBkgWidth * this.HP / this.StartingHealth;
			// The outline's left edge plus the margin is where the fill starts; adding half its
			// width gives its centre, so the fill shrinks toward the left.
			float barBackgroundXPos = this.marginLeft + this.barObj.transform.position.x - this.barOutlineRenderer.bounds.extents.x
									+ barHealthWidth / 2;

			// Dividing the current world width out of the current scale gives the scale that makes
			// the width exactly barHealthWidth.
			float newBkgScale = this.barBackgroundObj.transform.localScale.x * barHealthWidth / this.barBackgroundRenderer.bounds.size.x;

			this.barBackgroundObj.transform.localScale = new Vector3(newBkgScale, 
				this.barBackgroundObj.transform.localScale.y, this.barBackgroundObj.transform.localScale.z);

			this.barBackgroundObj.transform.position = new Vector3 (barBackgroundXPos, 
				this.barBackgroundObj.transform.position.y, this.barBackgroundObj.transform.position.z);

		}

	}

	/// <summary>
	/// Looks only at direct children and returns the first with a matching name, or null.
	/// </summary>
	private Transform findChildWithName(string name) {
		Transform trans = this.gameObject.GetComponent<Transform>();
		for (int i = 0; i < trans.childCount; i++) {
			if (trans.GetChild(i).name.Equals(name)) {
				return trans.GetChild(i);
			}
		}
		return null;
	}

	private IEnumerator doDie() {

		Destroy (this.barObj);
		Destroy (this.barBackgroundObj);

		Transform child = this.findChildWithName ("Sprite");

		SpriteRenderer spriteRenderer = child.gameObject.GetComponent<SpriteRenderer> ();
		Animator animator = child.gameObject.GetComponent<Animator> ();
		animator.enabled = false;

		spriteRenderer.sprite = this.deathSprite;

		// deathTime is an int, so the wait is whole seconds.
		yield return new WaitForSeconds(this.deathTime);

		Destroy (this.gameObject);
	}

	/// <summary>
	/// Removes the bar and this object at once, with no death sprite or delay.
	/// </summary>
	public void cleanDestroy() {
		Destroy (this.barObj);
		Destroy (this.barBackgroundObj);
		Destroy (this.gameObject);
	}
}
