/*
 * Tags a route child; EnemyController.initRoute uses ID as its checkpoint array index.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {
	
	public int ID;

}
