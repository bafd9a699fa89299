/*
 * When the player enters, schedules Target for destruction after LifeTime seconds.
 */
using UnityEngine;

public class LifeSpan : MonoBehaviour {

	public GameObject Target;
	public float LifeTime;



	void OnTriggerEnter2D(Collider2D col) {
		
		if (col.gameObject.tag == "Player") {
			Destroy(Target, LifeTime);

		}
	}
}
