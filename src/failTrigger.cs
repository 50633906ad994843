/*
 * The first Player-tagged collider to enter before the exit is reached sends "failed" to
 * gameManager. The shared static flag blocks repeats until Start clears it.
 */
using UnityEngine;

public class failTrigger : MonoBehaviour 
{
	public static bool hasFailed;
	
	public GameObject gameManager;
	
	// Use this for initialization
	void Start () 
	{
		hasFailed = false;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if ( col.collider.tag == "Player" && !hasFailed && !exitTrigger.hasReached)
		{
			gameManager.SendMessage("failed");
			hasFailed = true;
		}
	}
}
