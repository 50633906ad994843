/*
 * Sends ShowAd to the named object only on the first Start, since the static flag persists across
 * scene loads.
 */
using UnityEngine;

public class appLovinScript : MonoBehaviour 
{
	public GameObject appLovin;
	public static bool shown;
	
	// Use this for initialization
	void Start () 
	{
		appLovin = GameObject.Find("ApplovinPersistentObject");
		
		if ( !shown )
		{
			shown = true;
			appLovin.SendMessage("ShowAd");
		}
	}
}
