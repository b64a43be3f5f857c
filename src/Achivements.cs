/*
 * Keeps session-wide gameplay counters as static fields that other scripts, such as the enemy and
 * bird damage handlers, increment directly, and turns them into 24 numbered achievement checks.
 * Start clears the counters through reset. Update then re-evaluates every check once every five
 * seconds, storing the tally in achivementsEarnt and recomputing weaponsOwned from the Inventory
 * ownership flags. isAchivementEarnt maps each index to one threshold test, and index 18 also
 * refreshes the upgrade totals through isWeaponMaxUpgraded.
 */
using UnityEngine;

public class Achivements : MonoBehaviour {
 
	public static int enemiesKilled;
	public static float timeSpent;
	public static int moneyEarnt;
	public static int birdsKilled;
	
	/// <summary>
	/// Running count of explosive kills. maxEnemiesGrenade holds its highest value and is what
	/// cases 12 and 13 test.
	/// </summary>
	public static int currEnemiesGrenade;
	public static int maxEnemiesGrenade;

	public static int headshot;
	/// <summary>
	/// Current headshot streak. The checks only read maxHeadshotInARow, the best streak, and case
	/// 14 needs 5 or more.
	/// </summary>
	public static int currHeadshotInARow;
	public static int maxHeadshotInARow;
	
	public static int weaponsOwned;
	
	public static int pistolUpgrades;
	public static int mp5Upgrades;
	public static int mosbergUpgrades;
	public static int sniperUpgrades;
	public static int scarUpgrades;
	public static int rg6Upgrades;
	public static int lTurretUpgrades;
	public static int rTurretUpgrades;
	public static int barricadesUpgrades;
	
	public static int maxWaveReached;
	
	public static int achivementsEarnt;
	
	/// <summary>
	/// Seconds until the next achievement tally. It starts at 5, so the first check runs five
	/// seconds after load.
	/// </summary>
	private float cooldown = 5.0f;
	
	// Use this for initialization
	void Start () {
		reset();
	}
	
	// Update is called once per frame
	void Update () {
		
		cooldown -= Time.deltaTime;
		if (cooldown < 0.0f) {
			
			cooldown = 5.0f;
			
			// Case 23 reads achivementsEarnt, which is only written after this loop, so it sees
			// the tally from the previous pass: 23 or more achievements must already have been
			// counted one pass earlier.
			int achievementsEarntCheck = 0;
			for (int i = 0; i < 24; i++) {
				if (isAchivementEarnt(i))
					achievementsEarntCheck++;
			}
			// Taking the maximum means a check that later turns false does not lower the stored
			// tally; only reset brings it back to zero.
			achivementsEarnt = Mathf.Max(achievementsEarntCheck, achivementsEarnt);
			
			weaponsOwned = (Inventory.hasPistol?1:0) + (Inventory.hasMP5?1:0) + (Inventory.hasMosberg?1:0) + (Inventory.hasSniper?1:0) + (Inventory.hasFNSCAR?1:0) + (Inventory.hasRG6?1:0);
		}
	}
	
	public static void reset() {
		enemiesKilled = 0;
		timeSpent = 0;
		moneyEarnt = 0;
		birdsKilled = 0;
	
		currEnemiesGrenade = 0;
		maxEnemiesGrenade = 0;
	
		headshot = 0;
		currHeadshotInARow = 0;
		maxHeadshotInARow = 0;
	
		// Starts at 1 rather than 0. Update overwrites it from the six Inventory flags on each
		// tally.
		weaponsOwned = 1;
	
		pistolUpgrades = 0;
		mp5Upgrades = 0;
		mosbergUpgrades = 0;
		sniperUpgrades = 0;
		scarUpgrades = 0;
		rg6Upgrades = 0;
		lTurretUpgrades = 0;
		rTurretUpgrades = 0;
		barricadesUpgrades = 0;

		maxWaveReached = 0;
	
		achivementsEarnt = 0;
	}
	
