/*
 * Drives the player's weapons. Each frame, Update reads keyboard and mouse input to aim, switch,
 * reload and fire the weapon chosen by currentWeapon, which indexes every per-weapon array. shoot
 * casts one or more spread rays from the screen centre and applies damage through DamagePasser or
 * spawns impact effects; a weapon without a shot particle system launches a projectile instead.
 * Weapon changes and reloads run as coroutines that hold changingWeapon true until their
 * animations end, and this freezes aiming and firing. While the game is paused, updateWeapons
 * copies stats from Shop's tables at Inventory's upgrade levels.
 */
using System.Collections;
using UnityEngine;

public class WeaponController : MonoBehaviour {
	
	public GUIScript guiScript;
	public GUIStyle style;
	public GameController gameController;
	public PlayerController playerController;
	/// <summary>
	/// Index into every per-weapon array. Number keys 1 to 6 select indices 0 to 5.
	/// </summary>
	public int currentWeapon;
	public string[] weapon;
	public int[] bulletDamage;
	public float grenadeRadius;
	public bool[] autoFire;
	public bool[] reloadAfterFire;
	/// <summary>
	/// A null entry marks a weapon that launches a projectile from shellPrefab instead of emitting
	/// shot particles, as handled at the end of shoot.
	/// </summary>
	public ParticleSystem[] particleShot;
	public int[] particleNum;
	public float[] fieldOfViewZoom;
	public float[] fireRate;
	public int[] magazineMaxAmmo;
	public int[] magazineAmmo;
	public Transform[] shellSpawnPoint;
	public GameObject[] shellPrefab;
	public float[] shellDelay;
	/// <summary>
	/// Radius in screen pixels of the random offset each shot ray takes from the screen centre.
	/// </summary>
	public float[] precision;
	public AudioClip audioNews;
	public AudioClip audioGameOver;
	public AudioClip[] audioShot;
	public AudioClip[] audioReload;
	public AudioClip[] audioMagIn;
	public AudioClip[] audioMagOut;
	public GameObject bullet;
	public GameObject particleBlood;
	public GameObject particleDirt;
	public GameObject particleWood;
	public GameObject particleConcrete;
	public GameObject particleMetal;
	public GameObject damagePrefab;
	public GameObject shotPrefab;
	private GameObject GUIDamage;
	public GUITexture sniperSight;
	public GUITexture crossHair;
	public Texture2D[] imgWeapons;
	private int layerMask;
	private RaycastHit hit;
	private float fieldOfViewBase = 60;
	/// <summary>
	/// Seconds left before the next shot or weapon key is accepted. shoot sets it to fireRate, and
	/// Update counts it down only while the player is not paused.
	/// </summary>
	private float coolDown;
	/// <summary>
	/// True while a change, reload or blockWeapon coroutine runs. While it is set, Update skips
	/// aiming, switching and firing.
	/// </summary>
	private bool changingWeapon;
	/// <summary>
	/// True while LeftShift holds the weapon up to aim, which uses the zoomed field of view and
	/// lower mouse sensitivity.
	/// </summary>
	private bool frontWeapon;
	public float bulletSpeed = 1000;
    /// <summary>
    /// Remembers that the looping audioNews clip is running, so it is started and stopped only once
    /// per pause.
    /// </summary>
    private bool newsPlaying;

	void Start () {
		// Bit mask for the shot raycast: only layers 0, 10 and 12 can be hit.
		layerMask = (1 << 0) | (1 << 10) | (1 << 12);
		// Shows the starting weapon being raised and plays its reload sound half a second later.
		animation.Play(weapon[currentWeapon] + "_up");
		StartCoroutine(audioPlay(audioReload[currentWeapon], 0.5f));
	}
	
