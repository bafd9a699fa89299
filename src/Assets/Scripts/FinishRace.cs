/*
 * Ends a race when the player's car enters this trigger. It silences the car's audio source, stops
 * camera movement and plays the cheer through AudioManager. After one second it passes the rounded
 * time and coin count to UIManager to show the level-complete screen. StarResult maps a finishing
 * time to 0 to 3 stars by level name.
 */
using UnityEngine;
using System.Collections;

public class FinishRace : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col) { 			
		if (col.gameObject.tag == "Player") {
			CarController carcontoller = col.gameObject.GetComponent<CarController>();
			carcontoller.audioPlayer.volume = 0;
			// Camera movement is only stopped when the object tagged MainCamera carries a
			// CameraController.
			CameraController camcontroller = GameObject.FindWithTag("MainCamera").GetComponent<CameraController>();
			if (camcontroller != null) {
				camcontroller.move = false;
			}

			AudioManager.Instance.activeAudio = AudioManager.Instance.cheer;
			AudioManager.Instance.PlaySound(false);


			ButtonContainer buttons =  UIManager.Instance.GetComponentInChildren<ButtonContainer>();
            
			// Both values are rounded to the nearest integer before the delay starts, so a time of
			// 24.6 becomes 25.
			StartCoroutine(LevelComplete((int)Mathf.Round(carcontoller.playerInfo.time),
				(int)Mathf.Round(carcontoller.playerInfo.coinInPlay)));

		}

	}


	void UnlockNextLevel(){
		
		
		
		}
	
	/// <summary>
	/// Waits one second of scaled game time before showing the level-complete UI.
	/// </summary>
	IEnumerator LevelComplete(int time, int coin)
	{
		yield return new WaitForSeconds(1f);

		UIManager.Instance._LevelComplete(time, coin);



	}


	/// <summary>
	/// Each level's three-star limit is 5 seconds above the previous level's, and 2 and 1 stars
	/// allow 5 and 10 seconds more. For example, Level3 with time 33 gives 2 stars, and time 41
	/// gives 0.
	/// </summary>
	int StarResult(int time, string level){
		
		switch (level)
		{
			
		case "Level1":
			if (time <= 20) {return 3;}
			else if( time <= 25){ return 2;}
			else if( time <= 30){ return 1;}
			else if(time > 30){ return 0;}
			break;
			
		case "Level2":
			if (time <= 25) {return 3;}
			else if( time <= 30){ return 2;}
			else if( time <= 35){ return 1;}
			else if(time > 35){ return 0;}
			break;
			
		case "Level3":
			if (time <= 30) {return 3;}
			else if( time <= 35){ return 2;}
			else if( time <= 40){ return 1;}
			else if(time > 40){ return 0;}
			break;
		
		case "Level4":
			if (time <= 35) {return 3;}
			else if( time <= 40){ return 2;}
			else if( time <= 45){ return 1;}
			else if(time > 45){ return 0;}
			break;
			
		case "Level5":
			if (time <= 40) {return 3;}
			else if( time <= 45){ return 2;}
			else if( time <= 50){ return 1;}
			else if(time > 50){ return 0;}
			break;
			
		case "Level6":
			if (time <= 45) {return 3;}
			else if( time <= 50){ return 2;}
			else if( time <= 55){ return 1;}
			else if(time > 55){ return 0;}
			break;
			
		case "Level7":
			if (time <= 50) {return 3;}
			else if( time <= 55){ return 2;}
			else if( time <= 60){ return 1;}
			else if(time > 60){ return 0;}
			break;
			
		case "Level8":
			if (time <= 55) {return 3;}
			else if( time <= 60){ return 2;}
			else if( time <= 65){ return 1;}
			else if(time > 65){ return 0;}
			break;
			
		case "Level9":
			if (time <= 60) {return 3;}
			else if( time <= 65){ return 2;}
			else if( time <= 70){ return 1;}
			else if(time > 70){ return 0;}
			break;
			
		case "Level10":
			if (time <= 65) {return 3;}
			else if( time <= 70){ return 2;}
			else if( time <= 75){ return 1;}
			else if(time > 75){ return 0;}
			break;
			
		}
		// Reached only for level names not matched above, which earn 0 stars.
		return 0;
	}
}
