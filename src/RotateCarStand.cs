/*
 * Turns this object about its Y axis at 10 degrees per second; inside FixedUpdate, Time.deltaTime
 * gives the fixed step.
 */
using UnityEngine;

public class RotateCarStand : MonoBehaviour 
{
#region PUBLIC VAR
	
	private float speed =10.0f;
#endregion PUBLIC VAR

#region MONO BEHAVIOUR
	// Use this for initialization
	void Start () 
	{		
	}
	
	void FixedUpdate () 
	{
		transform.Rotate(0,Time.deltaTime * speed ,0);
	}
#endregion MONO BEHAVIOUR
}
