/*
 * Shows the result screen for the outcome HoodScript saved under "GameOver". It then adds this
 * level's "Earning" to "TotalEarning" and displays the passenger count, time and earning. The
 * buttons reload gameplay at the same or next level, or return to vehicle selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {

	public GameObject crash;
	public GameObject timeUp;		
	public GameObject levelComplete;
	public GameObject ratepanel;
	public GameObject loading;
	public GameObject nextButton;


	public Text totalEarningTxt;
	public Text timeTxt;

	public Text passengersDroped;

	private int totalEarning;
	private int levelpref;


	public AudioClip clip;
	private AudioSource source;

	void Awake(){
		source = GetComponent<AudioSource>();
		source.playOnAwake = false;
		levelpref = PlayerPrefs.GetInt ("Level"); 
	}
	void Start ()
	{
		AudioListener.volume = 1f;
		Time.timeScale = 1f;

		if (PlayerPrefs.GetString ("GameOver") == "LevelComplete") {
			/// setting unlocklevel incriment
			if (PlayerPrefs.GetInt ("UnlockedLevel") == PlayerPrefs.GetInt ("Level")) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
			}
			if (PlayerPrefs.GetInt ("Level") < 20) {

				// Levels 3, 6, 9 and 12 also open the rate panel; later closes it.
				if (PlayerPrefs.GetInt ("Level") == 3) {
					ratepanel.SetActive (true);

				}

				if (PlayerPrefs.GetInt ("Level") == 6) {
					ratepanel.SetActive (true);

				}

				if (PlayerPrefs.GetInt ("Level") == 9) {
					ratepanel.SetActive (true);

				}

				if (PlayerPrefs.GetInt ("Level") == 12) {
					ratepanel.SetActive (true);

				}
				nextButton.SetActive (true);
				levelComplete.SetActive (true);

			}
			// The last level, 20, has no next button.
			if (PlayerPrefs.GetInt ("Level") == 20) {
				levelComplete.SetActive (true);
				nextButton.SetActive (false);
			}
			
		}
		if (PlayerPrefs.GetString ("GameOver") == "TimeUp") {
			timeUp.SetActive (true);
		}
		if (PlayerPrefs.GetString ("GameOver") == "Crash") {
			crash.SetActive (true);
		}

		// Runs for every outcome. TimeUp and Crash arrive with Earning zeroed, while
		// "LevelSkipped" matches no panel above but still adds its Earning.
		totalEarning = PlayerPrefs.GetInt ("TotalEarning") + PlayerPrefs.GetInt ("Earning");
		PlayerPrefs.SetInt ("TotalEarning", totalEarning);

		passengersDroped.text = PlayerPrefs.GetInt ("Passenger") + "";
		timeTxt.text = " " + PlayerPrefs.GetInt ("Time") + " Sec";
		totalEarningTxt.text = PlayerPrefs.GetInt ("Earning") + " $";
		ADController.instance.ShowUnityAd ();
	}
	void Update ()
	{


	}

	public void NextBtnFun ()
	{
		Click ();
		// At level 20 this button does nothing.
		if (PlayerPrefs.GetInt ("Level") < 20) {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
			SceneManager.LoadScene("GamePlay");
		}
	}

	public void RestartBtnFun ()
	{
		Click ();
		loading.SetActive (true);
		SceneManager.LoadScene ("GamePlay");
	}

	public void HomeBtnFun ()
	{
		Click ();
		loading.SetActive (true);
		SceneManager.LoadScene ("Vehicle Selection");
	}

	public void Rate ()
	{

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.taxi.game");
	}

	public void later ()
	{
		levelComplete.SetActive (true);
		ratepanel.SetActive (false);
	}

	void Click ()
	{
		source.PlayOneShot(clip,1F);	
	}

}