	void Update () {
		// GUIScript raises this flag; clearing it here keeps the game-over clip from restarting
		// every frame.
		if (GUIScript.playGameOver) {
			GUIScript.playGameOver = false;
			StartCoroutine(audioPlay(audioGameOver, 0));
		}
		
		if (GUIScript.paused) {
            // The news clip loops only while paused outside a game.
            if (!GUIScript.inGame && !newsPlaying) {
                audio.clip = audioNews;
                audio.loop = true;
                audio.Play();
                newsPlaying = true;
            }

			// Paused frames restore the normal view and sensitivity and reapply the shop upgrades,
			// so purchases take effect on resume.
			Camera.mainCamera.fieldOfView = fieldOfViewBase;
			Camera.mainCamera.GetComponent<MouseLook>().sensitivityX = 5 * Inventory.sensitivity;
			Camera.mainCamera.GetComponent<MouseLook>().sensitivityY = 5 * Inventory.sensitivity;
			Camera.mainCamera.transform.parent.GetComponent<MouseLook>().sensitivityX = 5 * Inventory.sensitivity;
			Camera.mainCamera.transform.parent.GetComponent<MouseLook>().sensitivityY = 5 * Inventory.sensitivity;
			updateWeapons();
			if (crossHair.enabled) crossHair.enabled = false;
		} else {
            if (newsPlaying) {
                audio.Stop();
                newsPlaying = false;
            }

			// The crosshair is hidden while aiming and for weapons 3 and 5. The enabled flag is
			// written only when it has to change.
			if (crossHair.enabled) {
				if (frontWeapon || currentWeapon == 3 || currentWeapon == 5) crossHair.enabled = false;
			} else {
				if (!frontWeapon && currentWeapon != 3 && currentWeapon != 5) crossHair.enabled = true;
			}
		}
		
		if(playerController.paused) return;
		
		coolDown -= Time.deltaTime;
		
		if (changingWeapon) return;
		
		// Holding LeftShift raises the weapon to aim and releasing it lowers it. The frontWeapon
		// check makes each transition run once.
		if (Input.GetKey(KeyCode.LeftShift) && !frontWeapon && !changingWeapon) {
			frontWeapon = true;
			weaponToFront();
		} else if (!Input.GetKey(KeyCode.LeftShift) && frontWeapon && !changingWeapon) {
			frontWeapon = false;
			weaponToSide();
		}
		
		// Aiming ignores the cool-down, but weapon keys, reload and firing wait for it to run out.
		if (coolDown >= 0) return;
		
		// The chain accepts one key per frame. R reloads only when no number key is held and the
		// magazine is not full.
		if (Input.GetKey(KeyCode.Alpha1)) {
            if (Inventory.hasPistol && currentWeapon != 0) {
				StartCoroutine(changeWeapon(0));
			}
		} else if (Input.GetKey(KeyCode.Alpha2)) {
			if (Inventory.hasMP5 && currentWeapon != 1) {
				StartCoroutine(changeWeapon(1));
			}
		} else if (Input.GetKey(KeyCode.Alpha3)) {
            if (Inventory.hasMosberg && currentWeapon != 2) {
				StartCoroutine(changeWeapon(2));
			}
		} else if (Input.GetKey(KeyCode.Alpha4)) {
            if (Inventory.hasSniper && currentWeapon != 3) {
				StartCoroutine(changeWeapon(3));
			}
		} else if (Input.GetKey(KeyCode.Alpha5)) {
            if (Inventory.hasFNSCAR && currentWeapon != 4) {
				StartCoroutine(changeWeapon(4));
			}
		} else if (Input.GetKey(KeyCode.Alpha6)) {
            if (Inventory.hasRG6 && currentWeapon != 5) {
				StartCoroutine(changeWeapon(5));
			}
		} else if (Input.GetKey(KeyCode.R) && magazineAmmo[currentWeapon] < magazineMaxAmmo[currentWeapon]) {
			StartCoroutine(reloadWeapon());
		} 
		// Automatic weapons fire on every frame the button is held, paced by coolDown; the others
		// need a fresh press.
		if (autoFire[currentWeapon]) {
		  	if (Input.GetButton("Fire1")) shoot();
		} else {
			if (Input.GetButtonDown("Fire1")) shoot();
		}
	}
	
