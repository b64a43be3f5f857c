/*
 * Drives an automatic turret that fires at the nearest collider on layer 10 within its radius.
 * While the game is paused, Update reloads whether the turret is owned, along with its damage,
 * fire interval and radius, from the Inventory upgrade levels; the left flag picks the left or
 * right turret's levels. While unpaused and activated, it counts down and calls shoot. shoot aims
 * at the target, sends it doDamage, spawns a red damage label and an ejected shell, plays the
 * sound and resets the countdown.
 */
using UnityEngine;

public class AutomaticWeaponController : MonoBehaviour {
	
	public int bulletDamage;
	public float fireRate;
	public float radius;
	public bool left;
	public Transform shellSpawnPoint;
    public GameObject shellPrefab;
	public AudioClip soundShoot;
	
	public bool activated;
	public GameObject damagePrefab;
	
	private int layerMask;
	private RaycastHit hit;
	private float coolDown;
	private GameObject GUIDamage;
	
	// Use this for initialization
	void Start () {
		layerMask = (1 << 0) | (1 << 10) | (1 << 12);
	}
	
	// Update is called once per frame
	void Update () {
		if (!GUIScript.paused) {
			
			if (activated) {
				
				coolDown -= Time.deltaTime;
				// coolDown is only reset inside shoot when a target is found, so with nothing in
				// range the turret retries every frame.
				if (coolDown < 0.0f) {
					
					shoot();
				}
			}
		} else {
			
			if (left) {
				activated = Inventory.hasLTurret;
				bulletDamage = Shop.browningUpgradeValues[0][Inventory.LTurretUpgrades[0]];
				// Table values are in tenths: a stored 15 gives a fire interval of 1.5.
				fireRate = Shop.browningUpgradeValues[1][Inventory.LTurretUpgrades[1]] / 10f;
				radius = Shop.browningUpgradeValues[2][Inventory.LTurretUpgrades[2]] / 10f;
			} else {
				activated = Inventory.hasRTurret;
				bulletDamage = Shop.browningUpgradeValues[0][Inventory.RTurretUpgrades[0]];
				fireRate = Shop.browningUpgradeValues[1][Inventory.RTurretUpgrades[1]] / 10f;
				radius = Shop.browningUpgradeValues[2][Inventory.RTurretUpgrades[2]] / 10f;
			}
		}
	}
	
	void shoot() {
		float distance = 1000.0f;
		GameObject hittable = null;
		
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius, 1 << 10);
		
		if (hitColliders != null) {
			foreach (Collider h in hitColliders) {
				// The nearest candidate wins. distance starts at 1000, so the search keeps the
				// closest of the colliders the sphere returned.
				float cd = Vector3.Distance(transform.position, h.gameObject.transform.position);
				if (cd < distance) {
					distance = cd;
					hittable = h.gameObject;
				}
			}
			
			if (hittable != null) {
			
				transform.LookAt(hittable.transform.position);
			
					GUIDamage = (GameObject)Instantiate(damagePrefab, hittable.transform.position, Camera.mainCamera.transform.rotation);
			    		GUIDamage.GetComponent<MeshRenderer>().material.color = Color.red;
			    		GUIDamage.GetComponent<TextMesh>().text = "-"+bulletDamage;
					
					hittable.gameObject.SendMessage("doDamage", bulletDamage, SendMessageOptions.DontRequireReceiver);
					
			        GameObject s = (GameObject) Instantiate(shellPrefab, shellSpawnPoint.position, shellSpawnPoint.rotation);
			        s.rigidbody.AddForce(s.transform.right + s.transform.up * Random.value + s.transform.forward * Random.value, ForceMode.Impulse);
			        s.rigidbody.AddTorque( s.transform.right * Random.value * -Random.value, ForceMode.Impulse);
			        Destroy(s, 10.0f);
					
					audio.PlayOneShot(soundShoot);
					coolDown = fireRate;
			}
		}
	}
}
