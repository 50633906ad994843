/*
 * Fades a dfPanel's opacity toward 1 or 0 depending on on_Off, which panelOn and panelOff set.
 */
using UnityEngine;

public class PanelFader : MonoBehaviour 
{
	public dfPanel panel;
	public bool on_Off;
	public float speed = 1;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( !on_Off )
		{
			// With speed 1, a full fade takes one second; the value is clamped at 0.
			panel.Opacity -= speed * Time.deltaTime;
			if ( panel.Opacity <= 0 )
			{
				panel.Opacity = 0;
			}
		}
		
		if ( on_Off )
		{
			panel.Opacity += speed * Time.deltaTime;
			if ( panel.Opacity >= 1 )
			{
				panel.Opacity = 1;
			}
		}
	}
	
	public void panelOn()
	{
		on_Off = true;
	}
	
	public void panelOff()
	{
		on_Off = false;
	}
}
