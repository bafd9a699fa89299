/*
 * Turns on ActiveTarget when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class ActiveObject : MonoBehaviour {


	public GameObject ActiveTarget;


	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D col) {
		
		if (col.gameObject.tag == "Player") {
			ActiveTarget.gameObject.SetActive(true);
		}
	}
	

}
