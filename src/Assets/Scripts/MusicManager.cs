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
	}
	
	void Update(){
	
	
	}
	
	public void PlaySound(){
	
		if (!mute) {
			audioPlayer.clip = activeMusic;
			audioPlayer.Play();
		}
	}
	
	public void TurnOnOff()
	{
		audioPlayer.mute = mute;
	}
	
}
