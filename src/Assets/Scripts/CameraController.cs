/*
 * Keeps the camera on the player car's x and y each frame while move is true, leaving its own z.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public bool move = true;
	GameObject PlayerCar;

	void Start () {
		PlayerCar = GameObject.FindWithTag("Player");
	}

	void Update () {
		if (move) {
			transform.position = new Vector3(PlayerCar.transform.position.x, PlayerCar.transform.position.y, transform.position.z);
		}
	}
}
