using UnityEngine;

public class KnockbackOnCollision : MonoBehaviour 
{
	/**
	 * How fast we want the rigidbody to move away from center when hit
	 */
	public Vector2 KnockbackVelocity;
	
	/**
	 * This is the rigidbody that we will manipulate upon collision
	 */
	public Rigidbody2D ToManipulate;
		
	/**
	 * String representing layer that contains things that we want to detect
	 * a collision with
	 */
	public string InteractionLayer;
	
	private int layer;
	
	// Use this for initialization
	void Start ()
	{
		// NameToLayer returns -1 for an unknown name, and then no collider matches.
		this.layer = LayerMask.NameToLayer(this.InteractionLayer);
	}
	
	void OnCollisionEnter2D (Collision2D collision)
	{		
		if (collision.collider.gameObject.layer == this.layer) 
		{
			// Replaces the current velocity outright with the same vector, whatever direction the
			// hit came from.
			this.ToManipulate.velocity = this.KnockbackVelocity;
		}
	}
}
