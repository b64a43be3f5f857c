/*
 * Moves a bird along its local z axis until world z passes zLimit. Any doDamage call counts a bird
 * kill and removes the bird, whatever the damage.
 */
using UnityEngine;

public class BIrdScript : MonoBehaviour {
	
	public float speed = 10f;
	public float zLimit = 120f;
	
	// Update is called once per frame
	void Update(){
		transform.Translate(new Vector3(0,0, speed*Time.deltaTime));
		if(transform.position.z > zLimit){
			Destroy(gameObject);
		}
	}
	
	public void doDamage(int damage) {
		Achivements.birdsKilled++;
		Destroy(gameObject);
	}
}
