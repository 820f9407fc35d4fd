using UnityEngine;

public class PatrolAI : MonoBehaviour 
{
	/**
	 * The minimum x value we want this object to patrol
	 */
	public float MinX;
	
	/**
	 * The maximum x value we want this object to patrol
	 */
	public float MaxX;

	/**
	 * How fast this object will try to move when applying force functions
	 */
	public float MovementForce;
	
	private bool MovingLeft;
	
	// Use this for initialization
	void Start () 
	{
		this.MovingLeft = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Direction flips only after a bound has been passed, so momentum can carry the object
		// beyond it. Patrol starts leftward.
		if (!this.MovingLeft) {
			if (this.transform.position.x > this.MaxX) {
				this.MovingLeft = true;
			}
		}
		
		if (this.MovingLeft) {
			if (this.transform.position.x < this.MinX) {
				this.MovingLeft = false;
			}
		}
		
		float movementForce = this.MovementForce;
		
		if (this.MovingLeft) {
			movementForce *= -1;
		}
		
		// Force is added on every Update, not only in the physics step.
		rigidbody2D.AddForce(new Vector2(movementForce, 0));
	}
}