	/// <summary>
	/// Also refreshes the per-weapon, turret and barricade upgrade counters as a side effect. Cases
	/// 19 and 20 read them, so they rely on case 18 running first in the loop.
	/// </summary>
	public static bool isWeaponMaxUpgraded() {
		pistolUpgrades = Inventory.PistolUpgrades[0] + Inventory.PistolUpgrades[1] + Inventory.PistolUpgrades[2];
		mp5Upgrades = Inventory.MP5Upgrades[0] + Inventory.MP5Upgrades[1] + Inventory.MP5Upgrades[2];
		mosbergUpgrades = Inventory.MosbergUpgrades[0] + Inventory.MosbergUpgrades[1] + Inventory.MosbergUpgrades[2];
		sniperUpgrades = Inventory.SniperUpgrades[0] + Inventory.SniperUpgrades[1];
		scarUpgrades = Inventory.FNSCARUpgrades[0] + Inventory.FNSCARUpgrades[1] + Inventory.FNSCARUpgrades[2];
		rg6Upgrades = Inventory.RG6Upgrades[0] + Inventory.RG6Upgrades[1] + Inventory.RG6Upgrades[2];
		lTurretUpgrades = Inventory.LTurretUpgrades[0] + Inventory.LTurretUpgrades[1] + Inventory.LTurretUpgrades[2];
		rTurretUpgrades = Inventory.RTurretUpgrades[0] + Inventory.RTurretUpgrades[1] + Inventory.RTurretUpgrades[2];
		barricadesUpgrades = Inventory.barricadeUpgrades[0] + Inventory.barricadeUpgrades[1] + Inventory.barricadeUpgrades[2];

		// True when the largest of the five three-slot weapon totals is exactly 15, e.g. pistol
		// slots 5+5+5. The sniper has two slots, so its target is 10 instead. The turret and
		// barricade totals computed above do not affect the result.
		if (Mathf.Max(new int[]{pistolUpgrades, 
      		                    mp5Upgrades, 
			                    mosbergUpgrades,
			                    scarUpgrades,
			                    rg6Upgrades}) == 15)
			return true;
		
		if (sniperUpgrades == 10)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Returns whether achievement i is earned by comparing one counter against a fixed threshold.
	/// Because the tests use strict greater-than, maxWaveReached &gt; 9 needs wave 10. Indices
	/// outside 0 to 23 fall to default and return false.
	/// </summary>
	public static bool isAchivementEarnt(int i) {
		bool result = false;
		switch(i) {
		case 0:
			if (maxWaveReached > 9) {
				result = true;
			}
			break;
		case 1:
			if (maxWaveReached > 49) {
				result = true;
			}
			break;
		case 2:
			if (maxWaveReached > 99) {
				result = true;
			}
			break;
		case 3:
			if (moneyEarnt > 99) {
				result = true;
			}
			break;
		case 4:
			if (moneyEarnt > 999) {
				result = true;
			}
			break;
		case 5:
			if (moneyEarnt > 9999) {
				result = true;
			}
			break;
		case 6:
			if (timeSpent > 1800) {
				result = true;
			}
			break;
		case 7:
			if (timeSpent > 3600) {
				result = true;
			}
			break;
		case 8:
			if (timeSpent > 7200) {
				result = true;
			}
			break;
		case 9:
			if (enemiesKilled > 99) {
				result = true;
			}
			break;
		case 10:
			if (enemiesKilled > 999) {
				result = true;
			}
			break;
		case 11:
			if (enemiesKilled > 9999) {
				result = true;
			}
			break;
		case 12:
			if (maxEnemiesGrenade > 2) {
				result = true;
			}
			break;
		case 13:
			if (maxEnemiesGrenade > 4) {
				result = true;
			}
			break;
		case 14:
			if (maxHeadshotInARow > 4) {
				result = true;
			}
			break;
		case 15:
			if (headshot > 9) {
				result = true;
			}
			break;
		case 16:
			if (headshot > 99) {
				result = true;
			}
			break;
		case 17:
			if (weaponsOwned == 6) {
				result = true;
			}
			break;
		case 18:
			if (isWeaponMaxUpgraded()) {
				result = true;
			}
			break;
		case 19:
			if (barricadesUpgrades == 15) {
				result = true;
			}
			break;
		case 20:
			if (Mathf.Max(rTurretUpgrades, lTurretUpgrades) == 15) {
				result = true;
			}
			break;
		case 21:
			if (birdsKilled > 0) {
				result = true;
			}
			break;
		case 22:
			if (birdsKilled > 9) {
				result = true;
			}
			break;
		case 23:
			if (achivementsEarnt > 22) {
				result = true;
			}
			break;
		default:
			result = false;
			break;
		}
		return result;
	}
}
