using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the wave loop: it refills the barricades, spawns each wave's enemies one at a time, and
/// resets everything when any barricade falls.
/// </summary>
public class GameController : MonoBehaviour
{
	
	public GUIStyle[] styles;
	public GUIScript guiScript;
	public Transform[] spawnPoints;
	public Transform[] routes;
	
	public GameObject[] enemy;
	private int maxEnemy = 1;
	
	public Texture2D[] imgBarricades;
	
	
	public static int[] barricadeHP = null; // 0 left border, 1 middle, 2 right border
	public static int[] maxBarricadeHP;
	
	public static int wave = 0; // Wave id
	
	public static int enemiesOnStage = 0; // Enemies currently on stage
	private int enemiesLeftFromWave = 0; // Enemies left to spawn
	private float timeLeft = 0.0f; // Time between spawns
	
	// Do necessary inits
	void Start()
	{
		Shop.initShop();
		Inventory.loadState();
		
		// All three barricades start at the base tier, Shop.barricadesValues[0]. Purchased tiers
		// are applied later in OnGUI while the game is paused.
		barricadeHP = new int[]{Shop.barricadesValues[0],Shop.barricadesValues[0],Shop.barricadesValues[0]};
		maxBarricadeHP = new int[]{Shop.barricadesValues[0],Shop.barricadesValues[0],Shop.barricadesValues[0]};
		
		
	}
	
	// Render barricades data during the game
	// Or update new values
	void OnGUI()
	{	
		if(!GUIScript.paused)
		{
			GUI.DrawTexture(new Rect(Screen.width/2-237, 20 , 144, 64), imgBarricades[0]);
			GUI.DrawTexture(new Rect(Screen.width/2-77, 20 , 144, 64), imgBarricades[1]);
			GUI.DrawTexture(new Rect(Screen.width/2+93, 20 , 144, 64), imgBarricades[2]);
			
			// The style follows the remaining fraction. With a max of 300, HP of 201 or more uses
			// styles[0], 101 to 200 uses styles[1], and 100 or less uses styles[2].
			if(barricadeHP[0]>maxBarricadeHP[0]*0.6666f)
				GUI.Label (new Rect(Screen.width/2-237, 90 , 144, 32), ""+barricadeHP[0]+"/"+maxBarricadeHP[0], styles[0]);
			else if(barricadeHP[0]>maxBarricadeHP[0]*0.3333f)
				GUI.Label (new Rect(Screen.width/2-237, 90 , 144, 32), ""+barricadeHP[0]+"/"+maxBarricadeHP[0], styles[1]);
			else 
				GUI.Label (new Rect(Screen.width/2-237, 90 , 144, 32), ""+barricadeHP[0]+"/"+maxBarricadeHP[0], styles[2]);
			
			if(barricadeHP[1]>maxBarricadeHP[1]*0.6666f)
				GUI.Label (new Rect(Screen.width/2-77, 90 , 144, 32), ""+barricadeHP[1]+"/"+maxBarricadeHP[1], styles[0]);
			else if(barricadeHP[1]>maxBarricadeHP[1]*0.3333f)
				GUI.Label (new Rect(Screen.width/2-77, 90 , 144, 32), ""+barricadeHP[1]+"/"+maxBarricadeHP[1], styles[1]);
			else 
				GUI.Label (new Rect(Screen.width/2-77, 90 , 144, 32), ""+barricadeHP[1]+"/"+maxBarricadeHP[1], styles[2]);
			
			if(barricadeHP[2]>maxBarricadeHP[2]*0.6666f)
				GUI.Label (new Rect(Screen.width/2+93, 90 , 144, 32), ""+barricadeHP[2]+"/"+maxBarricadeHP[2], styles[0]);
			else if(barricadeHP[2]>maxBarricadeHP[2]*0.3333f)
				GUI.Label (new Rect(Screen.width/2+93, 90 , 144, 32), ""+barricadeHP[2]+"/"+maxBarricadeHP[2], styles[1]);
			else 
				GUI.Label (new Rect(Screen.width/2+93, 90 , 144, 32), ""+barricadeHP[2]+"/"+maxBarricadeHP[2], styles[2]);
		}else{ // Menu mode
			// Max HP is only ever raised, to the bought tier, and the barricade is refilled when
			// that happens. A lower tier never reduces it.
			for(int i=0;i<3;i++)
				if(maxBarricadeHP[i]<Shop.barricadesValues[Inventory.barricadeUpgrades[i]])
				{
					maxBarricadeHP[i] = Shop.barricadesValues[Inventory.barricadeUpgrades[i]];
					barricadeHP[i] = maxBarricadeHP[i];
				}
		}
		
		if(GUIScript.inGame) // Draw money
			GUI.Label (new Rect(20, 160 , 128, 32), "$"+Inventory.money, styles[3]);
	}
	
