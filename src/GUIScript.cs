using UnityEngine;

/// <summary>
/// The menus while paused (play, shop, achievements, options, clear progress) and, during play,
/// the wave number and the game over blending. The other scripts read and set its static flags.
/// </summary>
public class GUIScript : MonoBehaviour {
	
	public static bool paused = true; // Menu on screen, game frozen
	public static bool inGame; // A game has been started
	public static int waveNumber;
	public static bool initWave; // Set by GameController to show the wave number
	public static bool initGameOver; // Set by GameController to blend to black
	public static bool playGameOver; // Read and cleared by WeaponController to play its sound
	
	public GUIStyle style;
	public Texture2D black;
	public float waveShowTime = 3.0f;
	
	private int page; // 0 menu, 1 shop, 2 achievements, 3 options
	private int rows; // Lines drawn so far this OnGUI
	private float waveTimeLeft;
	private float blackTimeLeft;
	
	private static string[] gunRows = {"Damage", "Magazine", "Precision"};
	private static string[] shotgunRows = {"Damage", "Magazine", "Pellets"};
	private static string[] launcherRows = {"Damage", "Magazine", "Radius"};
	private static string[] turretRows = {"Damage", "Fire rate", "Radius"};
	private static string[] barricades = {"Left", "Middle", "Right"};
	
	// One line per case of Achivements.isAchivementEarnt
	private static string[] achivements = {
		"Reach wave 10", "Reach wave 50", "Reach wave 100",
		"Earn $100", "Earn $1000", "Earn $10000",
		"Play 30 minutes", "Play 1 hour", "Play 2 hours",
		"Kill 100 zombies", "Kill 1000 zombies", "Kill 10000 zombies",
		"Kill 3 with one grenade", "Kill 5 with one grenade",
		"5 headshots in a row", "10 headshots", "100 headshots",
		"Own all 6 weapons", "Max out a weapon", "Max out all barricades", "Max out a turret",
		"Kill a bird", "Kill 10 birds", "Earn all the others"};
	
	// A new level starts in the menu
	void Start () {
		paused = true;
		inGame = false;
	}
	
	void Update () {
		AudioListener.volume = Inventory.volume;
		
		// During play the wave text and the black blend count down here, once a frame (OnGUI runs once
		// per GUI event), and Escape pauses
		if (!paused) {
			if (initWave) {
				initWave = false;
				waveTimeLeft = waveShowTime;
			}
			waveTimeLeft -= Time.deltaTime;
			if (initGameOver) {
				initGameOver = false;
				playGameOver = true;
				blackTimeLeft = 1.0f;
			}
			blackTimeLeft -= Time.deltaTime;
			
			if (Input.GetKeyDown(KeyCode.Escape)) {
				paused = true;
				page = 0;
			}
		}
	}
	
	void OnGUI () {
		rows = 0;
		if (paused) {
			if (page == 0)
				menu();
			else if (page == 1)
				shop();
			else if (page == 2)
				achivementsList();
			else
				options();
		} else {
			showWave();
			showGameOver();
		}
	}
	
	// Lines fill a column from the top, then the next one
	Rect row () {
		Rect r = new Rect(20 + (rows / 22) * 260, 20 + (rows % 22) * 26, 250, 24);
		rows++;
		return r;
	}
	
	void menu () {
		if (GUI.Button(row(), inGame ? "Resume" : "Play")) {
			paused = false;
			inGame = true;
		}
		if (GUI.Button(row(), "Shop")) page = 1;
		if (GUI.Button(row(), "Achievements")) page = 2;
		if (GUI.Button(row(), "Options")) page = 3;
		if (GUI.Button(row(), "Clear progress")) Inventory.clearProgress();
	}
	
	void back () {
		if (GUI.Button(row(), "Back")) page = 0;
	}
	
