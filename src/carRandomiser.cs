using UnityEngine;

public class carRandomiser : MonoBehaviour 
{

	public Material[] carMats;
	public Color[] colors;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void changeMat()
	{
		// Edits shared materials, so every user of them changes; an empty colors array throws.
		carMats[0].color = colors[Random.Range(0, colors.Length)]; 
		carMats[1].color = colors[Random.Range(0, colors.Length)]; 
	}
}
