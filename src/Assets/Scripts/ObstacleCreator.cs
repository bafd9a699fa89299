/*
 * When the player enters, spawns the jungle obstacle prefab named ObstacleName at this position
 * and removes the trigger.
 */
using UnityEngine;

public class ObstacleCreator : MonoBehaviour {

	public string ObstacleName;
	public float LifeSpan; 

	GameObject ObstacleObjectSource;
	GameObject ObstacleObject;


	void Start () {
		ObstacleObjectSource = Resources.Load("Prefabs/JunglePrefabs/Obstacles/" + ObstacleName) as GameObject;
	}


	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Player") {
			// Destroy is deferred to the end of the frame, so the spawn below still runs.
			Destroy(gameObject);

			ObstacleObject = Instantiate(ObstacleObjectSource, transform.position, Quaternion.identity) as GameObject;

			// A LifeSpan of zero or less leaves the obstacle in place.
			if (LifeSpan > 0)
			{
				Destroy(ObstacleObject, LifeSpan);
			}

			
		}
		


	}


}
