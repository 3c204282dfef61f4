/*
 * Counts down the level timer and shows it on screen. It handles the pause, resume, restart and
 * menu buttons, and ends the level by loading the "Game Over" scene with the result saved in
 * PlayerPrefs. Update runs the countdown and then calls GameOverController on every frame. That
 * check ends the level when time runs out or when isGameCompleted is true. isGameCompleted is only
 * read in this class.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayUIController : MonoBehaviour {

	public GameObject pause_Menu, loading, controls;
	public Text timeText;
	private TimeSpan remainingTime;
	[HideInInspector]public bool isGameCompleted;
	private bool isPause;
	[HideInInspector]public int earning;

	private int level_Num;
	private float mytime;

	SpeedDetector speedDetectorObj;

	private void Awake(){

		level_Num = PlayerPrefs.GetInt ("Level");

	}

	// Use this for initialization
	void Start () {

		if(Application.platform == RuntimePlatform.Android){

			RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Mobile;

		}

		speedDetectorObj = FindObjectOfType<SpeedDetector>();
		Time.timeScale = 1;
		SetLevelValues ();
		
	}
	
	// Update is called once per frame
	void Update () {

		// While paused the countdown stops, and Time.timeScale is 0, so physics stops too.
		if(!isPause){
		
		mytime -= Time.deltaTime;

		remainingTime = TimeSpan.FromSeconds(mytime);

			if (remainingTime > TimeSpan.FromSeconds (60)) {
				// TimeSpan text looks like "00:05:30.1234567", so characters 4–7 give "5:30".
				timeText.text = " " + remainingTime.ToString ().Substring (4, 4); 
			} else {
				// Characters 6–7 hold the seconds, so 45.3 s shows as " 45 Sec".
				timeText.text = " " + remainingTime.ToString ().Substring (6, 2) + " Sec";
			}

			// Once fewer than 20 seconds are left, the text turns red and pulses between normal
			// and double size.
			if (mytime < 20) {

				timeText.GetComponent<Text> ().color = Color.red;
				iTween.ScaleTo (timeText.gameObject, iTween.Hash ("x",2, "y",2, "looptype", iTween.LoopType.pingPong));


			}
		
		}
		GameOverController ();

	}

	void SetLevelValues () {

		// Earning goes back to 0 at the start of each level.
		PlayerPrefs.SetInt ("Earning", 0);

		// Levels 11–20 repeat the times of 1–10. Level 0 leaves mytime at 0, so the first frame ends
		// the level as time up.
		switch((level_Num - 1) % 10 + 1){

			case 1:
				mytime = 300;
				break;
		
			case 2:
				mytime = 350;
				break;

			case 3:
				mytime = 350;
				break;

			case 4:
				mytime = 400;
				break;

			case 5:
				mytime = 400;
				break;

			case 6:
				mytime = 400;
				break;
				
			case 7:
				mytime = 450;
				break;
				
			case 8:
				mytime = 450;
				break;
				
			case 9:
				mytime = 450;
				break;

			case 10:
				mytime = 450;
				break;
		
		}

	}

	public void PauseFunction(){

		ADController.instance.ShowUnityAd ();
		AudioListener.volume = 0;
		// With timeScale at 0, Time.deltaTime is 0, so the game stops moving while the pause menu
		// is open.
		Time.timeScale = 0;
		pause_Menu.SetActive(true);
		isPause = true;

	}

	public void Restart(){

		// Restart can be pressed from the pause menu, so time is started again before the reload.
		Time.timeScale = 1;
		loading.SetActive (true);
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

	}

	public void MenuFunction(){

		loading.SetActive (true);
		SceneManager.LoadSceneAsync ("Vehicle Selection");

	}

	public void ResumeFunction(){

		pause_Menu.SetActive (false);
		AudioListener.volume = 1;
		Time.timeScale = 1;
		isPause = false;
		

	}

	void GameOverController () {

		if (!isPause) {

			if (mytime <= 0) {

				PlayerPrefs.SetString ("GameOver", "TimeUp");
				SceneManager.LoadSceneAsync ("Game Over");
				// Disabling the component stops Update, so the scene load is requested only once.
				enabled = false;

			} else if (isGameCompleted) {

				// 320 s left earns 250, 150 s earns 150 and 50 s earns 100. Under 10 s, earning
				// keeps its earlier value, which is 0 unless something else set it.
				if (mytime <= 450 && mytime >= 300) {
					earning = 250;
				} else if (mytime < 300 && mytime >= 100) {
					earning = 150;
				} else if (mytime < 100 && mytime >= 10) {
					earning = 100;
				}

				PlayerPrefs.SetInt ("Earning", earning);
				PlayerPrefs.SetString ("GameOver", "LevelComplete");
				SceneManager.LoadSceneAsync ("Game Over");

				// The leftover time is cut to whole seconds, so 123.7 is saved as 123.
				PlayerPrefs.SetInt ("Time", (int)mytime);
				enabled = false;

			}

		}

	}

}
