/*
 * Moves this object back and forth between MinX and MaxX, and between MinY and MaxY, for each
 * enabled axis. It moves Speed units per rendered frame, so the pace depends on frame rate.
 * Leaving a bound steps the value back inside and flips that axis's direction flag.
 */
using UnityEngine;

public class SlamingObject : MonoBehaviour {

	public float MinY;
	public float MaxY;
	public float MinX;
	public float MaxX;
	public float Speed;
	public bool  SlamX;
	public bool  SlamY;




	float CurrentX;
	float CurrentY;

	/// <summary>
	/// Both flags start false, so an object starting inside its range first moves left and down.
	/// </summary>
	bool isUpTarget;
	bool isRightTarget;





	// Use this for initialization
	void Start () {
		CurrentX =  gameObject.transform.position.x;
		CurrentY =  gameObject.transform.position.y;


	}
	
	// Update is called once per frame
	void Update () {
		if (SlamX) {
			if (CurrentX < MinX) {
				CurrentX += Speed;
				isRightTarget = true;
			}
			// Runs after the lower-bound check may already have moved the value. For example, with
			// Min 0, Max 1 and Speed 0.4, moving right from 0.9 gives 1.3, the upper check returns
			// it to 0.9, and it then turns left.
			if (CurrentX >= MinX && CurrentX <= MaxX) {
				if (isRightTarget){
					CurrentX += Speed;
				}
				if (! isRightTarget) {
					CurrentX -= Speed;
				}
			}
			if (CurrentX > MaxX) {
				CurrentX -= Speed;
				isRightTarget = false;
			}
			
			
			gameObject.transform.position = new Vector2(CurrentX, gameObject.transform.position.y);
			// Re-reads the value from the transform so the next frame starts from the written
			// position.
			CurrentX =  gameObject.transform.position.x;
		}
		
		
		
		if (SlamY) {
			if (CurrentY < MinY) {
				CurrentY += Speed;
				isUpTarget = true;
			}
			if (CurrentY >= MinY && CurrentY <= MaxY) {
				if (isUpTarget){
					CurrentY += Speed;
				}
				if (! isUpTarget) {
					CurrentY -= Speed;
				}
			}
			if (CurrentY > MaxY) {
				CurrentY -= Speed;
				isUpTarget = false;
			}
			
			
			gameObject.transform.position = new Vector2(gameObject.transform.position.x, CurrentY);
			CurrentY =  gameObject.transform.position.y;
		}
		

		

	}
}
