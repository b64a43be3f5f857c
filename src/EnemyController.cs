/*
 * Moves an enemy along a route of paired checkpoints, then attacks a barricade and handles taking
 * damage and dying. setRoute and then initRoute must run first: initRoute orders the route's
 * children by CheckPoint.ID and places a hidden target object between the first pair. Update walks
 * toward that target and advances to the next pair on arrival. Once the route ends, or if no route
 * was set, each finished animation costs GameController.barricadeHP[routeID] one damage hit.
 * doDamage and doExplosiveDamage lower HP; on the first drop below 1, they update the kill and
 * money counters and schedule destruction.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Animation))]
public class EnemyController : MonoBehaviour {
	public GUIScript guiScript;
	public Transform route;
	private Transform [] checkpoints;
	
	
	public float damping;
	public float moveSpeed;
    public GameObject damagePrefab;
	private GameObject GUIDamage;
	
	private GameObject target;
	private float distance;
	private float voiceCoolDown;
	
	private bool animated;
	
	// Public attributes
	public int HP = 50;
	public int price = 50;
	public int damage = 1;
	
	/// <summary>
	/// Index into GameController.barricadeHP for the barricade this enemy attacks.
	/// </summary>
	public int routeID = -1;
	
	/// <summary>
	/// Holds -1 before the route starts, 0 and up while walking toward pair targetID, and -2 after
	/// the last pair. Both negative values fall into the barricade-attack branch of Update.
	/// </summary>
	public int targetID = -1;
	
	public bool animationInChildrens;
	
	public AudioClip[] audioShot;
	public AudioClip[] audioZombie;
	public AudioClip[] audioHit;
	
	/// <summary>
	/// Guards the death bookkeeping, so repeat hits after HP falls below 1 do not count the kill or
	/// pay the price twice.
	/// </summary>
	private bool dead;
	
	// Use this for initialization
	void Start () {
		animated = false;
	}
	
	// Update is called once per frame
	void Update () {
		

		
		voiceCoolDown -= Time.deltaTime;
		if (voiceCoolDown < 0.0f) {
			
			voiceCoolDown = Random.value * 5;
			
			audio.PlayOneShot(audioZombie[Random.Range(0, audioZombie.Length)]);
		}
		
		
		if (HP > 0) {

			if (targetID > -1) {
				
				// The enemy has arrived when it is within 0.2 units of the target point. Movement
				// is skipped while the "shot" hit reaction plays.
				distance = Vector3.Distance(target.transform.position, transform.position);
				
				if (distance < 0.2f) {
					setNewTarget();
					if (targetID == -2) {
						animation.Play("hit_low");
					}
				} else {
					
					lookAt();
					
					if (!animation.IsPlaying("shot"))
						transform.Translate(Vector3.forward*moveSpeed*Time.deltaTime);
					
					if (!animation.isPlaying) {
						animation.Play("walk");
					}
				}
			} else {
				
				// Each attack waits until the previous hit animation ends, so the attack rate
				// follows the animation length.
				if (!animation.isPlaying) {
					GUIDamage = (GameObject)Instantiate(damagePrefab, transform.position+transform.forward*0.5f+transform.up, Camera.mainCamera.transform.rotation);
		    		GUIDamage.GetComponent<MeshRenderer>().material.color = Color.green;
		    		GUIDamage.GetComponent<TextMesh>().text = "-"+damage;
					GameController.barricadeHP[routeID]-=1 * damage;
					if (Random.value < 0.5f) {
						animation.Play("hit_high");
					} else {
						animation.Play("hit_low");
					}
					audio.PlayOneShot(audioHit[0]);
				}
			}
		} else {
			// Dead enemies sink at one unit per second once the fall animation ends, until the
			// delayed Destroy from the damage methods removes them.
			if (!animation.isPlaying) {
				transform.Translate(Vector3.up*((-1)*Time.deltaTime));
			}
		}
	}
	
	void OnCollisionEnter(Collision EnemyCollision) {
		if (EnemyCollision.collider.gameObject.layer == LayerMask.NameToLayer("Bullet")) {
			GUIDamage = (GameObject)Instantiate(damagePrefab, EnemyCollision.contacts[0].point, Camera.mainCamera.transform.rotation);
	    		GUIDamage.GetComponent<TextMesh>().text = "-"+EnemyCollision.collider.gameObject.GetComponent<BulletController>().damage;
		}
	}
	
	/// <summary>
	/// The target is a separate GameObject created by initRoute, so it has to be destroyed along
	/// with the enemy.
	/// </summary>
	void OnDestroy() {
		if (target != null)
			Destroy(target);
	}
	
	public int doDamage(int damage) {
		HP -= damage;
		if (HP < 1) {
			if (!dead) {
				dead = true;
				GameController.enemiesOnStage--;
				Achivements.enemiesKilled++;
				Achivements.moneyEarnt += price;
				Inventory.money += price;
				GUIDamage = (GameObject)Instantiate(damagePrefab, transform.position, Camera.mainCamera.transform.rotation);
	    	    	GUIDamage.GetComponent<MeshRenderer>().material.color = Color.yellow;
	    			GUIDamage.GetComponent<TextMesh>().text = "$"+price;
				Collider[] col = GetComponentsInChildren<Collider>();
				foreach(Collider c in col)
					c.enabled = false;
				
				// Random.Range with ints excludes the upper bound, so this plays fall1 or fall2.
				animation.Play("fall"+Random.Range(1, 3));
				
				Destroy(gameObject, 3);
			}
		} else {
			if (!animation.IsPlaying("shot")) {
				animation.Stop();
				
				animation.Play("shot");
				audio.PlayOneShot(audioShot[Random.Range(0, audioShot.Length)]);
			}
		}
		return 0;
	}
	
	public int doExplosiveDamage(int damage) {
		HP -= damage;
		if (HP < 1) {
			if (!dead) {
				dead = true;
				GameController.enemiesOnStage--;
				Achivements.enemiesKilled++;
				Achivements.currEnemiesGrenade++;
				if (Achivements.currEnemiesGrenade > Achivements.maxEnemiesGrenade)
					Achivements.maxEnemiesGrenade = Achivements.currEnemiesGrenade;
				Achivements.moneyEarnt += price;
				Inventory.money += price;
				GUIDamage = (GameObject)Instantiate(damagePrefab, transform.position, Camera.mainCamera.transform.rotation);
	    	    	GUIDamage.GetComponent<MeshRenderer>().material.color = Color.yellow;
	    			GUIDamage.GetComponent<TextMesh>().text = "$"+price;
				Collider[] col = GetComponentsInChildren<Collider>();
				foreach(Collider c in col)
					c.enabled = false;
				animation.Play("fall"+Random.Range(1, 3));
				Destroy(gameObject, 3);
			}
		} else {
			if (!animation.IsPlaying("shot")) {
				animation.Stop();
				animation.Play("shot");
				audio.PlayOneShot(audioShot[Random.Range(0, audioShot.Length)]);
			}
		}
		return 0;
	}
	
    private void lookAt() {
        Quaternion rotation = Quaternion.LookRotation(target.transform.position-transform.position);
        transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime*damping);
    }
    
    private void setNewTarget() {
    	targetID++;
    	// Children pair up as 2k and 2k+1, so 6 children give targets 0 to 2 before targetID
    	// becomes -2; with an odd count, the last child is never used. The target lands at a
    	// random point on the line between the two checkpoints of each pair.
    	if (targetID < route.childCount/2) {
	    	target.transform.position = Vector3.Lerp(
	    		checkpoints[targetID*2].position,
	    		checkpoints[targetID*2+1].position,
	    		Random.value
	    	);
    	} else {
    		targetID = -2;
    	}
    }
    
    public void initRoute() {
	    target = new GameObject();
	    targetID = -1;
	    animated = false;
	    
	    if (route != null) {
		    checkpoints = new Transform[route.childCount];
		    for (int i = 0; i < route.childCount; i++)
					checkpoints[route.GetChild(i).GetComponent<CheckPoint>().ID] = route.GetChild(i);
			
			setNewTarget();
		}
    }
    
    public void setRoute(Transform t) {
    	route = t;
    }
    
}
