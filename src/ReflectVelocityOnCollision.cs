using UnityEngine;

public class ReflectVelocityOnCollision : MonoBehaviour 
{
	/**
	 * How fast we want the rigidbody to move away from center when hit
	 */
	public Vector2 KnockbackVelocityRatio;
	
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
	private Vector2 lastVelocity;
	
	// Use this for initialization
	void Start ()
	{
		this.layer = LayerMask.NameToLayer(this.InteractionLayer);
	}

	/// <summary>
	/// Velocity is stored each physics step because it has already changed by the time
	/// OnCollisionEnter2D runs.
	/// </summary>
	void FixedUpdate() {
		this.lastVelocity = this.ToManipulate.velocity;
	}
	
	void OnCollisionEnter2D (Collision2D collision)
	{		
		if (collision.gameObject.layer == this.layer) 
		{
			// E.g. a last velocity of (4,-2) with ratio (-1,1) gives (-4,-2).
			this.ToManipulate.velocity = Vector2.Scale(this.lastVelocity, this.KnockbackVelocityRatio);
		}
	}
}
