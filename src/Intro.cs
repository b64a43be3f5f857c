/*
 * Fades a GUI texture's alpha up past 1, holds it for showTime seconds, fades it back below 0,
 * then loads the "mainlevel" scene.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
	public float fadeSpeed = 100.0f;
	public float showTime = 2.0f;
	
	private float currAlpha;
	private float showTimeLeft;
	
	private bool fadeIn;
	
	// Start the logo animation
	void Start()
	{
		fadeIn = true;
		currAlpha = 0.0f;
		showTimeLeft = showTime;
	}
	
	// Fade in / out / show / etc
	void Update()
	{
		if(fadeIn)
		{
			print(guiTexture.color);
			
			// With the default fadeSpeed of 100 and a 0.02 s frame, alpha gains 2 per frame, so
			// the fade in takes one frame.
			currAlpha+= fadeSpeed*Time.deltaTime;
			guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, Mathf.Min(currAlpha, 1.0f));
			
			if(currAlpha>1.0f)
				fadeIn = false;
		}
		else if(showTimeLeft>0.0f)
			showTimeLeft-=Time.deltaTime;
		else
		{
			guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, currAlpha);
			currAlpha-= fadeSpeed*Time.deltaTime;
			
			if(currAlpha<0.0f)
				loadLevel();
		}
	}
	
	// Load the main menu
	void loadLevel()
	{
		Application.LoadLevel("mainlevel");	
	}
}
