/*
 * While the player's car is inside this trigger, it sets the car's gravity scale and angular drag
 * from the inspector values. It also gives every wheel joint a very stiff suspension at the
 * configured angle. On exit, or when EndFixing is called, it restores gravity 1, angular drag 0.05
 * and an 8 Hz suspension at 90 degrees. MoveTerrain and RotateTerrain call EndFixing once their
 * motion finishes, and this object then deactivates itself.
 */
using UnityEngine;

public class CarFixMovingTerrain : MonoBehaviour {

	public float angle;
	/// <summary>
	/// Set on trigger entry. It stays null until a Player enters, and in that case EndFixing only
	/// deactivates this object.
	/// </summary>
	GameObject PlayerCar;

	public float Gravity = 1f;
	public float Angulardrag = 0.05f;

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Player") {
			PlayerCar = col.gameObject;
			col.gameObject.GetComponent<Rigidbody2D>().gravityScale = Gravity;
			col.gameObject.GetComponent<Rigidbody2D>().angularDrag = Angulardrag;
			WheelJoint2D[] WheelJoints = col.gameObject.GetComponents<WheelJoint2D>();
			foreach (WheelJoint2D joint in WheelJoints) {
				// The suspension is a struct, so a new value is built and assigned back. Frequency
				// 100 is far stiffer than the 8 used on exit.
				JointSuspension2D js = new JointSuspension2D();
				js.angle = angle;
				js.dampingRatio = 0.7f;
				js.frequency = 100;
				joint.suspension = js;
			}         
		}
	}

	void OnTriggerExit2D(Collider2D col) {
		if (col.gameObject.tag == "Player") {
			col.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
			col.gameObject.GetComponent<Rigidbody2D>().angularDrag = 0.05f;
			WheelJoint2D[] WheelJoints = col.gameObject.GetComponents<WheelJoint2D>();
			foreach (WheelJoint2D joint in WheelJoints) {
				JointSuspension2D js = new JointSuspension2D();
				js.angle = 90;
				js.dampingRatio = 0.7f;
				js.frequency = 8f;
				joint.suspension = js;
			}
	
		}
	}

	public void EndFixing()
	{
		if (PlayerCar != null)
		{
			PlayerCar.GetComponent<Rigidbody2D>().gravityScale = 1;
			PlayerCar.GetComponent<Rigidbody2D>().angularDrag = 0.05f;
			WheelJoint2D[] WheelJoints = PlayerCar.gameObject.GetComponents<WheelJoint2D>();
			foreach (WheelJoint2D joint in WheelJoints) {
				JointSuspension2D js = new JointSuspension2D();
				js.angle = 90;
				js.dampingRatio = 0.7f;
				js.frequency = 8f;
				joint.suspension = js;
			}
		}

		// An inactive object receives no trigger calls, so the car cannot be fixed again by this
		// object.
		gameObject.SetActive(false);
	}
}
