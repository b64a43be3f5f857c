/*
 * Holds the player's persistent progress in static fields shared across scenes: settings, owned
 * weapons, three upgrade levels per weapon and for the barricades, and money. initInventory writes
 * defaults, and saveState copies these fields plus the Achivements counters into PlayerPrefs and
 * flushes them. loadState resets to defaults before overwriting them from PlayerPrefs when a prior
 * save exists, so it can be called repeatedly, as this component's Start and GameController.Start
 * both do, without leaving arrays null. clearProgress chains a reset, an Achivements reset and a
 * save so the wiped state persists.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
	// Save data to keep between sessions
	public static float volume;
	public static float sensitivity;
	/// <summary>
	/// The field name matches its PlayerPrefs key "dificulty"; changing the key alone would make
	/// existing saves load this as 0.
	/// </summary>
	public static int dificulty;
	
	// Weapons
	public static bool hasPistol;
	public static bool hasMP5;
	public static bool hasMosberg;
	public static bool hasSniper;
	public static bool hasFNSCAR;
	public static bool hasRG6;
	public static bool hasLTurret;
	public static bool hasRTurret;
	
	// Weapon upgrades
	public static int[] PistolUpgrades; // Damage/HP, Bullets per shot, Reloading Speed
	public static int[] MP5Upgrades;
	public static int[] MosbergUpgrades;
	public static int[] SniperUpgrades;
	public static int[] FNSCARUpgrades;
	public static int[] RG6Upgrades;
	public static int[] LTurretUpgrades;
	public static int[] RTurretUpgrades;
	
	/// <summary>
	/// Each entry is an upgrade level that GameController uses as an index into
	/// Shop.barricadesValues to set that barricade's max HP, so it must stay within that table's
	/// bounds; index 0 is the left border, 1 the middle and 2 the right.
	/// </summary>
	public static int[] barricadeUpgrades; // Armor, Armor, Armor
	
	public static int money; // Money for new upgrades
	
	/// <summary>
	/// Set to 1 by initInventory but neither written by saveState nor read by loadState; the
	/// running wave count lives in GameController.wave.
	/// </summary>
	public static int wave; // Current wave
	
	// Load the game at start
	void Start()
	{
		// Replaces whatever the static fields held with defaults, then with the stored save if
		// there is one.
		loadState();
	}
	
	// Nothing to do here
	void Update()
	{
		
	}
	
	// Reset all game data
	public static void initInventory()
	{
		// Default values at start
		volume = 1.0f;
		sensitivity = 1.0f;
		dificulty = 1;
		
		// Only the pistol is owned after a reset, so weaponsOwned returns 1 at that point.
		hasPistol = true;
		hasMP5 = false;
		hasMosberg = false;
		hasSniper = false;
		hasFNSCAR = false;
		hasRG6 = false;
		hasLTurret = false;
		hasRTurret = false;
		
		// Three slots per weapon, matching the three keys per weapon suffixed 1 to 3 in saveState
		// and loadState; a new int array starts every level at zero.
		PistolUpgrades = new int[3];
		MP5Upgrades = new int[3];
		MosbergUpgrades = new int[3];
		SniperUpgrades = new int[3];
		FNSCARUpgrades = new int[3];
		RG6Upgrades = new int[3];
		LTurretUpgrades = new int[3];
		RTurretUpgrades = new int[3];
		
		// All three barricades start at level 0, so their max HP begins at
		// Shop.barricadesValues[0].
		barricadeUpgrades = new int[3] ;
		
		money = 0;
		
		wave = 1;
	}
	
	// Store static data using PlayerPrefs
	public static void saveState()
	{
		PlayerPrefs.SetInt("saveFile",1); // A flag to see if there is already a saved session
		PlayerPrefs.SetFloat("volume", volume);
		PlayerPrefs.SetFloat("sensitivity", sensitivity);
		PlayerPrefs.SetInt("dificulty", dificulty);
		PlayerPrefs.SetInt("money",money);
		
		// PlayerPrefs has no bool type, so ownership is stored as 1 or 0; loadState treats any
		// value other than 1 as not owned.
		if(hasPistol)
			PlayerPrefs.SetInt("hasPistol",1);
		else
			PlayerPrefs.SetInt("hasPistol",0);
		
		if(hasMP5)
			PlayerPrefs.SetInt("hasMP5",1);
		else
			PlayerPrefs.SetInt("hasMP5",0);
		
		if(hasMosberg)
			PlayerPrefs.SetInt("hasMosberg",1);
		else
			PlayerPrefs.SetInt("hasMosberg",0);
		
		if(hasSniper)
			PlayerPrefs.SetInt("hasSniper",1);
		else
			PlayerPrefs.SetInt("hasSniper",0);
		
		if(hasFNSCAR)
			PlayerPrefs.SetInt("hasFNSCAR",1);
		else
			PlayerPrefs.SetInt("hasFNSCAR",0);
		
		if(hasRG6)
			PlayerPrefs.SetInt("hasRG6",1);
		else
			PlayerPrefs.SetInt("hasRG6",0);
		
		if(hasLTurret)
			PlayerPrefs.SetInt("hasLTurret",1);
		else
			PlayerPrefs.SetInt("hasLTurret",0);
		
		if(hasRTurret)
			PlayerPrefs.SetInt("hasRTurret",1);
		else
			PlayerPrefs.SetInt("hasRTurret",0);
		
		// Array index i is stored under key suffix i+1, e.g. PistolUpgrades[0] goes to
		// "PistolUpgrades1".
		PlayerPrefs.SetInt("PistolUpgrades1", PistolUpgrades[0]);
		PlayerPrefs.SetInt("PistolUpgrades2", PistolUpgrades[1]);
		PlayerPrefs.SetInt("PistolUpgrades3", PistolUpgrades[2]);
		
		PlayerPrefs.SetInt("MP5Upgrades1", MP5Upgrades[0]);
		PlayerPrefs.SetInt("MP5Upgrades2", MP5Upgrades[1]);
		PlayerPrefs.SetInt("MP5Upgrades3", MP5Upgrades[2]);
		
		PlayerPrefs.SetInt("MosbergUpgrades1", MosbergUpgrades[0]);
		PlayerPrefs.SetInt("MosbergUpgrades2", MosbergUpgrades[1]);
		PlayerPrefs.SetInt("MosbergUpgrades3", MosbergUpgrades[2]);
		
		PlayerPrefs.SetInt("SniperUpgrades1", SniperUpgrades[0]);
		PlayerPrefs.SetInt("SniperUpgrades2", SniperUpgrades[1]);
		PlayerPrefs.SetInt("SniperUpgrades3", SniperUpgrades[2]);
		
		PlayerPrefs.SetInt("FNSCARUpgrades1", FNSCARUpgrades[0]);
		PlayerPrefs.SetInt("FNSCARUpgrades2", FNSCARUpgrades[1]);
		PlayerPrefs.SetInt("FNSCARUpgrades3", FNSCARUpgrades[2]);
		
		PlayerPrefs.SetInt("RG6Upgrades1", RG6Upgrades[0]);
		PlayerPrefs.SetInt("RG6Upgrades2", RG6Upgrades[1]);
		PlayerPrefs.SetInt("RG6Upgrades3", RG6Upgrades[2]);
		
		PlayerPrefs.SetInt("LTurretUpgrades1", LTurretUpgrades[0]);
		PlayerPrefs.SetInt("LTurretUpgrades2", LTurretUpgrades[1]);
		PlayerPrefs.SetInt("LTurretUpgrades3", LTurretUpgrades[2]);
		
		PlayerPrefs.SetInt("RTurretUpgrades1", RTurretUpgrades[0]);
		PlayerPrefs.SetInt("RTurretUpgrades2", RTurretUpgrades[1]);
		PlayerPrefs.SetInt("RTurretUpgrades3", RTurretUpgrades[2]);
				
		PlayerPrefs.SetInt("barricadeUpgrades1", barricadeUpgrades[0]);
		PlayerPrefs.SetInt("barricadeUpgrades2", barricadeUpgrades[1]);
		PlayerPrefs.SetInt("barricadeUpgrades3", barricadeUpgrades[2]);
		
		// Every save also checkpoints the Achivements counters; their keys are separate from the
		// weapon upgrade keys above, e.g. "pistolUpgrades" versus "PistolUpgrades1".
		PlayerPrefs.SetInt("enemiesKilled", Achivements.enemiesKilled);
		PlayerPrefs.SetFloat("timeSpent", Achivements.timeSpent);
		PlayerPrefs.SetInt("moneyEarnt", Achivements.moneyEarnt);
		PlayerPrefs.SetInt("birdsKilled", Achivements.birdsKilled);
		PlayerPrefs.SetInt("maxEnemiesGrenade", Achivements.maxEnemiesGrenade);
		PlayerPrefs.SetInt("headshot", Achivements.headshot);
		PlayerPrefs.SetInt("maxHeadshotInARow", Achivements.maxHeadshotInARow);
		PlayerPrefs.SetInt("weaponsOwned", Achivements.weaponsOwned);
		PlayerPrefs.SetInt("pistolUpgrades", Achivements.pistolUpgrades);
		PlayerPrefs.SetInt("mp5Upgrades", Achivements.mp5Upgrades);
		PlayerPrefs.SetInt("mosbergUpgrades", Achivements.mosbergUpgrades);
		PlayerPrefs.SetInt("sniperUpgrades", Achivements.sniperUpgrades);
		PlayerPrefs.SetInt("scarUpgrades", Achivements.scarUpgrades);
		PlayerPrefs.SetInt("rg6Upgrades", Achivements.rg6Upgrades);
		PlayerPrefs.SetInt("lTurretUpgrades", Achivements.lTurretUpgrades);
		PlayerPrefs.SetInt("rTurretUpgrades", Achivements.rTurretUpgrades);
		PlayerPrefs.SetInt("barricadesUpgrades", Achivements.barricadesUpgrades);
		PlayerPrefs.SetInt("maxWaveReached", Achivements.maxWaveReached);
		PlayerPrefs.SetInt("achivementsEarnt", Achivements.achivementsEarnt);
		
		// Writes the modified preferences to disk now instead of relying on a later write.
		PlayerPrefs.Save();
	}
	
	// Load data with PlayerPrefs
	public static void loadState()
	{
		// Defaults come first so that, with no "saveFile" flag, the inventory is a fresh one; this
		// also allocates the arrays that the indexed reads below write into.
		initInventory();
		
		if(PlayerPrefs.HasKey("saveFile"))
		{
			// Apart from sensitivity, each key is read without a HasKey check, so a key missing
			// from an existing save reads as 0 (volume 0.0, hasPistol false) instead of keeping
			// its default.
			volume = PlayerPrefs.GetFloat("volume");
			if(PlayerPrefs.HasKey("sensitivity"))
			{
				sensitivity = PlayerPrefs.GetFloat("sensitivity");
			}
			else
			{
				sensitivity = 1.0f;
			}
				
			dificulty = PlayerPrefs.GetInt("dificulty");
			money = PlayerPrefs.GetInt("money");
			
			
			if(PlayerPrefs.GetInt("hasPistol")==1)
				hasPistol = true;
			else
				hasPistol = false;
			
			if(PlayerPrefs.GetInt("hasMP5")==1)
				hasMP5 = true;
			else
				hasMP5 = false;
			
			if(PlayerPrefs.GetInt("hasMosberg")==1)
				hasMosberg = true;
			else
				hasMosberg = false;
			
			if(PlayerPrefs.GetInt("hasSniper")==1)
				hasSniper = true;
			else
				hasSniper = false;
			
			if(PlayerPrefs.GetInt("hasFNSCAR")==1)
				hasFNSCAR = true;
			else
				hasFNSCAR = false;
			
			if(PlayerPrefs.GetInt("hasRG6")==1)
				hasRG6 = true;
			else
				hasRG6 = false;
			
			if(PlayerPrefs.GetInt("hasLTurret")==1)
				hasLTurret = true;
			else
				hasLTurret = false;
			
			if(PlayerPrefs.GetInt("hasRTurret")==1)
				hasRTurret = true;
			else
				hasRTurret = false;
			

			
			PistolUpgrades[0] = PlayerPrefs.GetInt("PistolUpgrades1");
			PistolUpgrades[1] = PlayerPrefs.GetInt("PistolUpgrades2");
			PistolUpgrades[2] = PlayerPrefs.GetInt("PistolUpgrades3");
			
			MP5Upgrades[0] = PlayerPrefs.GetInt("MP5Upgrades1");
			MP5Upgrades[1] = PlayerPrefs.GetInt("MP5Upgrades2");
			MP5Upgrades[2] = PlayerPrefs.GetInt("MP5Upgrades3");
			
			MosbergUpgrades[0] = PlayerPrefs.GetInt("MosbergUpgrades1");
			MosbergUpgrades[1] = PlayerPrefs.GetInt("MosbergUpgrades2");
			MosbergUpgrades[2] = PlayerPrefs.GetInt("MosbergUpgrades3");
			
			SniperUpgrades[0] = PlayerPrefs.GetInt("SniperUpgrades1");
			SniperUpgrades[1] = PlayerPrefs.GetInt("SniperUpgrades2");
			SniperUpgrades[2] = PlayerPrefs.GetInt("SniperUpgrades3");
			
			FNSCARUpgrades[0] = PlayerPrefs.GetInt("FNSCARUpgrades1");
			FNSCARUpgrades[1] = PlayerPrefs.GetInt("FNSCARUpgrades2");
			FNSCARUpgrades[2] = PlayerPrefs.GetInt("FNSCARUpgrades3");
			
			RG6Upgrades[0] = PlayerPrefs.GetInt("RG6Upgrades1");
			RG6Upgrades[1] = PlayerPrefs.GetInt("RG6Upgrades2");
			RG6Upgrades[2] = PlayerPrefs.GetInt("RG6Upgrades3");
			
			LTurretUpgrades[0] = PlayerPrefs.GetInt("LTurretUpgrades1");
			LTurretUpgrades[1] = PlayerPrefs.GetInt("LTurretUpgrades2");
			LTurretUpgrades[2] = PlayerPrefs.GetInt("LTurretUpgrades3");
			
			RTurretUpgrades[0] = PlayerPrefs.GetInt("RTurretUpgrades1");
			RTurretUpgrades[1] = PlayerPrefs.GetInt("RTurretUpgrades2");
			RTurretUpgrades[2] = PlayerPrefs.GetInt("RTurretUpgrades3");
						
			barricadeUpgrades[0] = PlayerPrefs.GetInt("barricadeUpgrades1");
			barricadeUpgrades[1] = PlayerPrefs.GetInt("barricadeUpgrades2");
			barricadeUpgrades[2] = PlayerPrefs.GetInt("barricadeUpgrades3");
			
			// Achivements counters are overwritten only when a save exists; initInventory does not
			// touch them, so without a save they keep whatever values they held before this call.
			Achivements.enemiesKilled = PlayerPrefs.GetInt("enemiesKilled");
			Achivements.timeSpent = PlayerPrefs.GetFloat("timeSpent");
			Achivements.moneyEarnt = PlayerPrefs.GetInt("moneyEarnt");
			Achivements.birdsKilled = PlayerPrefs.GetInt("birdsKilled");
			Achivements.maxEnemiesGrenade = PlayerPrefs.GetInt("maxEnemiesGrenade");
			Achivements.headshot = PlayerPrefs.GetInt("headshot");
			Achivements.maxHeadshotInARow = PlayerPrefs.GetInt("maxHeadshotInARow");
			Achivements.weaponsOwned = PlayerPrefs.GetInt("weaponsOwned");
			Achivements.pistolUpgrades = PlayerPrefs.GetInt("pistolUpgrades");
			Achivements.mp5Upgrades = PlayerPrefs.GetInt("mp5Upgrades");
			Achivements.mosbergUpgrades = PlayerPrefs.GetInt("mosbergUpgrades");
			Achivements.sniperUpgrades = PlayerPrefs.GetInt("sniperUpgrades");
			Achivements.scarUpgrades = PlayerPrefs.GetInt("scarUpgrades");
			Achivements.rg6Upgrades = PlayerPrefs.GetInt("rg6Upgrades");
			Achivements.lTurretUpgrades = PlayerPrefs.GetInt("lTurretUpgrades");
			Achivements.rTurretUpgrades = PlayerPrefs.GetInt("rTurretUpgrades");
			Achivements.barricadesUpgrades = PlayerPrefs.GetInt("barricadesUpgrades");
			Achivements.maxWaveReached  = PlayerPrefs.GetInt("maxWaveReached");
			Achivements.achivementsEarnt = PlayerPrefs.GetInt("achivementsEarnt");
		
		}
	}
	
	// Some helper functions
	public static int weaponsOwned()
	{
		// Counts the six hand-held weapon flags; the two turret flags are not included, so the
		// result ranges from 0 to 6.
		int total = 0;
		
		if(hasPistol)		total++;
		if(hasMP5)			total++;
		if(hasMosberg)		total++;
		if(hasSniper)		total++;
		if(hasFNSCAR)		total++;
		if(hasRG6)			total++;
		
		return total;
	}
	
	public static void clearProgress()
	{
		// saveState runs last so that the defaults and the cleared Achivements replace the stored
		// values and the "saveFile" flag is rewritten, which makes later loads read the reset
		// values rather than the old ones.
		initInventory();
		Achivements.reset();
		
		saveState();
	}
}