	void shop () {
		back();
		GUI.Label(row(), "Money: $" + Inventory.money, style);
		item(ref Inventory.hasPistol, "Pistol", Shop.weaponPrices[0], Inventory.PistolUpgrades, Shop.pistolUpgradesPrices, gunRows);
		item(ref Inventory.hasMP5, "MP5", Shop.weaponPrices[1], Inventory.MP5Upgrades, Shop.mp5UpgradesPrices, gunRows);
		item(ref Inventory.hasMosberg, "Mosberg", Shop.weaponPrices[2], Inventory.MosbergUpgrades, Shop.mosbergUpgradesPrices, shotgunRows);
		item(ref Inventory.hasSniper, "Sniper", Shop.weaponPrices[3], Inventory.SniperUpgrades, Shop.sniperUpgradesPrices, gunRows);
		item(ref Inventory.hasFNSCAR, "FN SCAR", Shop.weaponPrices[4], Inventory.FNSCARUpgrades, Shop.fnscarUpgradesPrices, gunRows);
		item(ref Inventory.hasRG6, "RG6", Shop.weaponPrices[5], Inventory.RG6Upgrades, Shop.rg6UpgradesPrices, launcherRows);
		item(ref Inventory.hasLTurret, "Left turret", Shop.weaponPrices[6], Inventory.LTurretUpgrades, Shop.browningUpgradesPrices, turretRows);
		item(ref Inventory.hasRTurret, "Right turret", Shop.weaponPrices[6], Inventory.RTurretUpgrades, Shop.browningUpgradesPrices, turretRows);
		for (int i = 0; i < 3; i++)
			upgrade(barricades[i] + " barricade", Inventory.barricadeUpgrades, i, Shop.barricadesUpgradesPrices);
	}
	
	// A weapon or turret: a buy button until owned, then one upgrade button per row of its prices
	void item (ref bool owned, string name, int price, int[] levels, int[][] prices, string[] rowNames) {
		if (!owned) {
			if (GUI.Button(row(), "Buy " + name + " $" + price) && pay(price)) {
				owned = true;
				Inventory.saveState();
			}
		} else {
			for (int i = 0; i < prices.Length; i++)
				upgrade(name + " " + rowNames[i], levels, i, prices[i]);
		}
	}
	
	// Levels run 0 to 5; prices[level] buys the next one
	void upgrade (string name, int[] levels, int i, int[] prices) {
		int level = levels[i];
		string price = level < 5 ? " $" + prices[level] : " max";
		if (GUI.Button(row(), name + " " + level + "/5" + price) && level < 5 && pay(prices[level])) {
			levels[i]++;
			Inventory.saveState();
		}
	}
	
	// Takes the price from the money only when the money covers it
	bool pay (int price) {
		if (Inventory.money < price)
			return false;
		Inventory.money -= price;
		return true;
	}
	
	void achivementsList () {
		back();
		int earnt = 0;
		for (int i = 0; i < achivements.Length; i++) {
			bool e = Achivements.isAchivementEarnt(i);
			if (e) earnt++;
			GUI.Label(row(), achivements[i] + (e ? ": earned" : ": not earned"), style);
		}
		GUI.Label(row(), "Earned " + earnt + " of " + achivements.Length, style);
	}
	
	void options () {
		back();
		GUI.Label(row(), "Volume", style);
		float volume = GUI.HorizontalSlider(row(), Inventory.volume, 0.0f, 1.0f);
		GUI.Label(row(), "Sensitivity", style);
		float sensitivity = GUI.HorizontalSlider(row(), Inventory.sensitivity, 0.1f, 3.0f);
		if (volume != Inventory.volume || sensitivity != Inventory.sensitivity) {
			Inventory.volume = volume;
			Inventory.sensitivity = sensitivity;
			Inventory.saveState();
		}
	}
	
	// "Wave N" fades in over the first half of waveShowTime and out over the second
	void showWave () {
		if (waveTimeLeft > 0.0f) {
			GUI.color = new Color(1, 1, 1, Mathf.Sin(Mathf.PI * waveTimeLeft / waveShowTime));
			GUI.Label(new Rect(Screen.width/2-100, Screen.height/2-60, 200, 40), "Wave " + waveNumber, style);
			GUI.color = Color.white;
		}
	}
	
	// Black over the whole screen, fading out over 1 second
	void showGameOver () {
		if (blackTimeLeft > 0.0f) {
			GUI.color = new Color(0, 0, 0, blackTimeLeft);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black);
			GUI.color = Color.white;
		}
	}
}