	public void OnGUI() {
		if(!GUIScript.paused) {
			// Top-right panel showing the weapon picture and the magazine count as current / max.
			GUI.DrawTexture(new Rect(Screen.width - 160, 20, 144, 64), imgWeapons[currentWeapon]);
			GUI.Label(new Rect(Screen.width - 160, 90, 144, 32), magazineAmmo[currentWeapon] + " / " + magazineMaxAmmo[currentWeapon], style);
		}
	}
	
	void shoot() {	
		// Lets the headshot counters rise only once per trigger pull, even when several rays hit
		// heads.
		bool first = true;
		
		// An empty magazine starts a reload instead of firing.
		if (magazineAmmo[currentWeapon] > 0) {
			magazineAmmo[currentWeapon] --;
			
			string movie = weapon[currentWeapon];
			if (animation.isPlaying) animation.Stop();
			
			if (Input.GetKey(KeyCode.LeftShift)) {
				animation.Play(movie + "_front_shoot");
			} else {
				animation.Play(movie + "_side_shoot");
			}
			audio.PlayOneShot(audioShot[currentWeapon]);
			
			// Weapons flagged here cycle after every shot. The cycling animation is queued only
			// from the side pose.
			if(reloadAfterFire[currentWeapon]) {
				if (!frontWeapon) animation.PlayQueued(movie + "_reload");
				if (currentWeapon == 4) StartCoroutine(audioPlay(audioReload[currentWeapon], 1));
				if (currentWeapon == 2) StartCoroutine(audioPlay(audioReload[currentWeapon], 0.1f));
			}
			
			coolDown = fireRate[currentWeapon];
			for(int i = 0; i < particleNum[currentWeapon]; i ++) {
				
				// Each ray gets its own offset. For example, precision 20 puts the ray anywhere up
				// to 20 pixels from the centre.
				Vector2 pos = Random.insideUnitCircle * precision[currentWeapon];
				Ray ray = Camera.mainCamera.ScreenPointToRay(new Vector3(Screen.width/2 + pos.x, Screen.height/2 + pos.y));
                Debug.DrawRay(ray.origin, ray.direction, Color.yellow, 0.5f);
				// Rays reach 200 units and can hit only the layers in layerMask.
				if (Physics.Raycast(ray, out hit, 200, layerMask)) {
                    Quaternion normal = Quaternion.FromToRotation(Vector3.up, hit.normal);

					if (hit.transform.tag == "Enemy") {
						Instantiate(particleBlood, hit.point, normal);
						
						// A result of 1 marks a headshot, which drives the label and the streak
						// counters below.
						int result = hit.transform.gameObject.GetComponent<DamagePasser>().doDamage(bulletDamage[currentWeapon]);
						
						GUIDamage = (GameObject) Instantiate(damagePrefab, hit.point, Camera.mainCamera.transform.rotation);
						GUIDamage.GetComponent<MeshRenderer>().material.color = Color.red;
						if (result == 1) {
							// The label shows triple damage for a headshot and double damage for
							// the one-in-a-hundred critical. Any hit that is not a headshot resets
							// the headshot streak.
							GUIDamage.GetComponent<TextMesh>().text = "HEADSHOT  -" + bulletDamage[currentWeapon] * 3;
							if (first) {
                                first = false;
								Achivements.headshot ++;
								Achivements.currHeadshotInARow ++;
								if (Achivements.currHeadshotInARow > Achivements.maxHeadshotInARow) Achivements.maxHeadshotInARow = Achivements.currHeadshotInARow;
							}
						} else if (Random.value < 0.01f) {
							GUIDamage.GetComponent<TextMesh>().text = "CRITICAL  -" + bulletDamage[currentWeapon] * 2;
							Achivements.currHeadshotInARow = 0;
						} else {
							GUIDamage.GetComponent<TextMesh>().text = "-" + bulletDamage[currentWeapon];
							Achivements.currHeadshotInARow = 0;
						}
					} else if (hit.transform.tag == "Bird") {
						Instantiate(particleBlood, hit.point, normal);
						hit.transform.SendMessage("doDamage", 1, SendMessageOptions.DontRequireReceiver);
					} else if (hit.transform.tag == "dirt") {
						Destroy(Instantiate(particleDirt, hit.point, normal), 2);
					} else if (hit.transform.tag == "wood") {
						Destroy(Instantiate(particleWood, hit.point, normal), 2);
					} else if (hit.transform.tag == "concrete") {
						Destroy(Instantiate(particleConcrete, hit.point, normal), 2);
					} else if (hit.transform.tag == "metal") {
						Destroy(Instantiate(particleMetal, hit.point, normal), 2);
					}
				}
			}
			
			if (particleShot[currentWeapon] != null) {
				if (particleShot[currentWeapon].isPlaying) {
					particleShot[currentWeapon].Stop();
					particleShot[currentWeapon].Clear();
				}
				particleShot[currentWeapon].Emit(particleNum[currentWeapon]);
				
				if (shellSpawnPoint[currentWeapon] != null) StartCoroutine(releaseShell());
			} else {
				// With no shot particle system, a projectile is launched. The 180-degree turn
				// followed by a push along its back sends it roughly along the camera's view,
				// tilted 5 degrees. It then receives the radius and damage by message.
				Achivements.currEnemiesGrenade = 0;
				GameObject obj = (GameObject) Instantiate(shellPrefab[currentWeapon], shellSpawnPoint[currentWeapon].position, Camera.mainCamera.transform.rotation);
				obj.transform.Rotate(new Vector3(0,1,0), 180);
				obj.transform.Rotate(new Vector3(1,0,0), 5);
				obj.rigidbody.AddForce(-obj.transform.forward * 30, ForceMode.Impulse);
				obj.SendMessage("setRadius", grenadeRadius, SendMessageOptions.DontRequireReceiver);
				obj.SendMessage("setDamage", bulletDamage[currentWeapon], SendMessageOptions.DontRequireReceiver);
			}
        } else {
			StartCoroutine(reloadWeapon());
		}
	}

