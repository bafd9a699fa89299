/*
 * Plays one-off sound clips from a single object that survives scene loads: Instance looks up an
 * active AudioManager once and caches it, Awake destroys any later duplicate and keeps the first,
 * and PlaySound plays activeAudio only while UIManager's _sound is 1.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static AudioManager instance = null;

	public AudioClip cheer;

	private AudioSource audioPlayer;

	[HideInInspector]
	public AudioClip activeAudio;

	public static AudioManager Instance {
		get {
			if (instance == null) {
				instance = (AudioManager) FindObjectOfType(typeof(AudioManager));
			}

			return instance;
		}
	}

	void Awake()
	{
		if(Instance != this) {

			DestroyObject(gameObject);

		} else {

			DontDestroyOnLoad(gameObject);

		}
	}

	void Start () {
		audioPlayer = GetComponent<AudioSource>();
	}

	public void PlaySound(bool loop){

		if (UIManager.Instance._sound == 1) {
			audioPlayer.clip = activeAudio;
			audioPlayer.loop = loop;
			audioPlayer.Play();
		}
	}
}
