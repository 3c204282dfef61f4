using UnityEngine;
using System.Collections;

/// <summary>
/// The taxi's script. From what the vehicle touches it calls the stop's passenger at the pick point, takes the
/// passenger aboard, lets the passenger out at the drop point with the fare, and ends the level on a crash.
/// </summary>
public class RayCastControllerScript : MonoBehaviour
{

	/// <summary>
	/// The passengers dropped in this level.
	/// </summary>
	[HideInInspector]
	public int currentPassengers;

	private HoodScript hoodObj;
	private GameManager gameManagerObj;
	private PassengersControllingScript passengersObj;

	// Use this for initialization
	void Start ()
	{
		currentPassengers = 0;
		PlayerPrefs.SetInt ("Passenger", 0);
		hoodObj = GameObject.FindObjectOfType<HoodScript> ();
		gameManagerObj = GameObject.FindObjectOfType<GameManager> ();
		passengersObj = GetComponent<PassengersControllingScript> ();
	}

	void OnTriggerEnter (Collider other)
	{
		// picDone is true while a passenger is aboard, so one rides at a time.
		if (other.tag == "PickPoint" && !hoodObj.picDone) {
			PassengerEnterAI.isBusArrive = true;
		}
		if (other.tag == "Passengers" && PassengerEnterAI.isBusArrive && !hoodObj.picDone) {
			hoodObj.picDone = true;
			// The passenger must be dropped within 60 seconds.
			hoodObj.passengerTime = 60f;
			hoodObj.passengerDropTime.gameObject.SetActive (true);
		}
		if (other.tag == "DropPoint" && hoodObj.picDone) {
			DropPassenger ();
		}
		if (other.tag == "Obstacle") {
			hoodObj.missionFailed.SetActive (true);
			// HoodScript's Wait sets gameOver, so the level ends as "Crash".
			hoodObj.Invoke ("Wait", 2f);
		}
	}

	void DropPassenger ()
	{
		passengersObj.GeneratePassenger ();
		currentPassengers++;
		HoodScript.passengersDroped++;
		PlayerPrefs.SetInt ("Passenger", HoodScript.passengersDroped);
		// 100 is the fare of each passenger.
		PlayerPrefs.SetInt ("Earning", PlayerPrefs.GetInt ("Earning") + 100);
		hoodObj.goodJobImage.SetActive (true);
		Invoke ("HideGoodJob", 2f);
		hoodObj.picDone = false;
		PassengerEnterAI.isBusArrive = false;
		hoodObj.ResetPassengerTimeText ();
		hoodObj.passengerDropTime.gameObject.SetActive (false);

		// As for a missed passenger: move on to the next stop, or end the level at the last one.
		if (gameManagerObj.tempNum != gameManagerObj.childPassengers.Count - 1) {
			gameManagerObj.tempNum ++;
			gameManagerObj.childPassengers[gameManagerObj.tempNum].SetActive(true);
			hoodObj.Invoke ("DisableCurrentChild", 3f);
		} else {
			LevelCompleteCoroutine ();
		}
	}

	/// <summary>
	/// Shows "Mission Complete"; 2 seconds later HoodScript saves the result and loads "Game Over".
	/// </summary>
	public void LevelCompleteCoroutine ()
	{
		hoodObj.missCompleteImage.SetActive (true);
		StartCoroutine (waitforLevelComplete ());
	}

	IEnumerator waitforLevelComplete ()
	{
		yield return new WaitForSeconds (2);
		hoodObj.endPosition = true;
	}

	void HideGoodJob ()
	{
		hoodObj.goodJobImage.SetActive (false);
	}
}
