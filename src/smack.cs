/*
 * Turns hard impacts on a body part into pain and feedback. When a collision's relative speed
 * exceeds forceHit, it spawns the hit object, sends the part's message to the PainManager-tagged
 * object, adds the impact speed to ThrowScript's pain total and plays a random smack clip. The
 * messageLabel methods set static flags on stageManager.
 */
using UnityEngine;

public class smack : MonoBehaviour 
{

    public AudioClip[] smacks;
    public float forceHit = 7;
	public GameObject painManager;
	
	public GameObject hit;
	
	public bool is_Head;
	public bool is_Chest;
	public bool is_ArmL;
	public bool is_ArmR;
	public bool is_ShoulderL;
	public bool is_ShoulderR;
	public bool is_LegL;
	public bool is_LegR;
	
	public bool is_ThigeL;
	public bool is_ThigeR;

	// Use this for initialization
	void Start () 
	{
		// FindWithTag returns one active object with that tag, and every SendMessage below goes to
		// it.
		painManager = GameObject.FindWithTag("PainManager");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnCollisionEnter(Collision col)
	{
		// With forceHit 7, an impact at 10 adds 10 pain, while one at 6 adds nothing and spawns no
		// effect.
		if ( col.relativeVelocity.magnitude > forceHit )
		{
			Instantiate(hit, transform.position, transform.rotation);
			
			// The checks are independent, so a part with two flags set adds the impact speed twice
			// and plays two clips.
			if ( is_Head )
			{
				painManager.SendMessage ("is_Head");
				ThrowScript.addPain(col.relativeVelocity.magnitude);
				
				breakSound();
			}
			
			if ( is_Chest )
			{
				painManager.SendMessage ("is_Chest");
				ThrowScript.addPain(col.relativeVelocity.magnitude);
				breakSound();
			}
			
			if ( is_ArmL )
			{
				painManager.SendMessage ("is_ArmL");
				ThrowScript.addPain(col.relativeVelocity.magnitude);
				
				breakSound();
			}
			
			if ( is_ArmR )
			{
				painManager.SendMessage ("is_ArmR");
				ThrowScript.addPain(col.relativeVelocity.magnitude);
				
				breakSound();
			}
			
			if ( is_ShoulderL )
			{
				painManager.SendMessage ("is_ShoulderL");
				ThrowScript.addPain(col.relativeVelocity.magnitude);
				
				breakSound();
			}
			
			if ( is_ShoulderR )
			{
				painManager.SendMessage ("is_ShoulderR");
				ThrowScript.addPain(col.relativeVelocity.magnitude);
				
				breakSound();
			}
			
			if ( is_LegL )
			{
				painManager.SendMessage ("is_LegL");
				ThrowScript.addPain(col.relativeVelocity.magnitude);
				breakSound();
			}
			
			if ( is_LegR )
			{
				painManager.SendMessage ("is_LegR");
				ThrowScript.addPain(col.relativeVelocity.magnitude);
				breakSound();
			}
			
			if ( is_ThigeL )
			{
				painManager.SendMessage ("is_ThigeL");
				ThrowScript.addPain(col.relativeVelocity.magnitude);
				breakSound();
			}
			
			if ( is_ThigeR )
			{
				painManager.SendMessage ("is_ThigeR");
				ThrowScript.addPain(col.relativeVelocity.magnitude);
				
				breakSound();
			}			
		}
	}
	
	public void breakSound()
	{
		// The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
		// smacks.Length - 1.
		AudioSource.PlayClipAtPoint(smacks[Random.Range(0, smacks.Length)], transform.position);
	}
	
	public void messageLabel_WBall()
	{
		stageManager.wBall = true;
	}
	
	public void messageLabel_Container()
	{
		stageManager.container = true;
	}
	
	public void messageLabel_Spade()
	{
		stageManager.spade = true;
	}
	
	public void messageLabel_LunchBox()
	{
		stageManager.lunchBox = true;
	}
	
	public void messageLabel_Crate()
	{
		stageManager.crate = true;
	}
	
	public void messageLabel_Lift()
	{
		stageManager.lift = true;
	}
}
