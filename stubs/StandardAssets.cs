// Stand-ins for two scripts of Unity's Standard Assets (not Unity's own code): MouseLook and
// CharacterMotor, in the global namespace as in Unity, doing only what the game asks of them.
using UnityEngine;

// Turns its transform by the mouse axes times the sensitivity: yaw, pitch or both.
public class MouseLook : MonoBehaviour {
	public enum RotationAxes { MouseXAndY, MouseX, MouseY }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;

	void Update () {
		if (axes != RotationAxes.MouseY) transform.Rotate(Vector3.up, Input.GetAxis("Mouse X") * sensitivityX);
		if (axes != RotationAxes.MouseX) transform.Rotate(Vector3.right, -Input.GetAxis("Mouse Y") * sensitivityY);
	}
}

// Walks its object with the movement axes (W, A, S, D) while it may be controlled.
public class CharacterMotor : MonoBehaviour {
	public bool canControl = true;
	public float speed = 6f;

	void Update () {
		if (canControl) transform.Translate(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * speed * Time.deltaTime);
	}
}