	// Update game contents
	void Update()
	{
		
		// Spawn enemies and update game states
		if(!GUIScript.paused && !gameOver)
		{
			// A new wave starts only when nothing is left to spawn and enemiesOnStage has come
			// back to 0.
			if(enemiesOnStage==0 && enemiesLeftFromWave==0)
			{
				initWave();
			}
			
			if(enemiesLeftFromWave>0)
			{
				timeLeft-=Time.deltaTime;
				if(timeLeft<0.0f)
				{
					// The next spawn comes after a random 0 to 3 seconds. Because timeLeft is 0
					// when a wave starts, the first enemy spawns on the first frame.
					timeLeft = Random.value*3.0f;
					enemiesLeftFromWave--;
					spawnEnemy();
				}
			}
			
			if(!gameOver){
				// Any single barricade at 0 or below ends the run.
				if(barricadeHP[0]<1 || barricadeHP[1]<1 || barricadeHP[2]<1)
				{
					gameOver = true;
					// gameOver is set before the coroutine starts, so this check fires only once
					// per defeat.
					StartCoroutine(initGameOver());
				}
			}
		}
	}
	
	// Another wave init
	private bool gameOver = false;
	void initWave()
	{
		gameOver = false;
		barricadeHP[0] = maxBarricadeHP[0];
		barricadeHP[1] = maxBarricadeHP[1];
		barricadeHP[2] = maxBarricadeHP[2];
		
		wave++;
		if(Achivements.maxWaveReached<wave)
		{
			Achivements.maxWaveReached = wave;
		}
		
		// wave/3 is integer division, so CeilToInt has nothing to round. Wave 7 gives 10 + 2 = 12
		// enemies.
		enemiesLeftFromWave = 10 + Mathf.CeilToInt(wave/3);
		
		GUIScript.waveNumber = wave;
		GUIScript.initWave = true; // Fade in/out the wave number text
		
		Inventory.saveState();
		KongAPI.send("maxWaveReached", Achivements.maxWaveReached);
	}
	
	// Game was over, restart everything
	IEnumerator initGameOver()
	{
		GUIScript.initGameOver = true; // Black blending 1 second
		
		// Setting wave to 0 makes the next initWave start again at wave 1.
		wave = 0;
		enemiesOnStage = 0;
		enemiesLeftFromWave = 0;
		timeLeft = 0.0f;
		
		// Destroy all current enemies
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject e in enemies)
			if(e!=null)
				Destroy(e);
		
		// At this point the game would be "off" for 4 secs
		// It makes no harm if there are some more recent kills (player would have missed them)
		// But it's a bit unfair if something hits the player during that time
		// For now is quite OK
		yield return new WaitForSeconds(4.0f);
		// Clearing gameOver lets Update start a new wave once the 4 second wait is over.
		gameOver = false;
	}

	
	// Spawn a single enemy
	void spawnEnemy()
	{
		
		// Integer division again: waves 1 to 9 allow only enemy[0], and waves 10 to 19 allow
		// enemy[0] or enemy[1]. The clamp keeps the index inside the enemy array.
		maxEnemy = Mathf.CeilToInt(wave/10+1);
		maxEnemy = Mathf.Clamp(maxEnemy, 1, enemy.Length);
		
		int rand = Random.Range(0,spawnPoints.Length);
		GameObject t = (GameObject)Instantiate(enemy[Random.Range(0,maxEnemy)], spawnPoints[rand].position, spawnPoints[rand].rotation);
		t.GetComponent<EnemyController>().HP = wave;
		t.GetComponent<EnemyController>().price = wave;
		// Wave 12 gives 12/5 + 1 = 3 damage.
		t.GetComponent<EnemyController>().damage = Mathf.Clamp(Mathf.CeilToInt(wave/5+1), 1, 1000);
		
		// routes is indexed by the spawn point index, so it needs at least as many entries as
		// spawnPoints.
		t.GetComponent<EnemyController>().setRoute(routes[rand]);
		
		// Spawn point 0 maps to route ID 1, point 1 maps to 0, and every other point maps to 2.
		if(rand==0)
			t.GetComponent<EnemyController>().routeID = 1;
		else if(rand==1)
			t.GetComponent<EnemyController>().routeID = 0;
		else
			t.GetComponent<EnemyController>().routeID = 2;
		
		t.GetComponent<EnemyController>().initRoute();
		
		enemiesOnStage++;
	}
}
