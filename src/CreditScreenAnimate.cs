/*
 * Grows a sprite vertically from a fraction of its height to full size while keeping its bottom
 * edge fixed, then after a further pause loads the scene named in
 * ChoiceState.instance.levelToLoad. Start records the full-size height and position and applies
 * the starting scale, and Update interpolates from there.
 */
using UnityEngine;

public class CreditScreenAnimate : MonoBehaviour {

	public float lerpTime;
	public float readTime;

	/// <summary>
	/// Fraction of the original y scale shown at the start; 1 means no growth.
	/// </summary>
	public float startPercent;

	private float startTime;

	private float height;

	private Vector3 origScale;
	private float origY;

	// Use this for initialization
	void Start () {

		this.startTime = Time.time;

		SpriteRenderer renderer = this.gameObject.GetComponent<SpriteRenderer>();
		// Measured before rescaling, so this is the full-size world height that later heights are
		// scaled from.
		this.height = renderer.bounds.size.y;

		this.origScale = this.transform.localScale;
		this.origY = this.transform.position.y;

		float newYScale = this.startPercent * this.origScale.y;
		this.transform.localScale = new Vector3(this.origScale.x, newYScale, this.origScale.z);

		float newHeight = this.height * newYScale / this.origScale.y;
		// Lowering the centre by half the lost height keeps the bottom edge in place: with height
		// 10 and startPercent 0.2 the new height is 2 and the centre moves down 4.
		float newYPos = this.origY - (this.height - newHeight)/2;
		this.transform.position = new Vector3(this.transform.position.x, newYPos, this.transform.position.z);
	}

	void Update ()
	{

		// The load comes readTime seconds after the growth ends.
		if (Time.time - this.startTime > this.lerpTime + this.readTime) {
			Application.LoadLevel(ChoiceState.instance.levelToLoad);
		}

		float percent = (Time.time - this.startTime) / this.lerpTime;

		if (percent >= 1) {
			this.transform.localScale = this.origScale;
			this.transform.position = new Vector3(this.transform.position.x, this.origY, this.transform.position.z);
		}
		else {
			// Maps percent 0..1 linearly onto startPercent..1; with startPercent 0.2, percent 0.5
			// gives 0.6 of the original scale.
			float newYScale = (percent * (1 - this.startPercent) + this.startPercent) * this.origScale.y;
			this.transform.localScale = new Vector3(this.origScale.x, newYScale, this.origScale.z);
			
			float newHeight = this.height * newYScale / this.origScale.y;
			float newYPos = this.origY - (this.height - newHeight)/2;
			this.transform.position = new Vector3(this.transform.position.x, newYPos, this.transform.position.z);
		}
	}



}
