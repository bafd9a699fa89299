/*
 * Once the player enters, rotates RotateObject about z by RotateAngle degrees, moving at most
 * RotateSpeed degrees per physics step. When the angle reaches the target it stops, and if the
 * parent's second child is named CarFix, it calls EndFixing there.
 */
using UnityEngine;

public class RotateTerrain : MonoBehaviour {

	public GameObject RotateObject;
	public float RotateAngle;
	public float RotateSpeed;
	bool RotateBool;
	float CurrentAngle;
	float TargetAngle;


	void Start () {
		RotateBool = false;
		

	}


	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Player") {
			RotateBool = true;
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			// The start angle is read from this trigger object, not RotateObject. eulerAngles.z
			// lies in 0 to 360, so 350 plus 20 targets 370.
			CurrentAngle = gameObject.transform.rotation.eulerAngles.z;
			TargetAngle = CurrentAngle + RotateAngle;
			
		}
	}

	void FixedUpdate () {
		
		if (RotateBool) {

			
			if (CurrentAngle > TargetAngle) {
				float Check = (CurrentAngle - TargetAngle);
				if (Check > RotateSpeed){
					CurrentAngle -= RotateSpeed;
					
				}
				else {
					CurrentAngle -= Check;
				}
			}
			else if (CurrentAngle < TargetAngle) {
				float Check = (TargetAngle - CurrentAngle);
				if (Check > RotateSpeed){
					CurrentAngle += RotateSpeed;
					
				}
				else {
					CurrentAngle += Check;
				}
			}

			else {
				RotateBool = false;
				GameObject ParentObject = gameObject.transform.parent.gameObject;
				GameObject Child = ParentObject.transform.GetChild(1).gameObject;
				if (Child.name == "CarFix") {
				     Child.GetComponent<CarFixMovingTerrain>().EndFixing();
				}

				
			}
			
			Quaternion q = RotateObject.transform.rotation;
			// Keeps the x and y rotation and sets only z.
			RotateObject.transform.rotation = Quaternion.Euler(q.eulerAngles.x, q.eulerAngles.y, CurrentAngle);
		}



	}

}
