/*
 * Static obstacle flags and score are shared by every instance and outlive a reloaded stage. The
 * throwStarted and skipped flags belong to each stage, set by starting and hasSkipped.
 */
using UnityEngine;

public class stageManager : MonoBehaviour 
{
	public static bool wBall;
	public static bool container;
	public static bool spade;
	public static bool lunchBox;
	public static bool crate;
	public static bool lift;
	
	public static int score;
	
	public bool throwStarted;
	public bool skipped;
	
	public void starting()
	{
		throwStarted = true;
	}
	
	public void hasSkipped()
	{
		skipped = true;
	}
	
	public void addToScore(int pain)
	{
		score += pain;
	}
}
