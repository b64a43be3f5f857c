using UnityEngine;

public class RadarScript : MonoBehaviour
{
	
	public Texture2D radar; // Radar image
	public Texture2D redDot; // Enemy
	public Texture2D greenDot; // Player
	
	private Rect[] redRects; // One rect per enemy (will store its x, y)
	private Rect greenRect; // Just player x, y
	
	private float updateTime = 2.0f; // Refresh enemies
	private float timeToUpdate;
	
	/// <summary>
	/// These are world coordinates that map to the radar's top left corner.
	/// </summary>
	private float zeroZ = 86.6f;
	private float zeroX = 98.1f;
	
	private float baseZ = 1.5789f;
	private float baseX = 1.445f;
	
	// Start data
	void Start ()
	{
		// Starting below 0 makes the first OnGUI refresh, so redRects exists before the cached
		// branch reads it.
		timeToUpdate = -1.0f;
	}
	
	// Draw the radar
	void OnGUI () 
	{
		if(!GUIScript.paused)
		{
			// OnGUI can run several times per frame, once for each GUI event. This countdown
			// therefore runs out sooner than updateTime.
			timeToUpdate-=Time.deltaTime;
			
			GUI.DrawTexture(new Rect(20, 20 , 128, 128), radar);
			
			if(timeToUpdate<0.0f)
			{
				timeToUpdate = updateTime;
				
				// Find all enemies and store their coords
				GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
				redRects = new Rect[enemies.Length];
				
				for(int i=0;i<enemies.Length;i++)
				{
					// World z sets the radar x and world x sets the radar y, both inverted. For
					// z=40 and x=50: (86.6-40)*1.5789 gives 73, and (98.1-50)*1.445 gives 69, so
					// the dot is drawn at (93, 89).
					redRects[i] = new Rect(20 + (int)((zeroZ - enemies[i].transform.position.z) * baseZ), 20 + (int)((zeroX - enemies[i].transform.position.x) * baseX), 3, 3);
					GUI.DrawTexture(redRects[i], redDot);
				}
				
				// Find player and store his coords
				GameObject player = GameObject.FindGameObjectWithTag("Player");
				// Needs an object tagged "Player". FindGameObjectWithTag returns null when there
				// is none.
				greenRect = new Rect(20 + (int)((zeroZ - player.transform.position.z) * baseZ), 20 + (int)((zeroX - player.transform.position.x) * baseX), 3, 3);
				GUI.DrawTexture(greenRect, greenDot);
			}
			else // Draw the cached positions between refreshes
			{
				GUI.DrawTexture(greenRect, greenDot);
				for(int i=0; i<redRects.Length;i++)
					GUI.DrawTexture(redRects[i], redDot);
			}
		}
	}
}
