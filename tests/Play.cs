using System.IO;
using UnityEngine;

// The game's statics and the engine's world are shared, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the host: its scenes, a new progress file, and its typed commands.
/// </summary>
static class Play {
	
	public static StringWriter output;
	public static readonly string prefs = Path.Combine(Path.GetTempPath(), "zombie-tests-prefs.txt");
	
	// Loads the scene and runs its first frame, in which every Start runs
	public static void start (string scene = "mainlevel") {
		Engine.reset();
		Engine.output = output = new StringWriter();
		File.Delete(prefs);
		Engine.prefsFile(prefs);
		UnityEngine.Random.seed = 3;
		GameController.wave = 0;
		GameController.enemiesOnStage = 0;
		KongAPI.isConnected = false;
		Scenes.register();
		Application.LoadLevel(scene);
		Engine.frame();
	}
	
	// Runs host commands and returns what they printed
	public static string run (params string[] commands) {
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands)
			Commands.run(c);
		return output.ToString().Substring(from);
	}
	
	public static GameController game { get { return Engine.find("controller").GetComponent<GameController>(); } }
	public static WeaponController weapon { get { return Engine.find("weapon").GetComponent<WeaponController>(); } }
	
	// An enemy of the scene's prefab, standing and striking the barricade of its route
	public static EnemyController enemy (float x, float z, int hp, int routeID) {
		GameObject g = (GameObject)Object.Instantiate(game.enemy[0], new Vector3(x, 0, z), Quaternion.Euler(0, 180, 0));
		EnemyController e = g.GetComponent<EnemyController>();
		e.HP = hp;
		e.routeID = routeID;
		return e;
	}
}
