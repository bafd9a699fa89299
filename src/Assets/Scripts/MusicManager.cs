/*
 * Keeps one music player across scenes: the instance found first survives scene loads and any
 * duplicate destroys itself. It plays the home clip at start and for scene 0, and otherwise the
 * city clip for map 1 or the jungle clip for other maps. A Music preference of 0 means muted.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public static MusicManager instance = null;
	
	public AudioClip home;
	public AudioClip city;
	public AudioClip jungle;
	
	private AudioSource audioPlayer;
	
	[HideInInspector]
	public AudioClip activeMusic;
	
	[HideInInspector]
	public bool mute;
	
	/// <summary>
	/// Looks up the scene's MusicManager on first access and caches it.
	/// </summary>
	public static MusicManager Instance {
		get {
			if (instance == null) {
				instance = (MusicManager) FindObjectOfType(typeof(MusicManager));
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
		mute = PlayerPrefs.GetInt("Music", 1) == 0;
		activeMusic = home;
		PlaySound();
	}

	void OnLevelWasLoaded(int level) {
		activeMusic = level == 0 ? home : UIManager.Instance.playerSelection.map == 1 ? city : jungle;
		PlaySound();
	}
	
	void Update(){
	
	
	}
	
	public void PlaySound(){
	
		if (!mute) {
			audioPlayer.clip = activeMusic;
			audioPlayer.Play();
		}
	}
	
	/// <summary>
	/// Copies the mute field onto the audio source, then restarts the active clip if unmuted.
	/// </summary>
	public void TurnOnOff()
	{
		audioPlayer.mute = mute;
		PlaySound();
	}
	
}
