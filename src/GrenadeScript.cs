using UnityEngine;

/// <summary>
/// The RG6's grenade. WeaponController sends it the radius and the damage; at its first contact it
/// explodes: every collider on the Enemy layer within the radius gets the damage, then it is gone.
/// </summary>
public class GrenadeScript : MonoBehaviour {
	
	private float radius;
	private int damage;
	private bool exploded;
	
	public void setRadius(float r) {
		radius = r;
	}
	
	public void setDamage(int d) {
		damage = d;
	}
	
	void OnCollisionEnter(Collision collision) {
		// Several contacts can come in one step; only the first explodes.
		if (exploded)
			return;
		exploded = true;
		
		// Each body part's DamagePasser shows the number and passes it to its EnemyController.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius, 1 << 10);
		foreach (Collider h in hitColliders)
			h.gameObject.SendMessage("doExplosiveDamage", damage, SendMessageOptions.DontRequireReceiver);
		
		Destroy(gameObject);
	}
}
