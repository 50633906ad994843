// Stand-in for the Daikon Forge GUI controls that the scripts set. Nothing is drawn: a control only holds
// whether it shows, its opacity (kept within 0..1) and its text or value, for the host to read.
using System;
using UnityEngine;

public class dfControl : MonoBehaviour
{
	float opacity = 1;
	public bool IsVisible;

	public float Opacity
	{
		get { return opacity; }
		set { opacity = Math.Clamp(value, 0, 1); }
	}
}

public class dfPanel : dfControl
{
}

public class dfButton : dfControl
{
}

public class dfLabel : dfControl
{
	public string Text;
}

public class dfSlider : dfControl
{
	public float Value;
}
