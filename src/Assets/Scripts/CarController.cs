/*
 * Keeps a car's race record: it starts the engine sound, adds each frame's time, and counts and
 * destroys each Coin-tagged trigger it enters.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

	public AudioSource audioPlayer;
	public PlayerInfo playerInfo = new PlayerInfo();

	public class PlayerInfo {
		public float time;
		public int coinInPlay;
	}

	void Start () {
		audioPlayer = GetComponent<AudioSource>();
		audioPlayer.Play();
	}

	void Update () {
		playerInfo.time += Time.deltaTime;
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Coin") {
			playerInfo.coinInPlay++;
			Destroy(col.gameObject);
		}
	}
}
