using UnityEngine;

public class BulletController : MonoBehaviour {
	
	public int damage;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter(Collision collision) {
		// Only Enemy-layer hits destroy the bullet; the collided object must carry an
		// EnemyController.
		if (collision.gameObject.layer == LayerMask.NameToLayer("Enemy")) {
			collision.gameObject.GetComponent<EnemyController>().doDamage(damage);
			Destroy( gameObject );
		}
	}
}
