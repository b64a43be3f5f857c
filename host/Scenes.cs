/*
 * Builds the game's two scenes in code and fills every field that the game scripts read, so the
 * game needs no asset or scene file. register names the layers and gives Engine one builder per
 * scene, and Engine runs a builder when Application.LoadLevel asks for its name. mainLevel makes
 * the damage-number and shell prefabs, then the controller object that holds GameController and
 * its helpers, then the ground, the three lanes, the player with the weapon, the two turrets and
 * the bird spawner, passing the prefabs to each. The static weapon and move tables set the weapon
 * order that the per-weapon arrays in player follow, and they name the gun's animation clips.
 */
using UnityEngine;

/// <summary>
/// The scenes "intro" and "mainlevel", built in code from the game's own scripts as the engine
/// would load them; no Unity scene file is read. Art and sounds are named blank placeholders.
/// The main level lies in the square that RadarScript maps: the three lanes run from spawn points
/// at z 75 to barricades at z 35, and the player stands at z 25 facing the middle lane.
/// </summary>
public static class Scenes {
	
	/// <summary>
	/// A weapon's index here is its index in every per-weapon array in player. Each name joined
	/// with each move names a clip, for example "mp5_reload".
	/// </summary>
	static readonly string[] weapons = {"pistol", "mp5", "mosberg", "sniper", "scar", "rg6"};
	static readonly string[] moves = {"_up", "_down", "_load", "_front_shoot", "_side_shoot", "_reload", "_tofront", "_toside"};
	/// <summary>
	/// moveLengths[i] is the length of clip moves[i]. For example, every "_load" clip, such as
	/// "sniper_load", lasts 1.5 seconds. The six weapons times eight moves give 48 clips.
	/// </summary>
	static readonly float[] moveLengths = {0.5f, 0.5f, 1.5f, 0.2f, 0.2f, 0.8f, 0.3f, 0.3f};
	
	public static void register () {
		Engine.layerNames[0] = "Default";
		Engine.layerNames[8] = "Bullet";
		// Layer 10 must be named Enemy. enemy() looks the body parts' layer up by this name, and
		// GrenadeScript's OverlapSphere masks 1 << 10, so the name and the number have to match.
		Engine.layerNames[10] = "Enemy";
		// Only the builders are stored here. A scene is built when LoadLevel asks for it by name.
		Engine.addScene("intro", intro);
		Engine.addScene("mainlevel", mainLevel);
	}
	
	static void intro () {
		GameObject logo = new GameObject("logo");
		logo.AddComponent<GUITexture>();
		logo.AddComponent<Intro>();
		// The host's "kong" command finds this object by the name "KongAPI".
		new GameObject("KongAPI").AddComponent<KongAPI>();
	}
	
