/*
 * Raises OnDestroyEvent when Unity destroys this object, if anything has subscribed.
 */
using UnityEngine;

public class NotifyOnDestroy : MonoBehaviour {
	
	public delegate void DestructionHandler();
	
	public event DestructionHandler OnDestroyEvent;
	
	private void OnDestroy()
	{		
		if (OnDestroyEvent != null) 
		{
			OnDestroyEvent();
		}
	}
}
