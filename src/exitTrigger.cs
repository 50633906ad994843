/*
 * Reports the first Player arrival after Start to gameManager, freezes that body by making it
 * kinematic, and plays the win sound, unless failTrigger reports failure.
 */
using UnityEngine;

public class exitTrigger : MonoBehaviour 
{
	public static bool hasReached;
	
	public GameObject gameManager;
	public AudioClip winSound;
	
	// Use this for initialization
	void Start () 
	{
		hasReached = false;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if ( col.collider.tag == "Player" && !hasReached && !failTrigger.hasFailed)
		{
			gameManager.SendMessage("reachedGoal");
			col.rigidbody.isKinematic = true;
			hasReached = true;
			AudioSource.PlayClipAtPoint(winSound, transform.position);
		}
	}
}
