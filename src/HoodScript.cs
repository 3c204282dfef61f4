/*
 * Drives one gameplay level's clock and passenger drop timer. Start loads the level's time limit
 * and passenger count, Update counts both down and formats the clock, and gameCalculation writes
 * the outcome to PlayerPrefs ("Time", "Earning", "GameOver") before loading the Game Over scene.
 * When a drop timer expires, it advances GameManager's tempNum and shows the next entry of
 * childPassengers. It reads RayCastControllerScript.currentPassengers to choose between completion
 * and failure. This class never sets picDone to true or gives passengerTime a start value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HoodScript : MonoBehaviour
{

		public GameObject pauseMenu;
		public GameObject loading;

		public GameObject goodJobImage;
		public GameObject missCompleteImage;
		public GameObject passengerMissed;
		public GameObject missionFailed;

		public Text timeText;
		public Text passengerDropTime;
        public Text passengerEarning;

		public AudioClip buttonclick;

		[HideInInspector]
		public int totalPassengers;

		[HideInInspector]
		public float levelTime;
		[HideInInspector]
		public float passengerTime;

		[HideInInspector]
		public bool isPause;
		[HideInInspector]
		public bool gameOver;
		[HideInInspector]
		public bool endPosition;
		[HideInInspector]
		public bool picDone;


		[HideInInspector]
		public float mytime;
		[HideInInspector]
		public float timeBarValue;
		[HideInInspector]
		public float totalTime;
		[HideInInspector]
		public int earning;

		/// <summary>
		/// Static, so it keeps its value across scene loads; Start resets it.
		/// </summary>
		public static int passengersDroped;


		private float amount;
		private System.TimeSpan remainTime;
	    private AudioSource source;
        private  RayCastControllerScript raycastObj;
		private GameManager gameManagerObj;

		// Use this for initialization
		void Start ()
		{
			passengersDroped = 0;
			remainTime = System.TimeSpan.FromSeconds (mytime);
			AudioListener.volume = 1F;
			gameManagerObj = GameObject.FindObjectOfType<GameManager> ();
			raycastObj = GameObject.FindObjectOfType<RayCastControllerScript> ();
			source = Camera.main.GetComponent<AudioSource> ();

			Time.timeScale = 1f;
			// Must run before totalTime copies mytime, because it sets mytime for the level.
			setLevelValues ();
			totalTime = mytime; 
			timeBarValue = 1.0f;

		}
		
		// Update is called once per frame
		void Update ()
		{
			remainTime = System.TimeSpan.FromSeconds (mytime);		
			// showing levelTimetext
			gameCalculation ();
		
			// TimeSpan.ToString gives "hh:mm:ss" plus any fraction: 125.7 s is "00:02:05.7000000",
			// so Substring(4, 4) shows "2:05", and 45 s shows "45 Sec" through Substring(6, 2).
			// Level times here stay below ten minutes, which the four-character cut assumes.
			if (remainTime > System.TimeSpan.FromSeconds (60.00f))
			timeText.text = " " + remainTime.ToString ().Substring (4, 4);
			else
				timeText.text = " " + remainTime.ToString ().Substring (6, 2) + " Sec";

		}

		public void gameCalculation ()
		{
		// While paused, both timers stand still, but the end-of-level checks below still run.
		if (!isPause) {
			passengerEarning.text= PlayerPrefs.GetInt("Earning") + " XP";
			// showing passenger droptimer text

			if (picDone) {
				
				passengerTime = passengerTime - Time.deltaTime;
				passengerDropTime.GetComponent<Text> ().text = (int)passengerTime + " sec";

				// Under 11 seconds, the drop timer turns red and pulses until
				// ResetPassengerTimeText stops it.
				if (passengerTime < 11) {
					iTween.ScaleTo (passengerDropTime.gameObject, iTween.Hash ("x", 1.5f, "y", 1.5f, "easetype", iTween.EaseType.easeInBounce, "looptype", iTween.LoopType.pingPong));
					passengerDropTime.GetComponent<Text> ().color = Color.red;

					if (passengerTime <= 0f) {
						
						// The missed banner slides in, then slides back out after 3 seconds.
						iTween.MoveTo(passengerMissed, iTween.Hash("x",0f,"easetype",iTween.EaseType.easeOutBounce
							,"looptype",iTween.LoopType.none,"islocal",true));
						iTween.MoveTo(passengerMissed, iTween.Hash("x",-1000f,"easetype",iTween.EaseType.easeInBounce
							,"looptype",iTween.LoopType.none,"islocal",true,"delay",3f));

						// Moves on to the next passenger, or ends the level on the last one. With
						// totalPassengers 3 and one delivery it completes; with none delivered,
						// gameOver is set.
						if (gameManagerObj.tempNum != gameManagerObj.childPassengers.Count - 1) {
							gameManagerObj.tempNum ++;
							gameManagerObj.childPassengers[gameManagerObj.tempNum].SetActive(true);
						}
						else if (gameManagerObj.tempNum == gameManagerObj.childPassengers.Count - 1)
						{
							if(raycastObj.currentPassengers == totalPassengers ||  raycastObj.currentPassengers >=1)
							{
								raycastObj.LevelCompleteCoroutine ();	
							}
							else
							{
								gameOver = true;
							}
														
						}
						// DisableCurrentChild hides tempNum - 1. Missing passenger 0 advances
						// tempNum to 1, so passenger 0 is hidden three seconds later.
						Invoke("DisableCurrentChild",3f);
						ResetPassengerTimeText ();		
						passengerDropTime.gameObject.SetActive (false);
						picDone = false;					
					}
				}

			}
			
			// showing Leveltime  time

				mytime = mytime - Time.deltaTime;
		}	
			if (endPosition && !gameOver) {

				// Saves the remaining seconds truncated, so 37.8 becomes 37.
				PlayerPrefs.SetInt ("Time", (int)mytime);
				PlayerPrefs.SetString ("GameOver", "LevelComplete");
				SceneManager.LoadScene ("Game Over");
			}

			if (mytime <= 0) {
				// A time-out with at least one delivery sets endPosition, and the check above
				// completes the level on the next frame.
				if(raycastObj.currentPassengers >= 1)
				{
					endPosition = true;
				}
				else
				{
					gameOver = true;
					PlayerPrefs.SetInt ("Earning", 0);
					PlayerPrefs.SetInt ("Time", 0);
					PlayerPrefs.SetString ("GameOver", "TimeUp");
					SceneManager.LoadScene ("Game Over");
			
				}

			}
			// Every other gameOver, including a missed last passenger, is reported as "Crash" with
			// Earning and Time zeroed; a time-up has been reported as "TimeUp" above.
			else if (gameOver) {
				PlayerPrefs.SetInt ("Earning", 0);
				PlayerPrefs.SetInt ("Time", 0);
				PlayerPrefs.SetString ("GameOver", "Crash");
				SceneManager.LoadScene ("Game Over");
				
			}


			if (mytime < 11) {
				iTween.ScaleTo (timeText.gameObject, iTween.Hash ("x", 1.5f, "y", 1.5f, "easetype", iTween.EaseType.easeInBounce, "looptype", iTween.LoopType.pingPong));
				timeText.color = Color.red;
			}	



		}

		public void pauseFunction ()
	{
		ClickFun ();
		
        // Scaled time runs at a thousandth, so Invoke delays and other scaled timers nearly stop.
        // isPause separately freezes the HUD timers in gameCalculation.
        Time.timeScale = 0.001F;
        isPause = true; 
        pauseMenu.SetActive (true);
		AudioListener.volume = 0;
        ADController.instance.ShowAdMob ();
	}

	private void setLevelValues ()
	{
		// Earning starts at zero each level. A Level outside 0..20 keeps mytime's current value
		// and leaves totalPassengers at 0.
		PlayerPrefs.SetInt ("Earning", 0);
		switch (PlayerPrefs.GetInt ("Level")) {
		case 0:
			mytime = 160f;
			totalPassengers = 1;

			break;
		case 1:
			mytime = 300f;
			totalPassengers = 2;

			break;
		case 2:
			mytime = 350f;
			totalPassengers = 1;

			break;
		case 3:
			mytime = 350f;
			totalPassengers = 1;

			break;
		case 4:
			mytime = 400f;
			totalPassengers = 2;

			break;
		case 5:
			mytime = 400f;
			totalPassengers = 2;

			break;
		case 6:
			mytime = 400f;
			totalPassengers = 2;

			break;
		case 7:
			mytime = 450f;
			totalPassengers = 3;

			break;
		case 8:
			mytime = 450f;
			totalPassengers = 3;

			break;
		case 9:
			mytime = 450f;
			totalPassengers = 3;

			break;
		case 10:
			mytime = 450f;
			totalPassengers = 4;

			break;
            case 11:
                    mytime = 300f;
                    totalPassengers = 2;

                    break;
            case 12:
                    mytime = 350f;
                    totalPassengers = 1;

                    break;
            case 13:
                    mytime = 350f;
                    totalPassengers = 1;

                    break;
            case 14:
                    mytime = 400f;
                    totalPassengers = 2;

                    break;
            case 15:
                    mytime = 400f;
                    totalPassengers = 2;

                    break;
            case 16:
                    mytime = 400f;
                    totalPassengers = 2;

                    break;
            case 17:
                    mytime = 450f;
                    totalPassengers = 3;

                    break;
            case 18:
                    mytime = 450f;
                    totalPassengers = 3;

                    break;
            case 19:
                    mytime = 450f;
                    totalPassengers = 3;

                    break;
            case 20:
                    mytime = 450f;
                    totalPassengers = 4;

                    break;
		}

	}

	public void MenuFun ()
	{
		ClickFun ();
		loading.SetActive (true);
		SceneManager.LoadScene ("Vehicle Selection");
	}

	public void RestartFun ()
	{
		ClickFun ();
		// Restored first because WaitForSeconds uses scaled time; at 0.001, the two-second wait
		// would last about 2000 real seconds.
		Time.timeScale = 1f;
		loading.SetActive (true);	
		StartCoroutine(waitforLevelLoad ());
	}

	public void ResumeFun ()
	{
		ClickFun ();
		Time.timeScale = 1F;
		pauseMenu.SetActive (false);
		AudioListener.volume = 1;
		isPause = false;
		
	}

	public void LevelSkip ()
	{
		ClickFun ();
		PlayerPrefs.SetString ("GameOver", "LevelSkipped");
		SceneManager.LoadScene ("Game Over");
		
	}
	IEnumerator waitforLevelLoad()
	{
		yield return new WaitForSeconds (2);
		SceneManager.LoadScene ("GamePlay");
		StopCoroutine (waitforLevelLoad ());
	}
	void DisableCurrentChild()
	{
		gameManagerObj.childPassengers [gameManagerObj.tempNum - 1].SetActive (false);
	}
	void ClickFun()
	{
		source.PlayOneShot(buttonclick,1F);
	}
	public void ResetPassengerTimeText()
	{
		// Undoes the red color, scale and looping tween set when the drop timer fell under 11
		// seconds.
		passengerDropTime.GetComponent<Text> ().color = Color.green;
		passengerDropTime.transform.localScale = new Vector3 (1f, 1f, 1f);
		iTween.Stop (passengerDropTime.gameObject);
	}

		void Wait()
		{
		gameOver = true;
		}
}
