/*
 * Each frame, writes the map, car and level selection from UIManager into the Text under the first
 * three children.
 */
using UnityEngine;

public class PlayerSelectionControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		transform.GetChild(0).GetComponentInChildren<UnityEngine.UI.Text>().text = "Map: " + UIManager.Instance.playerSelection.map;
		// The second child shows the selected car number.
		transform.GetChild(1).GetComponentInChildren<UnityEngine.UI.Text>().text = "deltaY: " + UIManager.Instance.playerSelection.car;
		transform.GetChild(2).GetComponentInChildren<UnityEngine.UI.Text>().text = "Level: " + UIManager.Instance.playerSelection.level;



	}
}