	static void mainLevel () {
		// As a prefab it stays out of the frame loop, and only its clones show numbers. Each clone
		// fades over time_to_fade, which is 1 second.
		GameObject damage = Engine.prefab(new GameObject("damage"));
		damage.AddComponent<TextMesh>();
		damage.AddComponent<MeshRenderer>();
		damage.AddComponent<GuiPrefabScript>().time_to_fade = 1.0f;
		GameObject shell = Engine.prefab(new GameObject("shell"));
		shell.AddComponent<Rigidbody>();
		
		GameObject controller = new GameObject("controller");
		// Before GameController, whose Start loads the saved counters that this one's Start resets
		controller.AddComponent<Achivements>();
		GameController game = controller.AddComponent<GameController>();
		GUIScript gui = controller.AddComponent<GUIScript>();
		controller.AddComponent<Inventory>();
		controller.AddComponent<GlassManager>();
		RadarScript radar = controller.AddComponent<RadarScript>();
		game.guiScript = gui;
		game.styles = new GUIStyle[] {style("green"), style("yellow"), style("red"), style("money")};
		game.imgBarricades = new Texture2D[] {texture("barricade left"), texture("barricade middle"), texture("barricade right")};
		// Only one enemy type exists, so every zombie is a clone of this prefab.
		game.enemy = new GameObject[] {enemy(damage)};
		gui.style = style("menu");
		gui.black = texture("black");
		radar.radar = texture("radar");
		radar.redDot = texture("red dot");
		radar.greenDot = texture("green dot");
		
		// The box's centre is 0.5 below y 0 and it is 1 high, so its top is at y 0. It spans x 4
		// to 104 and z -4 to 96, which covers the lanes, the barricades and the player.
		make("ground", new Vector3(54, -0.5f, 46), new Vector3(100, 1, 100)).tag = "dirt";
		
		// Spawn point i starts route i; GameController sends point 0 to the middle barricade (ID 1),
		// point 1 to the left one (ID 0) and point 2 to the right one (ID 2).
		float[] lanes = {54, 40, 68};
		int[] barricadeOfLane = {1, 0, 2};
		game.spawnPoints = new Transform[3];
		game.routes = new Transform[3];
		for (int i = 0; i < 3; i++) {
			float x = lanes[i];
			game.spawnPoints[i] = make("spawn point " + i, new Vector3(x, 0, 75)).transform;
			// Turned 180 degrees about y, so spawned zombies face -z, toward the barricades at z
			// 35.
			game.spawnPoints[i].rotation = Quaternion.Euler(0, 180, 0);
			game.routes[i] = make("route " + i, Vector3.zero).transform;
			// Pairs 2k and 2k+1 bound waypoint k
			int id = 0;
			// Route i sits at the origin, so these local positions are world positions. For the
			// lane at x 40, IDs 0 and 1 are at (39.8, 0, 60) and (40.2, 0, 60), and IDs 2 and 3
			// are at z 36.5, just before the barricade's front face at z 35.25.
			foreach (float z in new float[] {60, 36.5f})
				foreach (float dx in new float[] {-0.2f, 0.2f})
					make("checkpoint", new Vector3(x + dx, 0, z), null, game.routes[i]).AddComponent<CheckPoint>().ID = id++;
			// The box is 1 high with its centre at y 0.5, so it stands on the ground's top. Its
			// name carries the barricade ID, not the lane, so the lane at x 40 gets "barricade 0".
			GameObject barricade = make("barricade " + barricadeOfLane[i], new Vector3(x, 0.5f, 35), new Vector3(6, 1, 0.5f));
			barricade.tag = "wood";
			BarricadeScript b = barricade.AddComponent<BarricadeScript>();
			b.ID = barricadeOfLane[i];
			b.HP = 50;
		}
		
		player(gui, game, damage, shell);
		// The turrets stand at x 41 and 67, z 33, just behind the left and right barricades, which
		// are at x 40 and 68, z 35.
		turret(true, new Vector3(41, 1, 33), damage, shell);
		turret(false, new Vector3(67, 1, 33), damage, shell);
		
		GameObject bird = Engine.prefab(make("bird", Vector3.zero, new Vector3(0.5f, 0.3f, 0.5f)));
		bird.tag = "Bird";
		bird.AddComponent<BIrdScript>();
		// The spawner sits 25 up at z 0, behind the player at z 25, who faces +z.
		make("bird spawn", new Vector3(54, 25, 0)).AddComponent<BirdSpawnScript>().birdPrefab = bird;
	}
	
