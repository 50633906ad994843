/*
 * Runs one throw level. fallGuy stays inactive until launch, idle shows the controls four seconds
 * after Start, the two power values sweep between about 0 and 5500, and jumper launches
 * fallGuyRoot with them. Pain builds in a static total and shows as a whole number until the level
 * ends. A win comes from reachedGoal or from the launched body resting for endTimer seconds, and a
 * loss comes from failed. Each outcome shows a panel and sends ShowChartboostAd to the object
 * found in Start.
 */
using UnityEngine;

public class ThrowScript : MonoBehaviour 
{

	public bool hasStarted;
	public bool goalReached;
	public bool hasFailed;
	public bool heightStop;
	public bool fwdStop;
	public bool fwdSlider;
	public bool up;
	public bool down;
	public bool hasWon;

	public GameObject fallGuyRoot;
	public GameObject intro_Player;
	public GameObject fallGuy;
	
	public GameObject startCam;
	public GameObject mainCam;
	
	public GameObject redGrid;
	
	public GameObject chartboost;
	
	/// <summary>
	/// Static, so every caller of addPain adds to one shared total; Start resets it to 0.
	/// </summary>
	public static float pain =0;
	public float fwdPower;
	public float upPower = 150;
	public float upSliderSpeed = 1;
	public float endTimer = 5;
	
	public Vector3 velocity;
	
	public int painInt;
	public dfLabel painCounter;
	public dfLabel painGO_Counter;
	public dfLabel painWIN_Counter;
	public dfPanel winPanel;
	public dfPanel goPanel;
	
	public dfButton firstButton;
	
	public dfButton skipBtn;
	
	public dfSlider upSlider;
	public dfSlider leftSlider; 
	
	public AudioClip throwSound;
	public AudioClip PressedSound;
	public AudioClip PressedSound2;
	
	public Animator anim_Intro_Player;
	
	void Start()
	{	
		chartboost = GameObject.Find("ChartboostPersistentObject");
		fallGuy.SetActive(false);
		
		pain = 0;
		Invoke("idle",4.0F);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		leftSlider.Value = fwdPower;
		upSlider.Value = upPower;
		
		velocity = fallGuyRoot.rigidbody.velocity;
		
		// Magnitude is never negative, so this needs the body fully at rest. endTimer is not
		// restored when the body moves again, so rest periods add up.
		if ( velocity.magnitude <= 0 && hasStarted == true && !hasFailed )
		{
			endTimer -= Time.deltaTime;
			
			if ( endTimer <= 0 && !hasWon )
			{
				endTimer = 0;
				hasWon = true;
				skipLevel();
			}
		}
		
		if (Input.GetKey(KeyCode.N))
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		
		// up and down are shared by both sweeps and only flip at the limits, so if both are false
		// neither power moves. With upSliderSpeed 2750, a sweep from 0 to 5500 takes two seconds.
		if ( !heightStop )
		{
			if ( up )
			{
				fwdPower += upSliderSpeed*Time.deltaTime;
				if ( fwdPower >= 5500 )
				{
					up = false;
					down = true;
				}
			}
			
			if ( down )
			{
				fwdPower -= upSliderSpeed*Time.deltaTime;
				if ( fwdPower <= 0 )
				{
					up = true;
					down = false;
				}
			}
		}
		
		if ( fwdStop )
		{
			if ( up )
			{
				upPower += upSliderSpeed*Time.deltaTime;
				if ( upPower >= 5500 )
				{
					up = false;
					down = true;
				}
			}
			
			if ( down )
			{
				upPower -= upSliderSpeed*Time.deltaTime;
				if ( upPower <= 0 )
				{
					up = true;
					down = false;
				}
			}
		}
		
		if ( !goalReached && !hasFailed )
		{
			// The cast truncates, so pain 12.9 shows as 12. The counters stop updating once the
			// goal is reached or the level fails.
			painInt = (int)pain;
			painCounter.Text = painInt.ToString();
			painGO_Counter.Text = painInt.ToString();
			painWIN_Counter.Text = painInt.ToString();
		}
		
		// hasWon is shared with the end timer, so whichever win path sets it first blocks the
		// other.
		if ( goalReached && !hasWon )
		{
			hasWon = true;
			winPanel.IsVisible = true;
			winPanel.Opacity += 0.5F*Time.deltaTime;
			
			SendMessageUpwards("addToScore",painInt);
			print ("Pain is " + painInt);
			
			chartboost.SendMessage("ShowChartboostAd");				
		}
		
		if ( hasFailed )
		{
			goPanel.IsVisible = true;
			goPanel.Opacity += 0.5F*Time.deltaTime;
		}	
	}
	
	public void starter()
	{
		hasStarted = true;
		fallGuy.SetActive(true);
		fallGuy.transform.parent = null;
		intro_Player.SetActive(false);
		AudioSource.PlayClipAtPoint(throwSound, transform.position);
		Invoke("showSkipBtn", 3.0F);
		SendMessageUpwards("starting");
	}
	
	public void idle()
	{
		anim_Intro_Player.SetTrigger("Idle");
		redGrid.SetActive(true);
		upSlider.IsVisible = true;
		firstButton.IsVisible = true;
	}
	
	public void reachedGoal()
	{
		if ( !goalReached )
		{
			goalReached = true;
			winPanel.SendMessage ("panelOn");
			fallGuy.SetActive(false);
		}
	}
	
	public void failed()
	{
		if ( !hasFailed )
		{
			hasFailed = true;
			fallGuy.SetActive(false);
			chartboost.SendMessage("ShowChartboostAd");
		}
	}
	
	public void showSkipBtn()
	{
		skipBtn.IsVisible = true;
	}
	
	public void setHeight()
	{
		heightStop = true;
		AudioSource.PlayClipAtPoint(PressedSound, transform.position);
	}
	
	public void setFwd()
	{
		fwdStop = false;
		heightStop = false;
		AudioSource.PlayClipAtPoint(PressedSound, transform.position);
	}
	
	public void jumper()
	{
		starter();
		
		// starter runs first, so the body is active before forces are added. With the default
		// ForceMode, fwdPower 2000 and upPower 150 give a force of (0, 150, -2000).
		fallGuyRoot.rigidbody.AddForce(-Vector3.forward * fwdPower);
		fallGuyRoot.rigidbody.AddForce(Vector3.up * upPower);
		
		AudioSource.PlayClipAtPoint(PressedSound2, transform.position);
	}
	
	/// <summary>
	/// Unlike the win branch in Update, nothing here checks hasWon, so each call resends addToScore
	/// and the ad message.
	/// </summary>
	public void skipLevel()
	{
		SendMessageUpwards("hasSkipped");
		SendMessageUpwards("addToScore",painInt);
		winPanel.IsVisible = true;
		winPanel.Opacity += 0.5F*Time.deltaTime;
		winPanel.SendMessage ("panelOn");
		
		chartboost.SendMessage("ShowChartboostAd");
	}
	
	public static void addPain (float pn)
	{
		pain += pn;	
	}
}
