/*
 * Holds a barricade's HP; doDamage is private, so only message-based calls reach it.
 */
using UnityEngine;

public class BarricadeScript : MonoBehaviour {
	
	public int ID;
	public int HP;
	
	private void doDamage(int damage) {
		HP -= damage;
	}
}