	static void player (GUIScript gui, GameController game, GameObject damage, GameObject shell) {
		// The player is at the middle lane's x, z 25. At y 1 with a height of 2, the player's
		// bottom rests on the ground's top at y 0.
		GameObject player = make("player", new Vector3(54, 1, 25));
		player.tag = "Player";
		player.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
		player.AddComponent<CharacterMotor>();
		// The body turns only with the horizontal mouse and the camera child only tilts with the
		// vertical one, so turning and tilting stay on separate objects.
		player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
		PlayerController playerController = player.AddComponent<PlayerController>();
		GameObject camera = make("camera", new Vector3(0, 0.4f, 0), null, player.transform);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
		
		// As a child of the camera, the gun follows both the turn and the tilt.
		GameObject gun = make("weapon", new Vector3(0.3f, -0.3f, 0.5f), null, camera.transform);
		make("model", Vector3.zero, null, gun.transform).AddComponent<MeshRenderer>();
		Animation animation = gun.AddComponent<Animation>();
		foreach (string w in weapons)
			for (int i = 0; i < moves.Length; i++)
				animation.AddClip(w + moves[i], moveLengths[i]);
		gun.AddComponent<AudioSource>();
		
		WeaponController weapon = gun.AddComponent<WeaponController>();
		weapon.guiScript = gui;
		weapon.gameController = game;
		weapon.playerController = playerController;
		weapon.style = style("ammo");
		// The weapon and the scene share this names array.
		weapon.weapon = weapons;
		// Damage, magazine sizes, spreads and pellets come from the shop tables while paused
		weapon.bulletDamage = new int[6];
		weapon.magazineMaxAmmo = new int[6];
		// Each column follows the weapons order. For example, index 3, the sniper, holds 6 rounds,
		// fires single shots every 1.5 seconds, reloads after each shot, has precision 0 and zooms
		// to a field of view of 15.
		weapon.magazineAmmo = new int[] {18, 20, 4, 6, 20, 4};
		weapon.autoFire = new bool[] {false, true, false, false, true, false};
		weapon.reloadAfterFire = new bool[] {false, false, true, true, true, false};
		// The mosberg fires 6 pellets. The rg6 has no muzzle particles, matching its null
		// particleShot below.
		weapon.particleNum = new int[] {1, 1, 6, 1, 1, 0};
		weapon.fieldOfViewZoom = new float[] {50, 45, 50, 15, 40, 50};
		weapon.fireRate = new float[] {0.3f, 0.1f, 0.9f, 1.5f, 0.12f, 1.5f};
		weapon.precision = new float[] {20, 20, 40, 0, 40, 0};
		weapon.shellDelay = new float[] {0.1f, 0.05f, 0.6f, 1.2f, 0.05f, 0};
		ParticleSystem muzzle = make("muzzle flash", new Vector3(0, 0, 0.6f), null, gun.transform).AddComponent<ParticleSystem>();
		weapon.particleShot = new ParticleSystem[] {muzzle, muzzle, muzzle, muzzle, muzzle, null};
		Transform ejector = make("ejector", new Vector3(0.1f, 0, 0.2f), null, gun.transform).transform;
		// The launcher's muzzle lies ahead of the player's own collider
		Transform launcher = make("launcher", new Vector3(-0.3f, -0.2f, 0.8f), null, gun.transform).transform;
		// Index 5, the rg6, fires a grenade prefab from the launcher point. The other five weapons
		// share the ejector and the shell.
		weapon.shellSpawnPoint = new Transform[] {ejector, ejector, ejector, ejector, ejector, launcher};
		weapon.shellPrefab = new GameObject[] {shell, shell, shell, shell, shell, grenade()};
		weapon.audioNews = sound("news");
		weapon.audioGameOver = sound("game over");
		weapon.audioShot = sounds("shot");
		weapon.audioReload = sounds("reload");
		weapon.audioMagIn = sounds("mag in");
		weapon.audioMagOut = sounds("mag out");
		weapon.particleBlood = particles("blood");
		weapon.particleDirt = particles("dirt");
		weapon.particleWood = particles("wood");
		weapon.particleConcrete = particles("concrete");
		weapon.particleMetal = particles("metal");
		weapon.damagePrefab = damage;
		weapon.imgWeapons = new Texture2D[6];
		for (int i = 0; i < 6; i++)
			weapon.imgWeapons[i] = texture(weapons[i]);
		weapon.crossHair = new GameObject("crosshair").AddComponent<GUITexture>();
		weapon.crossHair.enabled = false;
		weapon.sniperSight = new GameObject("sniper sight").AddComponent<GUITexture>();
		weapon.sniperSight.enabled = false;
	}
	
