/*
 * Runs the vehicle selection screen. LeftFun and RightFun step activeObjectIdx through carList and
 * show only that car with its price and details. Each frame, Update rereads the saved balance,
 * hides the arrow at either end of the list and rebuilds isLocked from the ownership flags.
 * NextBtnFun sends a locked car through showDialogs and unlockFunction; otherwise it saves the
 * choice and loads level selection. Balance and ownership live in PlayerPrefs, so purchases
 * persist across scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarChange : MonoBehaviour {

	public Text totalEarningTxt;
	bool isLocked;
	public Vector3 cameraOffset;

	public int activeObjectIdx;
	public GameObject rightButton;
	public GameObject leftButton;

	/// <summary>
	//  Vehcile Selection Variables
	/// </summary>
	public GameObject[]  carList;

	public int Vehicle2Price;
	public int Vehicle3Price;
	public GameObject insuficientCash;


	public Transform[] Car_Prices;
	public Transform[] car_details;

	public GameObject loading;



	void Start ()
	{

		AudioListener.volume = 1f;
		// Keeps the screen on while browsing.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		// Time.timeScale is global and survives scene loads, and the pause menu sets it to 0.001.
		Time.timeScale = 1f;
		isLocked = false;
		totalEarningTxt.text = "" + PlayerPrefs.GetInt ("TotalEarning") + " $";


		// Marks the first car as owned on every start, so setLocks never locks index 0.
		PlayerPrefs.SetInt ("Vehicle1", 1);
	}

	void Update ()
	{
		totalEarningTxt.text = "" + PlayerPrefs.GetInt ("TotalEarning") + " $";

		setLeftRightButtons (activeObjectIdx, 0, carList.Length - 1);
		setLocks ();

		if (Input.GetKey(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
			Application.Quit();
		}
			
	}

	public void LeftFun ()
	{
		// The index is not clamped here; it stays inside carList only because setLeftRightButtons
		// hides the arrow at each end.
		activeObjectIdx--;
		setAllGameObjectFalse (carList);
		setGameObjectActive (carList, activeObjectIdx);

	}

	public void RightFun ()
	{
		activeObjectIdx++;
		setAllGameObjectFalse (carList);
		setGameObjectActive (carList, activeObjectIdx);

	}

	void setLeftRightButtons (int number, int min, int max)
	{
		// With three cars (max 2), index 0 hides left, index 2 hides right and index 1 shows both.
		// With one car, min and max are both 0, and the last check leaves only left shown.
		if (number != min && number != max) {
			rightButton.SetActive (true);
			leftButton.SetActive (true);
		}

		if (number == min) {
			rightButton.SetActive (true);
			leftButton.SetActive (false);
		}
		if (number == max) {
			rightButton.SetActive (false);
			leftButton.SetActive (true);
		}
	}

	void showDialogs ()
	{
		// A balance of at least the price buys, as in unlockFunction: with a price of 500, a balance of
		// exactly 500 buys.
		if (activeObjectIdx == 1 && PlayerPrefs.GetInt ("TotalEarning") >= Vehicle2Price && PlayerPrefs.GetInt ("Vehicle2") == 0) {
			unlockFunction ();
		} else if (activeObjectIdx == 2 && PlayerPrefs.GetInt ("TotalEarning") >= Vehicle3Price && PlayerPrefs.GetInt ("Vehicle3") == 0) {
			unlockFunction ();
		}
		else
		{
            // Shown when the balance is short or the index is not 1 or 2; Wait hides the panel
            // again after 2.5 s.
            insuficientCash.SetActive(true);
            iTween.PunchScale(insuficientCash, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1f));
            Invoke ("Wait", 2.5f);
		}
	}

	void unlockFunction ()
	{
		// Checks the index and balance but not ownership. Example: a balance of 800 and a price of
		// 500 leave 300 and set "Vehicle2" to 1.
		if (activeObjectIdx == 1 && PlayerPrefs.GetInt ("TotalEarning") >= Vehicle2Price) {
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - Vehicle2Price);
			PlayerPrefs.SetInt ("Vehicle2", 1);
			isLocked = true;
		}

		if (activeObjectIdx == 2 && PlayerPrefs.GetInt ("TotalEarning") >= Vehicle3Price) {
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - Vehicle3Price);
			PlayerPrefs.SetInt ("Vehicle3", 1);
			isLocked = true;
		}
	}

	void setLocks ()
	{
		isLocked = false;
		if (activeObjectIdx == 0 && PlayerPrefs.GetInt ("Vehicle1") == 0) {
			isLocked = true;
		}
		if (activeObjectIdx == 1 && PlayerPrefs.GetInt ("Vehicle2") == 0) {
			isLocked = true;
		}
		if (activeObjectIdx == 2 && PlayerPrefs.GetInt ("Vehicle3") == 0) {
			isLocked = true;
		}
		
	}

	void setAllGameObjectFalse (GameObject[] mlist)
	{
		// The loop is bounded by mlist but indexes all three arrays, so Car_Prices and car_details
		// need at least as many entries.
		for (int i = 0; i < mlist.Length; i++) {
			carList [i].gameObject.SetActive (false);
			Car_Prices [i].gameObject.SetActive (false);
			car_details [i].gameObject.SetActive(false);
		}
	}

	void setGameObjectActive (GameObject[] mlist, int n)
	{
		carList [n].gameObject.SetActive (true);
		Car_Prices [n].gameObject.SetActive (true);
		car_details [n].gameObject.SetActive(true);
	}


	public void UnlockYesFun ()
	{
		unlockFunction ();
	}

	public void NextBtnFun ()
	{
		if (isLocked) {
			showDialogs ();
		} else {
			ADController.instance.ShowAdMob ();
			loading.SetActive (true);
			// Saved 1-based: index 2 is stored as 3, which GameManager maps to vehicles[2].
			PlayerPrefs.SetInt ("Vehicle", activeObjectIdx + 1);
			SceneManager.LoadScene ("Level Selection");
		}
	}

	void Wait ()
	{
		insuficientCash.SetActive (false);
	}
	public void MoreGames ()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

	public void Rate ()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.taxi.game");

	}


}
