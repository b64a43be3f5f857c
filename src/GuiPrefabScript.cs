/*
 * Floats the object upward each frame and fades its first material's alpha along a cosine from 1
 * to 0 over time_to_fade seconds.
 */
using UnityEngine;

public class GuiPrefabScript : MonoBehaviour
{
	float time_;
	public float time_to_fade;
	
	void Start()
	{
		time_ = Time.time;
	}
	
	void Update()
	{
		transform.Translate(new Vector3(0,0.005f,0));	
		
		Color newCol = GetComponent<MeshRenderer>().materials[0].color;
		newCol.a = Mathf.Cos((Time.time-time_) * ((Mathf.PI/2.0f)/time_to_fade));
		GetComponent<MeshRenderer>().materials[0].color = newCol;
		
		Destroy(gameObject, time_to_fade);
	}
		
	
}
