/*
 * Reads the saved level and vehicle choice, turns on the chosen vehicle and places it at the spawn
 * point for that level. Awake creates the empty lists and picks the vehicle, and Start then fills
 * the lists, so the order matters. Start hides every spawn and parking point and then shows only
 * the pair for the current level.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePlayManager : MonoBehaviour {

	public GameObject spawn_Points_Holder, parking_Points_Holder;
	private List<GameObject> spawn_Points, parking_Points;
	public Transform[] vehicleList;
	private Transform active_Vehicle;
	private int levelNum;

	void Awake () {

		spawn_Points = new List<GameObject>();
		parking_Points = new List<GameObject>();

		levelNum = PlayerPrefs.GetInt("Level");
		// The saved vehicle number starts at 1, so a saved 1 selects vehicleList[0].
		active_Vehicle = vehicleList[PlayerPrefs.GetInt("Vehicle") - 1];
		active_Vehicle.gameObject.SetActive(true);

	}

	// Use this for initialization
	void Start () {

		// Child i of the spawn holder and child i of the parking holder form one level's pair.
		for(int i = 0; i < spawn_Points_Holder.transform.childCount; i++){

			spawn_Points.Add(spawn_Points_Holder.transform.GetChild(i).gameObject);
			parking_Points.Add(parking_Points_Holder.transform.GetChild(i).gameObject);

			spawn_Points [i].SetActive (false);
			parking_Points [i].SetActive (false);

		}

		// Levels also start at 1, so level 3 uses child index 2.
		spawn_Points[levelNum - 1].SetActive(true);
		parking_Points[levelNum - 1].SetActive(true);

		active_Vehicle.position = spawn_Points[levelNum - 1].transform.position;
		active_Vehicle.rotation = spawn_Points[levelNum - 1].transform.rotation;

		ADController.instance.ShowAdMob();

	}

}
