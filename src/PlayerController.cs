using UnityEngine;

public class PlayerController : MonoBehaviour {

	// This is a really dirty Controller mix
	// Coding this (doing more than hit/fire/render/etc) was a big mistake
	// Do not repeat this at home
	
	public GameObject bullet;
	
	// Normal
	public float stability = 500.0f;
	public bool paused = true;
	
	Transform cameraTransform;

	void Start() {
		
		cameraTransform = GetComponentInChildren<Camera>().transform;
		
	}
	
	private bool inicializado = false;
	void Update()
    {
		// You fired on a menu or something weird, do some inits
		if(!inicializado)
		{
			inicializado = true;
			paused = true;
			doEnable(false);
			Screen.lockCursor = false;
		}
		
		// Mirrors GUIScript.paused, calling doEnable only when the state changes.
		if(paused)
		{
			if(!GUIScript.paused)
			{
				paused = false;
				doEnable(true);
			}
		}
		else
		{
			if(GUIScript.paused)
			{
				paused = true;
				doEnable(false);
			}
			else Achivements.timeSpent+=Time.deltaTime; // Just measure how much you played
		}
	}
	
	// Enable/Disable a bunch of stuff
	void doEnable(bool enabled)
	{
		// A timeScale of 0 makes Time.deltaTime 0, which freezes timers and physics that depend on
		// it.
		Time.timeScale = enabled ? 1 : 0;
		GetComponent<CharacterController>().enabled = enabled;
		GetComponent<MouseLook>().enabled = enabled;
		GetComponent<CharacterMotor>().canControl = enabled;
		Camera.mainCamera.GetComponent<MouseLook>().enabled = enabled;
	}
}
