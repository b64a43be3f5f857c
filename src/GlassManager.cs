using UnityEngine;

/// <summary>
/// Shared throttle for glass sounds; a break sound may play once this drops to zero or below.
/// </summary>
public class GlassManager : MonoBehaviour
{
	public static float timeToPlayAudio;

	// Use this for initialization
	void Start ()
	{
		timeToPlayAudio = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		timeToPlayAudio -= Time.deltaTime;
	}
}
