/*
 * Static price and stat tables for weapons, weapon upgrades and barricades, all filled by
 * initShop. Each upgrade table is an array of rows, and each row holds six entries indexed by an
 * upgrade level, so valid levels run from 0 to 5. WeaponController.updateWeapons reads the values
 * tables at the levels stored in Inventory. Every field stays null until initShop runs, so
 * initShop has to be called before that read.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

	// precios de las armas
	public static int[] weaponPrices;
	
	// precios de las mejoras de las armas
	public static int[][] pistolUpgradesPrices;
	/// <summary>
	/// In each values table that updateWeapons reads, row 0 is bullet damage and row 1 is magazine
	/// size. What row 2 feeds differs by weapon.
	/// </summary>
	public static int[][] pistolUpgradeValues;
	public static int[][] mp5UpgradesPrices;
	public static int[][] mp5UpgradeValues;
	public static int[][] mosbergUpgradesPrices;
	public static int[][] mosbergUpgradeValues;
	public static int[][] sniperUpgradesPrices;
	public static int[][] sniperUpgradeValues;
	public static int[][] fnscarUpgradesPrices;
	public static int[][] fnscarUpgradeValues;
	public static int[][] rg6UpgradesPrices;
	public static int[][] rg6UpgradeValues;
	public static int[][] browningUpgradesPrices;
	public static int[][] browningUpgradeValues;
	public static int[] barricadesUpgradesPrices;
	public static int[] barricadesValues;
	
	/// <summary>
	/// Allocates fresh arrays on every call, replacing any earlier ones with the same values.
	/// </summary>
	public static void initShop() {
	
		// armas
		weaponPrices =    new int[] {0,		100,	300,	500,	1000,	5000,	1000};
		
		// mejoras de armas
		pistolUpgradesPrices = new int[][] {	new int[] {20,   50,  100,  200,  500,  1000},
												new int[] {20,   50,  100,  200,  500,  1000},
												new int[] {20,   50,  100,  200,  500,  1000}};
		
		// Row 2 is the pistol's spread radius in screen pixels, so a higher level tightens it.
		// Level 0 scatters rays up to 20 pixels from the centre; level 5 scatters them up to 3
		// pixels.
		pistolUpgradeValues = new int[][] {		new int[] {1,   2,    4,    8,    15,   20},
												new int[] {18,  24,   30,   36,   40,   60},
												new int[] {20,  15,   12,   10,   5,    3}};
		// The prices tables have the same shape as the matching values tables, with one entry per
		// level in each row.
		mp5UpgradesPrices = new int[][] {	new int[] {50,   100,  200,  300,  500,  1000},
											new int[] {50,   100,  200,  300,  500,  1000},
											new int[] {50,   100,  200,  300,  500,  1000}};
		
		mp5UpgradeValues = new int[][] {	new int[] {1,   2,    4,    6,    8,    10},
											new int[] {20,  36,   40,   48,   60,   80},
											new int[] {20,  15,   12,   10,   5,    3}};
		mosbergUpgradesPrices = new int[][] {	new int[] {50,   100,  300,  500,  1000, 2000},
												new int[] {50,   100,  300,  500,  1000, 2000},
												new int[] {50,   100,  300,  500,  1000, 2000}};
		
		// Row 2 here is the number of rays cast per shot for weapon 2, from 6 at level 0 to 16 at
		// level 5.
		mosbergUpgradeValues = new int[][] {	new int[] {1,   2,    4,    6,    8,    10},
												new int[] {4,   6,    8,    10,   16,   20},
												new int[] {6,   8,    10,   12,   14,   16}};
		sniperUpgradesPrices = new int[][] {	new int[] {100,   200,  500,  800,  1000, 1500},
												new int[] {100,   200,  500,  800,  1000, 1500}};
		
		// This table has only two rows, damage and magazine size, and updateWeapons reads no third
		// sniper upgrade.
		sniperUpgradeValues = new int[][] {	new int[] {10,   15,    20,    30,    40,   60},
											new int[] {6,   8,    10,   16,   20,   26}};
		fnscarUpgradesPrices = new int[][] {	new int[] {100,   500,  1000,  2000,  5000, 10000},
												new int[] {100,   500,  1000,  2000,  5000, 10000},
												new int[] {100,   500,  1000,  2000,  5000, 10000}};
		
		fnscarUpgradeValues = new int[][] {	new int[] {3,  5,    8,    12,    20,   25},
											new int[] {20,  40,   60,   80,    100,  200},
											new int[] {40,  30,   20,   10,    5,    3}};
		
		rg6UpgradesPrices = new int[][] {	new int[] {100,  500,  1000,  2000,  5000, 10000},
											new int[] {100,  200,  500,   800,   1000, 2000},
											new int[] {100,  500,  1000,  2000,  5000, 10000}};
		
		// updateWeapons divides row 2 by 10 to get grenadeRadius, so level 0 gives 2.0 and level 5
		// gives 4.8.
		rg6UpgradeValues = new int[][] {	new int[] {1,   2,    4,    8,    12,   20},
											new int[] {4,   6,    8,    10,   16,   20},
											new int[] {20,  24,   28,   32,   40,   48}};
		browningUpgradesPrices = new int[][] {	new int[] {100,   500,  1000,  2000,  5000, 10000},
												new int[] {100,   500,  1000,  2000,  5000, 10000},
												new int[] {100,   500,  1000,  2000,  5000, 10000}};
		
		browningUpgradeValues = new int[][] {	new int[] {1,  2,    4,    8,    15,   20},
												new int[] {10,  8,   7,   6,    5,    3},
												new int[] {40,  50,  60,   70,    80,  100}};
		
		
		//precios de las mejoras de barricadas y los valores de vida de una barricada
		barricadesUpgradesPrices =	new int[] 	{100,   200,  500,  1000, 2000, 5000};
		// Both barricade arrays hold exactly six entries, so any index above 5 into either one
		// throws.
		barricadesValues =			new int[] 	{50,    100,  200,  500,  1000, 2000};
	}
}
