/*
 * Places the chosen vehicle and sets up the current level's passengers when the gameplay scene
 * loads. Awake pairs spawn and parking children by index, picks vehicles[0..2] from the 1-based
 * "Vehicle" value and moves that vehicle to the spawn for the 1-based "Level". Start then shows
 * the first passenger; HoodScript later advances tempNum through childPassengers.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public GameObject parkingPoint;

	public GameObject spawnPoint;

	public GameObject[] vehicles;

	[HideInInspector]
	public int tempNum;

	[HideInInspector]
	public GameObject Vehicle;

	[HideInInspector]
	public List<GameObject> childPassengers = new List<GameObject> ();

	private List<GameObject> parkingPoints = new List<GameObject> ();

	private List<GameObject> spawnPoints = new List<GameObject> ();

	private int levelpref;

	private GameObject currentLevel;

	void Awake ()
	{

		levelpref = PlayerPrefs.GetInt ("Level");

		for (int i = 0; i < spawnPoint.transform.childCount; i++) {
			spawnPoints.Add (spawnPoint.transform.GetChild (i).gameObject);
			// Parking children are taken at the same index, so parkingPoint needs at least as many
			// children as spawnPoint.
			parkingPoints.Add (parkingPoint.transform.GetChild (i).gameObject);		
		}

		if (PlayerPrefs.GetInt ("Vehicle") == 1) {
			Vehicle = vehicles [0];
			Vehicle.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Vehicle") == 2) {
			Vehicle = vehicles [1];
			Vehicle.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Vehicle") == 3) {
			Vehicle = vehicles [2];
			Vehicle.SetActive (true);
		}
		// Level 3 uses spawnPoints[2]. A "Vehicle" value outside 1..3 leaves Vehicle unassigned
		// here.
		Vehicle.transform.position = spawnPoints [levelpref - 1].transform.position;
		Vehicle.transform.rotation = spawnPoints [levelpref - 1].transform.rotation;
	

		/// setting parking points
		for (int i = 0; i < parkingPoints.Count; i++) {
			parkingPoints [i].SetActive (false);
		}
		parkingPoints [levelpref - 1].SetActive (true);

		/// setting current level/ current scene 
		currentLevel = parkingPoints [levelpref - 1];

		/// Setting passenger child parking according to scene
		for (int j = 0; j < currentLevel.transform.childCount; j++) {
			// Each child of the level's parking point is one passenger; all start hidden and are
			// shown one at a time.
			childPassengers.Add (currentLevel.transform.GetChild (j).gameObject);
			childPassengers [j].SetActive (false);		
		}

	}
	// Use this for initialization
	void Start () {
		tempNum = 0;
		childPassengers [tempNum].SetActive (true);	
		ADController.instance.ShowAdMob ();

	}
}
