/*
 * Relays this object's 2D collision enter, stay and exit callbacks as parameterless events, so
 * another script can react to them; each event fires only when it has subscribers.
 */
using UnityEngine;

public class NotifyParentOfCollisions : MonoBehaviour {

	public delegate void CollisionEventHandler();
	
	public event CollisionEventHandler OnCollisionEnter2DEvent;
	
	public event CollisionEventHandler OnCollisionStay2DEvent;
	
	public event CollisionEventHandler OnCollisionExit2DEvent;
	
	
	/// <summary>
	/// Declared without the Collision2D parameter, so no contact details are passed on.
	/// </summary>
	private void OnCollisionEnter2D()
	{		
		if (this.OnCollisionEnter2DEvent != null) 
		{
			this.OnCollisionEnter2DEvent ();
		}
	}
	
	private void OnCollisionStay2D()
	{		
		if (this.OnCollisionStay2DEvent != null) 
		{
			this.OnCollisionStay2DEvent ();
		}
	}
	
	private void OnCollisionExit2D()
	{		
		if (this.OnCollisionExit2DEvent != null) 
		{
			this.OnCollisionExit2DEvent ();
		}
	}
}
