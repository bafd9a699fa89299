/*
 * Once the player enters the trigger, slides MovingObject by TargetPositionOffset. Each axis moves
 * toward the target by at most MovingSpeed units per physics step. On arrival it stops, and if the
 * parent's second child is named CarFix, it calls EndFixing there to restore the car's physics.
 */
using UnityEngine;

public class MoveTerrain : MonoBehaviour {

	public GameObject MovingObject;
	public Vector2 TargetPositionOffset;
	public float MovingSpeed;


	private Vector2 CurrentPosition;
	private Vector2 TargetPosition;
	private bool MoveObjectBool;


	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Player") {
			// The trigger is disabled so a second entry cannot restart the move from a new start
			// position.
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			CurrentPosition = MovingObject.transform.position;
			TargetPosition = CurrentPosition + TargetPositionOffset;
			
			MoveObjectBool = true;
		}
	}
	
	void FixedUpdate() {
		if (MoveObjectBool) {

			
			// Each step is clamped to the remaining distance so the axis lands exactly on the
			// target. For example, 0.3 left with speed 0.5 moves 0.3.
			if (CurrentPosition.x < TargetPosition.x) {
				float Check = TargetPosition.x - CurrentPosition.x;
				if (Check > MovingSpeed){
					CurrentPosition.x += MovingSpeed;

				}
				else {
					CurrentPosition.x += Check;
				}
			}
			else if (CurrentPosition.x > TargetPosition.x) {
				float Check = (CurrentPosition.x - TargetPosition.x);
				if (Check > MovingSpeed){
					CurrentPosition.x -= MovingSpeed;

					
				}
				else {
					CurrentPosition.x -= Check;
				}
			}


			if (CurrentPosition.y < TargetPosition.y) {
				float Check = TargetPosition.y - CurrentPosition.y;
				if (Check > MovingSpeed){
					CurrentPosition.y += MovingSpeed;

				}
				else {
					CurrentPosition.y += Check;
				}
			}
			else if (CurrentPosition.y > TargetPosition.y) {
				float Check = (CurrentPosition.y - TargetPosition.y);
				if (Check > MovingSpeed){
					CurrentPosition.y -= MovingSpeed;
					
				}
				else {
					CurrentPosition.y -= Check;
				}
			}

			MovingObject.transform.position = CurrentPosition;

			// The clamped steps make both axes equal the target exactly, so this comparison ends
			// the move.
			if (CurrentPosition == TargetPosition) {
				MoveObjectBool = false;
				GameObject ParentObject = gameObject.transform.parent.gameObject;
				// Expects the CarFix object at child index 1 of the parent; any other name is
				// skipped.
				GameObject Child = ParentObject.transform.GetChild(1).gameObject;
				if (Child.name == "CarFix")
				{
				   Child.GetComponent<CarFixMovingTerrain>().EndFixing();

				}
			}


			
		}
	}



}
