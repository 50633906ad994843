/*
 * Flashes body-part materials on one renderer yellow for half a second when a hit message arrives,
 * then returns them to white. Each is_ method sets its part's color and flag and schedules the
 * matching _OFF method by name. Update recolors all eight materials every frame from the flags.
 * Material indices are 0 head, 1 right leg, 2 chest, 3 left thigh, 4 left leg, 5 left arm, 6 right
 * thigh and 7 right arm.
 */
using UnityEngine;

public class PainManager : MonoBehaviour 
{
	public bool headIsOn;
	public bool chestIsOn;
	public bool armIsOn_R;
	public bool armIsOn_L;
	public bool legIsOn_R;
	public bool legIsOn_L;
	public bool thigeIsOn_R;
	public bool thigeIsOn_L;
	
	
	/// <summary>
	/// Color.Lerp clamps t to 0..1, and Time.time counts seconds since start. After the first
	/// second, each material is plain yellow while its flag is set and white otherwise; only during
	/// that first second do the colors blend.
	/// </summary>
	void Update ()
	{
		if ( legIsOn_R )
		{
			renderer.materials[1].color =  Color.Lerp (Color.white, Color.yellow, Time.time);
		}
		if ( !legIsOn_R )
		{
			renderer.materials[1].color =  Color.Lerp (Color.yellow, Color.white, Time.time);
		}
		
		if ( legIsOn_L )
		{
			renderer.materials[4].color =  Color.Lerp (Color.white, Color.yellow, Time.time);
		}
		if ( !legIsOn_L )
		{
			renderer.materials[4].color =  Color.Lerp (Color.yellow, Color.white, Time.time);
		}
		
		if ( thigeIsOn_R )
		{
			renderer.materials[6].color =  Color.Lerp (Color.white, Color.yellow, Time.time);
		}
		if ( !thigeIsOn_R )
		{
			renderer.materials[6].color =  Color.Lerp (Color.yellow, Color.white, Time.time);
		}
		
		if ( thigeIsOn_L )
		{
			renderer.materials[3].color =  Color.Lerp (Color.white, Color.yellow, Time.time);
		}
		if ( !thigeIsOn_L )
		{
			renderer.materials[3].color =  Color.Lerp (Color.yellow, Color.white, Time.time);
		}
		
		if ( chestIsOn )
		{
			renderer.materials[2].color = Color.Lerp (Color.white, Color.yellow, Time.time);
		}
		if ( !chestIsOn )
		{
			renderer.materials[2].color = Color.Lerp (Color.yellow, Color.white, Time.time);	
		}
		
		if ( headIsOn )
		{
			renderer.materials[0].color =  Color.Lerp (Color.white, Color.yellow, Time.time);
		}
		if ( !headIsOn )
		{
			renderer.materials[0].color =  Color.Lerp (Color.yellow, Color.white, Time.time);
		}
		
		if ( armIsOn_R )
		{
			renderer.materials[7].color =  Color.Lerp (Color.white, Color.yellow, Time.time);
		}
		if ( !armIsOn_R )
		{
			renderer.materials[7].color =  Color.Lerp (Color.yellow, Color.white, Time.time);
		}
		
		if ( armIsOn_L )
		{
			renderer.materials[5].color =  Color.Lerp (Color.white, Color.yellow, Time.time);
		}
		if ( !armIsOn_L )
		{
			renderer.materials[5].color =  Color.Lerp (Color.yellow, Color.white, Time.time);
		}
	}
	
	public void is_LegL()
	{
		renderer.materials[4].color = Color.yellow;
		legIsOn_L = true;
		// Invoke calls by name. A second hit within 0.5 s schedules another call, so hits at 0 s
		// and 0.3 s clear the flag at 0.5 s and again at 0.8 s.
		Invoke("LegL_OFF", 0.5F);
	}
	
	public void LegL_OFF()
	{
		legIsOn_L = false;
	}
	
	public void is_LegR()
	{
		renderer.materials[1].color = Color.yellow;
		legIsOn_R = true;
		Invoke("LegR_OFF", 0.5F);
	}
	
	public void LegR_OFF()
	{
		legIsOn_R = false;
	}
	
	public void is_ThigeR()
	{
		renderer.materials[6].color = Color.yellow;
		thigeIsOn_R = true;
		Invoke("ThigeR_OFF", 0.5F);
	}
	
	public void ThigeR_OFF()
	{
		thigeIsOn_R = false;
	}
	
	public void is_ThigeL()
	{
		renderer.materials[3].color = Color.yellow;
		thigeIsOn_L = true;
		Invoke("ThigeL_OFF", 0.5F);
	}
	
	public void ThigeL_OFF()
	{
		thigeIsOn_L = false;
	}
	
	public void is_Chest()
	{
		renderer.materials[2].color = Color.yellow;
		chestIsOn = true;
		Invoke("chest_OFF", 0.5F);
	}
	
	public void chest_OFF()
	{
		chestIsOn = false;
	}
	
	public void is_Head()
	{
		renderer.materials[0].color = Color.yellow;
		headIsOn = true;
		Invoke("head_OFF", 0.5F);
	}
	
	public void head_OFF()
	{
		headIsOn = false;
	}
	
	public void is_ArmR()
	{
		renderer.materials[7].color =  Color.yellow;
		armIsOn_R = true;
		Invoke("ArmR_OFF", 0.5F);
	}
	
	public void ArmR_OFF()
	{
		armIsOn_R = false;
	}
	
	public void is_ArmL()
	{
		// Update reassigns this material's color every frame from armIsOn_L, so the red set here
		// is replaced by the next Update.
		renderer.materials[5].color = Color.red;
		armIsOn_L = true;
		Invoke("ArmL_OFF", 0.5F);
	}
	
	public void ArmL_OFF()
	{
		armIsOn_L = false;
	}
}
