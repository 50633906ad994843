/*
 * Moves the object left in its local space at speed units per second, and deactivates it offTime
 * seconds after each activation.
 */
using UnityEngine;

public class SimpleMove : MonoBehaviour 
{
	public float speed = 5.0f;
	public float offTime = 3.0f;
	public bool beenCalled;

	void OnEnable()
	{
		if ( !beenCalled )
		{
			beenCalled = true;
			Invoke( "turnOff", offTime );
		}
	}
	
	void OnDisable()
	{
		beenCalled = false;
		CancelInvoke();
	}
	
	void Update ()
	{
		transform.Translate( Vector3.left * speed * Time.deltaTime );
	}
	
	public void turnOff()
	{
		gameObject.SetActive(false);
	}
}
