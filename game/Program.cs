using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The game program, which does the engine's part: it makes the four scenes in code with the scripts of src/ on
/// their objects, runs frames, and turns typed commands into a player's clicks and driving.
/// </summary>
public static class Program
{
	const float frameLength = 0.02f;

	static GameObject canvas;

	public static void Main (string[] args)
	{
		if (args.Contains ("android"))
			Application.platform = RuntimePlatform.Android;
		PlayerPrefs.Open (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "TaxiGame", "PlayerPrefs.txt"));
		RegisterScenes ();
		Console.WriteLine (Load ("Vehicle Selection"));
		string command;
		while (!Application.hasQuit && (command = Console.ReadLine ()) != null)
			Console.WriteLine (Run (command));
	}

	public static void RegisterScenes ()
	{
		Engine.AddScene ("Vehicle Selection", VehicleSelectionScene);
		Engine.AddScene ("Level Selection", LevelSelectionScene);
		Engine.AddScene ("GamePlay", GamePlayScene);
		Engine.AddScene ("Game Over", GameOverScene);
	}

	/// <summary>Loads a scene now and runs its first frame, of no length, so that its scripts have started.</summary>
	public static string Load (string scene)
	{
		Engine.Load (scene);
		Engine.Frame (0);
		return Show ();
	}

	/// <summary>Runs one typed command; gives what the screen then shows, or one line that says why it did not run.</summary>
	public static string Run (string command)
	{
		var words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words [0]) {
			case "wait":
				for (int frames = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / frameLength); frames > 0; frames--)
					Frame ();
				break;
			case "drive":
				var place = GameObject.FindGameObjectWithTag (words [1]) ?? throw new ArgumentException ("nothing active is tagged " + words [1]);
				GameObject.FindGameObjectWithTag ("Player").transform.position = place.transform.position;
				Frame ();
				break;
			case "key":
				Input.heldKey = Enum.Parse<KeyCode> (words [1]);
				Frame ();
				Input.heldKey = null;
				break;
			default:
				// A button press: the public method of that name on the scene's script that has one.
				var button = Engine.Scripts ().Select (s => (script: s, method: s.GetType ().GetMethod (words [0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)))
					.FirstOrDefault (b => b.method != null);
				if (button.method == null)
					return "No script in " + SceneManager.GetActiveScene ().name + " has " + words [0];
				button.method.Invoke (button.script, button.method.GetParameters ().Length == 0 ? null : new object[] { int.Parse (words [1]) });
				Frame ();
				break;
			}
		} catch (Exception e) {
			return "Cannot run \"" + command + "\": " + (e.InnerException ?? e).Message;
		}
		return Show ();
	}

	/// <summary>One frame; a scene that it loads runs its first frame, of no length, at once.</summary>
	static void Frame ()
	{
		var shown = canvas;
		Engine.Frame (frameLength);
		if (canvas != shown)
			Engine.Frame (0);
	}

	/// <summary>The scene's name and each active object under its Canvas, with its text where it has a Text.</summary>
	static string Show ()
	{
		return SceneManager.GetActiveScene ().name + ": " + string.Join (" | ", Shown (canvas.transform));
	}

	static IEnumerable<string> Shown (Transform parent)
	{
		return Enumerable.Range (0, parent.childCount).Select (parent.GetChild).Where (t => t.gameObject.activeSelf)
			.SelectMany (t => Shown (t).Prepend (t.gameObject.name + (t.GetComponent<Text> () is Text text ? " \"" + text.text + "\"" : "")));
	}

	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged", Vector3 position = default)
	{
		var made = new GameObject (name, parent) { tag = tag };
		made.transform.position = position;
		return made;
	}

	static GameObject Hidden (string name)
	{
		var made = Make (name, canvas);
		made.SetActive (false);
		return made;
	}

	static Text Label (string name)
	{
		return Make (name, canvas).AddComponent<Text> ();
	}

	/// <summary>"name 1" to "name count", of which only the first is active.</summary>
	static GameObject[] Numbered (string name, int count, GameObject parent, string tag = "Untagged")
	{
		var made = Enumerable.Range (1, count).Select (i => Make (name + " " + i, parent, tag)).ToArray ();
		foreach (var other in made.Skip (1))
			other.SetActive (false);
		return made;
	}

	static Transform[] Labels (string name, int count)
	{
		return Numbered (name, count, canvas).Select (made => made.AddComponent<Text> ().transform).ToArray ();
	}

	/// <summary>What every scene has: the main camera, with the audio source that plays the clicks, and the Canvas.</summary>
	static void NewScene ()
	{
		var camera = Make ("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		canvas = Make ("Canvas");
	}

	static void VehicleSelectionScene ()
	{
		NewScene ();
		var menu = Make ("Menu");
		var carChange = menu.AddComponent<CarChange> ();
		carChange.carList = Numbered ("Vehicle", 3, null);
		carChange.totalEarningTxt = Label ("Total Earning");
		carChange.rightButton = Make ("Right", canvas);
		carChange.leftButton = Make ("Left", canvas);
		carChange.Car_Prices = Labels ("Price", 3);
		carChange.car_details = Labels ("Details", 3);
		carChange.insuficientCash = Hidden ("Insufficient Cash");
		carChange.loading = Hidden ("Loading");
		carChange.Vehicle2Price = 500;
		carChange.Vehicle3Price = 1000;
		var quality = menu.AddComponent<Quality> ();
		quality.qualityDlg = Make ("Quality Dialog", canvas);
		quality.lowTick = Make ("Low Tick", quality.qualityDlg);
		quality.mediumTick = Make ("Medium Tick", quality.qualityDlg);
		quality.highTick = Make ("High Tick", quality.qualityDlg);
	}

	static void LevelSelectionScene ()
	{
		NewScene ();
		var levelSelection = Make ("Levels").AddComponent<LevelSelection> ();
		levelSelection.levelButton = Enumerable.Range (1, 20).Select (i => Make ("Level " + i, canvas).AddComponent<Button> ()).ToArray ();
		foreach (var button in levelSelection.levelButton)
			button.interactable = false;
		levelSelection.loading = Hidden ("Loading");
	}

	/// <summary>Level i's spawn point and stops lie 100 units from level i+1's, and nothing touches until driven to.</summary>
	static void GamePlayScene ()
	{
		NewScene ();
		var gameManager = Make ("Game Manager").AddComponent<GameManager> ();
		gameManager.vehicles = Numbered ("Vehicle", 3, null, "Player");
		foreach (var vehicle in gameManager.vehicles) {
			vehicle.SetActive (false);
			vehicle.AddComponent<Collider> ();
			vehicle.AddComponent<PassengersControllingScript> ();
			vehicle.AddComponent<RayCastControllerScript> ();
		}
		gameManager.spawnPoint = Make ("Spawn Points");
		gameManager.parkingPoint = Make ("Parking Points");
		for (int level = 0; level < 20; level++) {
			Make ("Spawn Point " + (level + 1), gameManager.spawnPoint, position: new Vector3 (100 * level, 0, 0));
			var parkingPoint = Make ("Parking Point " + (level + 1), gameManager.parkingPoint);
			for (int stop = 1; stop <= 2; stop++)
				Stop (Make ("Stop " + stop, parkingPoint), new Vector3 (100 * level + 20 * stop, 0, 20));
		}
		Make ("Obstacle", null, "Obstacle", new Vector3 (-50, 0, 0)).AddComponent<Collider> ();
		var hood = Make ("HUD").AddComponent<HoodScript> ();
		hood.timeText = Label ("Time");
		hood.passengerDropTime = Label ("Passenger Drop Time");
		hood.passengerDropTime.gameObject.SetActive (false);
		hood.passengerEarning = Label ("Passenger Earning");
		hood.pauseMenu = Hidden ("Pause Menu");
		hood.loading = Hidden ("Loading");
		hood.goodJobImage = Hidden ("Good Job");
		hood.missCompleteImage = Hidden ("Mission Complete");
		hood.passengerMissed = Hidden ("Passenger Missed");
		hood.missionFailed = Hidden ("Mission Failed");
	}

	/// <summary>A passenger stop: the passenger, its pick point 3 units off, its drop point far off, and the Hardle 5 units past that.</summary>
	static void Stop (GameObject stop, Vector3 place)
	{
		var passenger = Make ("Passenger", stop, "Passengers", place);
		passenger.AddComponent<Collider> ();
		passenger.AddComponent<PassengerEnterAI> ().targetTagName = "Player";
		Make ("Body", passenger).AddComponent<Animator> ();
		Make ("Pick Point", stop, "PickPoint", place + new Vector3 (3, 0, 0)).AddComponent<Collider> ();
		Make ("Drop Point", stop, "DropPoint", place + new Vector3 (0, 0, 30)).AddComponent<Collider> ();
		Make ("Hardle", stop, "Hardle", place + new Vector3 (0, 0, 35));
	}

	static void GameOverScene ()
	{
		NewScene ();
		var result = Make ("Result");
		result.AddComponent<AudioSource> ();
		var gameOver = result.AddComponent<GameOver> ();
		gameOver.crash = Hidden ("Crash");
		gameOver.timeUp = Hidden ("Time Up");
		gameOver.levelComplete = Hidden ("Level Complete");
		gameOver.ratepanel = Hidden ("Rate Panel");
		gameOver.loading = Hidden ("Loading");
		gameOver.nextButton = Hidden ("Next Button");
		gameOver.totalEarningTxt = Label ("Total Earning");
		gameOver.timeTxt = Label ("Time");
		gameOver.passengersDroped = Label ("Passengers Dropped");
	}
}