	static GameObject grenade () {
		GameObject grenade = Engine.prefab(make("grenade", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f)));
		grenade.AddComponent<Rigidbody>();
		grenade.AddComponent<GrenadeScript>();
		return grenade;
	}
	
	// An enemy: the root walks and animates, its body and head take the hits
	static GameObject enemy (GameObject damage) {
		GameObject enemy = Engine.prefab(new GameObject("zombie"));
		enemy.tag = "Enemy";
		Animation animation = enemy.AddComponent<Animation>();
		foreach (string clip in new string[] {"walk", "shot", "hit_low", "hit_high", "fall1", "fall2"})
			animation.AddClip(clip, clip == "shot" ? 0.3f : 1.0f);
		enemy.AddComponent<AudioSource>();
		EnemyController e = enemy.AddComponent<EnemyController>();
		e.damping = 5;
		e.moveSpeed = 2;
		e.damagePrefab = damage;
		e.audioShot = sounds("zombie shot");
		e.audioZombie = sounds("zombie voice");
		e.audioHit = sounds("zombie hit");
		// Part 0 is the body, whose box spans y 0.2 to 1.5. Part 1 is the head, which spans y 1.5
		// to 1.8 directly above it. The loop index becomes bodyPartID.
		for (int part = 0; part < 2; part++) {
			GameObject p = part == 0
				? make("body", new Vector3(0, 0.85f, 0), new Vector3(0.6f, 1.3f, 0.4f), enemy.transform)
				: make("head", new Vector3(0, 1.65f, 0), new Vector3(0.3f, 0.3f, 0.3f), enemy.transform);
			p.tag = "Enemy";
			// This gives layer 10 only because register named that layer before any scene was
			// built.
			p.layer = LayerMask.NameToLayer("Enemy");
			DamagePasser d = p.AddComponent<DamagePasser>();
			d.level = 1;
			d.bodyPartID = part;
			d.damagePrefab = damage;
		}
		return enemy;
	}
	
	static void turret (bool left, Vector3 position, GameObject damage, GameObject shell) {
		GameObject turret = make(left ? "left turret" : "right turret", position);
		turret.AddComponent<AudioSource>();
		AutomaticWeaponController a = turret.AddComponent<AutomaticWeaponController>();
		a.left = left;
		a.shellSpawnPoint = make("ejector", new Vector3(0.2f, 0.1f, 0), null, turret.transform).transform;
		a.shellPrefab = shell;
		a.soundShoot = sound("browning");
		a.damagePrefab = damage;
	}
	
	// An object at a place (local to the parent, if any), with a box collider when a size is given
	static GameObject make (string name, Vector3 position, Vector3? size = null, Transform parent = null) {
		GameObject g = new GameObject(name);
		// The parent is set before the position, so the position is taken relative to the parent.
		// With no parent it is a world position.
		g.transform.parent = parent;
		g.transform.localPosition = position;
		// Objects made without a size, such as spawn points, routes and checkpoints, get no
		// collider.
		if (size != null)
			g.AddComponent<BoxCollider>().size = size.Value;
		return g;
	}
	
	static GameObject particles (string name) {
		GameObject p = Engine.prefab(new GameObject(name + " particles"));
		p.AddComponent<ParticleSystem>();
		return p;
	}
	
	static GUIStyle style (string name) {
		return new GUIStyle {name = name};
	}
	
	static Texture2D texture (string name) {
		return new Texture2D {name = name};
	}
	
	static AudioClip sound (string name) {
		return new AudioClip {name = name};
	}
	
	static AudioClip[] sounds (string name) {
		// This makes six clips named with the suffixes 0 to 5, for example "shot 0" to "shot 5".
		AudioClip[] clips = new AudioClip[6];
		for (int i = 0; i < 6; i++)
			clips[i] = sound(name + " " + i);
		return clips;
	}
}
