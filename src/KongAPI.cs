/*
 * Asks the hosting web page's Kongregate support script to initialise once, keeping this object
 * across scene loads, and stores the user info passed back to OnKongregateAPILoaded. send always
 * logs, but forwards a stat to the page only after that callback has set isConnected.
 */
using UnityEngine;

// Kongregate API to report player stats
public class KongAPI : MonoBehaviour {

	// Connection info
	public static string username = "Guest";
	public static bool isConnected = false;
	public static int userId;
	public static string gameAuthToken = "";
	
	// Connect to Kongregate API
    public void OnKongregateAPILoaded(string userInfoString) {
        isConnected = true;
        Debug.Log("Connected to Kongregate.");

        // Expects "id|name|token"; fewer than three fields or a non-numeric id makes this throw.
        string[] userInfoParams = userInfoString.Split("|"[0]);
        userId = int.Parse(userInfoParams[0]);
        username = userInfoParams[1];
        gameAuthToken = userInfoParams[2];
    }
	

    void Awake() {
        if (!isConnected) {
            DontDestroyOnLoad(this);
            Application.ExternalEval(
               "if(typeof(kongregateUnitySupport) != 'undefined'){" +
               "kongregateUnitySupport.initAPI('KongAPI', 'OnKongregateAPILoaded');" +
               "}");
        }
    }
	
	// Post numeric value
	public static void send(string stat, int val)
	{
		Debug.Log("Submit to Kongregate : "+stat+" - "+val);
		
		if(isConnected)
			Application.ExternalCall("kongregate.stats.submit", stat, val);
	}

}