	/// <summary>
	/// currentWeapon switches only after both the lowering and raising animations finish, so the
	/// old index stays in use until then.
	/// </summary>
	IEnumerator changeWeapon(int newWeapon) {
		if (frontWeapon) weaponToSide();
		frontWeapon = false;
		string movie1 = weapon[currentWeapon] + "_down";
		string movie2 = weapon[newWeapon] + "_up";
		
		changingWeapon = true;
		animation.Play(movie1);
		
		yield return new WaitForSeconds(animation[movie1].length);
		animation.Play(movie2);
		
		// Only weapons 0 to 2 play a sound while being raised, each with its own delay.
		if (newWeapon == 0) {
			StartCoroutine(audioPlay(audioReload[newWeapon], 0.5f));
		} else if (newWeapon == 1) {
			StartCoroutine(audioPlay(audioReload[newWeapon], 0.3f));
		} else if (newWeapon == 2) {
			StartCoroutine(audioPlay(audioReload[newWeapon], 0.2f));
		}
		
		yield return new WaitForSeconds(animation[movie2].length);
		
		currentWeapon = newWeapon;
		changingWeapon = false;
	}
	
	IEnumerator reloadWeapon () {
		if (frontWeapon) weaponToSide();
		frontWeapon = false;
		
		changingWeapon = true;
		// Weapon 5 skips its load animation. Instead it is lowered, held for one extra second,
		// then raised.
		if (currentWeapon != 5) animation.Play(weapon[currentWeapon] + "_load");
		
		if (currentWeapon == 0 || currentWeapon == 1) {
			StartCoroutine(audioPlay(audioMagOut[currentWeapon], 0));
			StartCoroutine(audioPlay(audioMagIn[currentWeapon], 0.5f));
		} else if (currentWeapon == 2) {
			StartCoroutine(audioPlay(audioMagOut[currentWeapon], 0.3f));
			StartCoroutine(audioPlay(audioMagIn[currentWeapon], 1.1f));
		} else if (currentWeapon == 3) {
			StartCoroutine(audioPlay(audioMagOut[currentWeapon], 0.3f));
			StartCoroutine(audioPlay(audioMagIn[currentWeapon], 1.1f));
			StartCoroutine(audioPlay(audioReload[currentWeapon], 2.3f));
		} else if (currentWeapon == 4) {
			StartCoroutine(audioPlay(audioMagOut[currentWeapon], 0.1f));
			StartCoroutine(audioPlay(audioMagIn[currentWeapon], 0.3f));
		}
		
		if (currentWeapon != 5) {
			yield return new WaitForSeconds(animation[weapon[currentWeapon] + "_load"].length);
		} else {
			animation.Play(weapon[currentWeapon] + "_down");
			yield return new WaitForSeconds(animation[weapon[currentWeapon] + "_down"].length + 1);
			animation.Play(weapon[currentWeapon] + "_up");
			yield return new WaitForSeconds(animation[weapon[currentWeapon] + "_up"].length);
		}
		
		// Refills to the current maximum, which updateWeapons may have changed since the last
		// reload.
		magazineAmmo[currentWeapon] = magazineMaxAmmo[currentWeapon];
		
		// The sniper also plays its cycle animation after loading, with changingWeapon still set.
		if (currentWeapon == 3) {
			animation.Play(weapon[currentWeapon] + "_reload");
			yield return new WaitForSeconds(animation[weapon[currentWeapon] + "_reload"].length);
		}
		
		changingWeapon = false;
	}
	
