/*
 * Forwards hits on a child collider to the EnemyController found level parents up, so level 1
 * means the direct parent. It triples the damage when bodyPartID is 1 and returns bodyPartID so
 * callers can tell which part was hit.
 */
using UnityEngine;

public class DamagePasser : MonoBehaviour {
	public int level;
	public int bodyPartID;
	
	public GameObject damagePrefab;
	
	public int doDamage(int damage) {
		GameObject go = transform.parent.gameObject;
		for (int i = 1; i < level; i++)
			go = go.transform.parent.gameObject;
			
		if (bodyPartID == 1)
			go.GetComponent<EnemyController>().doDamage(damage*3);
		else
			go.GetComponent<EnemyController>().doDamage(damage);
		
		return bodyPartID;
	}
	
	public void doExplosiveDamage(int damage) {
		if (damage > 0) {
			GameObject go = transform.parent.gameObject;
			for (int i = 1; i < level; i++)
				go = go.transform.parent.gameObject;
			
			go.GetComponent<EnemyController>().doExplosiveDamage(damage);
		}
		
		// The red label is shown even when damage is zero or negative, though only positive damage
		// is forwarded.
		GameObject GUIDamage = (GameObject)Instantiate(damagePrefab, transform.position, Camera.mainCamera.transform.rotation);
    		GUIDamage.GetComponent<MeshRenderer>().material.color = Color.red;
    		GUIDamage.GetComponent<TextMesh>().text = "-"+damage;
	}
}
