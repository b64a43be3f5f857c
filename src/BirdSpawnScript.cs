/*
 * Spawns a bird within 20 units of the spawner, first after 5 seconds, then after random delays
 * between 0 and spawnRate.
 */
using UnityEngine;

public class BirdSpawnScript : MonoBehaviour {
	public GameObject birdPrefab;
	public float spawnRate = 10f;

	private float coolDown = 5f;
	
	void Update() {
		coolDown -= Time.deltaTime;
		if (coolDown < 0f) {
			Instantiate(birdPrefab, transform.position + (Random.insideUnitSphere * 20f), transform.rotation);
			coolDown = Random.value * spawnRate;
		}
	}
}