	/// <summary>
	/// Plays a clip after a delay without blocking the caller.
	/// </summary>
	IEnumerator audioPlay(AudioClip clip, float delay) {
		yield return new WaitForSeconds(delay);
		audio.PlayOneShot(clip);
	}
	
	void weaponToFront () {
		animation[weapon[currentWeapon] + "_tofront"].speed = 2;
		animation.Play(weapon[currentWeapon] + "_tofront");
		// Aiming uses the weapon's zoom field of view and one fifth of the normal mouse
		// sensitivity (1 times Inventory.sensitivity instead of 5 times).
		Camera.mainCamera.fieldOfView = fieldOfViewZoom[currentWeapon];
		Camera.mainCamera.GetComponent<MouseLook>().sensitivityX = 1 * Inventory.sensitivity;
		Camera.mainCamera.GetComponent<MouseLook>().sensitivityY = 1 * Inventory.sensitivity;
		Camera.mainCamera.transform.parent.GetComponent<MouseLook>().sensitivityX = 1 * Inventory.sensitivity;
		Camera.mainCamera.transform.parent.GetComponent<MouseLook>().sensitivityY = 1 * Inventory.sensitivity;
		if (currentWeapon == 3) StartCoroutine(SniperSight(true, 0.2f));
	}
	
	IEnumerator SniperSight (bool enable, float delay) {
		yield return new WaitForSeconds(delay);
		
		// Hides every renderer under this object while the sight overlay shows, and shows them
		// again when the overlay is turned off.
		Renderer[] renders = gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in renders) {
			r.enabled = !enable;
		}
		sniperSight.enabled = enable;
	}
	
	void weaponToSide () {
		animation[weapon[currentWeapon] + "_toside"].speed = 2;
		animation.Play(weapon[currentWeapon] + "_toside");
		Camera.mainCamera.fieldOfView = fieldOfViewBase;
		Camera.mainCamera.GetComponent<MouseLook>().sensitivityX = 5 * Inventory.sensitivity;
		Camera.mainCamera.GetComponent<MouseLook>().sensitivityY = 5 * Inventory.sensitivity;
		Camera.mainCamera.transform.parent.GetComponent<MouseLook>().sensitivityX = 5 * Inventory.sensitivity;
		Camera.mainCamera.transform.parent.GetComponent<MouseLook>().sensitivityY = 5 * Inventory.sensitivity;
		if (currentWeapon == 3) StartCoroutine(SniperSight(false, 0.1f));
	}
	
	/// <summary>
	/// Ejects a shell after the weapon's delay with a random push and spin, then removes it after
	/// 10 seconds.
	/// </summary>
	IEnumerator releaseShell() {
		yield return new WaitForSeconds(shellDelay[currentWeapon]);
		GameObject shell = (GameObject) Instantiate(shellPrefab[currentWeapon], shellSpawnPoint[currentWeapon].position, shellSpawnPoint[currentWeapon].rotation);
		shell.rigidbody.AddForce(shell.transform.right + shell.transform.up * Random.value + shell.transform.forward * Random.value, ForceMode.Impulse);
		shell.rigidbody.AddTorque(shell.transform.right * Random.value * - Random.value, ForceMode.Impulse);
		Destroy(shell,10);
	}
	
	/// <summary>
	/// Locks weapon input for the given number of seconds through the same flag that changes and
	/// reloads use.
	/// </summary>
	IEnumerator blockWeapon (float delay) {
		changingWeapon = true;
		yield return new WaitForSeconds(delay);
		changingWeapon = false;
	}
	
	/// <summary>
	/// Copies stats from Shop's tables at Inventory's levels. For example, MP5 damage level 3 gives
	/// mp5UpgradeValues[0][3] = 6. Levels must stay between 0 and 5, and initShop must already have
	/// run.
	/// </summary>
	void updateWeapons() {
		//da;o en la tabla
		bulletDamage[0] = Shop.pistolUpgradeValues[0][Inventory.PistolUpgrades[0]];
		bulletDamage[1] = Shop.mp5UpgradeValues[0][Inventory.MP5Upgrades[0]];
		bulletDamage[2] = Shop.mosbergUpgradeValues[0][Inventory.MosbergUpgrades[0]];
		bulletDamage[3] = Shop.sniperUpgradeValues[0][Inventory.SniperUpgrades[0]];
		bulletDamage[4] = Shop.fnscarUpgradeValues[0][Inventory.FNSCARUpgrades[0]];
		bulletDamage[5] = Shop.rg6UpgradeValues[0][Inventory.RG6Upgrades[0]];
		magazineMaxAmmo[0] = Shop.pistolUpgradeValues[1][Inventory.PistolUpgrades[1]];
		magazineMaxAmmo[1] = Shop.mp5UpgradeValues[1][Inventory.MP5Upgrades[1]];
		magazineMaxAmmo[2] = Shop.mosbergUpgradeValues[1][Inventory.MosbergUpgrades[1]];
		magazineMaxAmmo[3] = Shop.sniperUpgradeValues[1][Inventory.SniperUpgrades[1]];
		magazineMaxAmmo[4] = Shop.fnscarUpgradeValues[1][Inventory.FNSCARUpgrades[1]];
		magazineMaxAmmo[5] = Shop.rg6UpgradeValues[1][Inventory.RG6Upgrades[1]];
		// The table value is divided by 10, so 20 becomes a radius of 2.0.
		grenadeRadius = Shop.rg6UpgradeValues[2][Inventory.RG6Upgrades[2]] / 10f;
		// Only these ray counts and spreads come from the shop; the other entries keep the values
		// set on the component.
		particleNum[2] = Shop.mosbergUpgradeValues[2][Inventory.MosbergUpgrades[2]];
		precision[0] = Shop.pistolUpgradeValues[2][Inventory.PistolUpgrades[2]];
		precision[1] = Shop.mp5UpgradeValues[2][Inventory.MP5Upgrades[2]];
		precision[4] = Shop.fnscarUpgradeValues[2][Inventory.FNSCARUpgrades[2]];
	}
}
