/*
 * Enables the target's PolygonCollider2D when the player enters, then destroys this trigger so it
 * fires once.
 */
using UnityEngine;

public class ColliderActive : MonoBehaviour {

	public GameObject TargetObject;



	void OnTriggerEnter2D(Collider2D col) {
		
		if (col.gameObject.tag == "Player") {
			TargetObject.GetComponent<PolygonCollider2D>().enabled = true;
			
			Destroy(gameObject);
			
			
		}
	}
}
