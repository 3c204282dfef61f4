/*
 * The tests play the game as the console program does: each loads a scene with Program.Load, feeds
 * typed commands to Program.Run and checks the names on the returned screen together with the
 * PlayerPrefs values that the scripts saved. Scenes are registered once for the class, while every
 * test gets its own empty prefs file, so a test sees only the values that it sets. Because the
 * frame loop runs on game time, a "wait" of a few seconds stands in for the delays of invokes and
 * coroutines.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test plays the game through the program's own scenes and commands, with fresh PlayerPrefs.</summary>
public class GameTests
{
	/// <summary>
	/// Runs once, since AddScene appends and each further call would add the four scenes again.
	/// </summary>
	static GameTests ()
	{
		Program.RegisterScenes ();
	}

	public GameTests ()
	{
		// GetTempFileName makes an empty file, so Open reads no keys and every GetInt starts at 0.
		PlayerPrefs.Open (Path.GetTempFileName ());
	}

	/// <summary>The names that the screen shows, each with its text where it has one.</summary>
	static string[] Shown (string screen)
	{
		// Drops the scene name and the two characters of ": "; "Game Over: Crash | Time" gives
		// ["Crash", "Time"].
		return screen.Substring (screen.IndexOf (": ") + 2).Split (" | ");
	}

	/// <summary>Runs the commands in turn and gives the last screen's names.</summary>
	static string[] Play (params string[] commands)
	{
		// With no commands this stays null and Shown would throw, so Play needs at least one.
		string screen = null;
		foreach (var command in commands)
			screen = Program.Run (command);
		return Shown (screen);
	}

	/// <summary>Level 1 in the first vehicle, as chosen in the menus.</summary>
	static void StartLevel1 ()
	{
		PlayerPrefs.SetInt ("Vehicle", 1);
		PlayerPrefs.SetInt ("Level", 1);
		// The prefs must be set before this call, because its zero-length first frame runs every
		// Start.
		Program.Load ("GamePlay");
	}

	[Fact]
	public void VehiclesAreBrowsedAndBoughtWithAtLeastThePrice ()
	{
		Program.Load ("Vehicle Selection");
		Program.Run ("RightFun");
		// Two presses go from vehicle 1 to vehicle 3, the last of three, where Right hides.
		var screen = Program.Run ("RightFun");
		Assert.DoesNotContain ("Right", Shown (screen));
		Assert.Contains ("Left", Shown (screen));

		// One short of the 1000 that VehicleSelectionScene sets as Vehicle3Price.
		PlayerPrefs.SetInt ("TotalEarning", 999);
		Assert.Contains ("Insufficient Cash", Shown (Program.Run ("NextBtnFun")));
		// 2.5 seconds is 125 frames of 0.02, enough to hide the notice again.
		Assert.DoesNotContain ("Insufficient Cash", Shown (Program.Run ("wait 2.5")));
		Assert.Equal (0, PlayerPrefs.GetInt ("Vehicle3"));
		Assert.Equal (999, PlayerPrefs.GetInt ("TotalEarning"));

		// Exactly the price buys: 1000 - 1000 leaves 0.
		PlayerPrefs.SetInt ("TotalEarning", 1000);
		Program.Run ("NextBtnFun");
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Vehicle3"));
		Assert.StartsWith ("Level Selection:", Program.Run ("NextBtnFun"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Vehicle"));
	}

	[Fact]
	public void QualityIsAppliedSavedAndReappliedAndTheClosedDialogRemembered ()
	{
		Program.Load ("Vehicle Selection");
		Assert.Contains ("High Tick", Shown (Program.Run ("highClick")));
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Program.Run ("crosCLK");
		// QualitySettings is static and survives a load, so it is reset here to show that the
		// reload brings back the saved level 2.
		QualitySettings.SetQualityLevel (0);
		var screen = Program.Load ("Vehicle Selection");
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Assert.DoesNotContain ("Quality Dialog", Shown (screen));
	}

	[Fact]
	public void OnlyUnlockedLevelsLoad ()
	{
		PlayerPrefs.SetInt ("UnlockedLevel", 2);
		PlayerPrefs.SetInt ("Vehicle", 1);
		Program.Load ("Level Selection");
		var buttons = Object.FindObjectOfType<LevelSelection> ().levelButton;
		// The array is zero-based, so with UnlockedLevel 2 index 1 (level 2) is open and index 2
		// (level 3) is not.
		Assert.True (buttons [1].interactable);
		Assert.False (buttons [2].interactable);
		Assert.StartsWith ("Level Selection:", Program.Run ("LoadLevel 3"));
		Assert.StartsWith ("GamePlay:", Program.Run ("LoadLevel 2"));
		Program.Load ("Level Selection");
		Assert.StartsWith ("Vehicle Selection:", Program.Run ("BackButton"));
	}

	[Fact]
	public void TheResultScreenUnlocksOnlyACompletedLevel ()
	{
		PlayerPrefs.SetInt ("Vehicle", 1);
		PlayerPrefs.SetInt ("Level", 3);
		PlayerPrefs.SetInt ("UnlockedLevel", 3);
		PlayerPrefs.SetInt ("TotalEarning", 100);
		PlayerPrefs.SetInt ("Earning", 150);
		PlayerPrefs.SetString ("GameOver", "LevelComplete");
		var shown = Shown (Program.Load ("Game Over"));
		Assert.Contains ("Rate Panel", shown);
		Assert.Contains ("Next Button", shown);
		// 100 saved plus 150 earned gives 250, and completing level 3 unlocks level 4.
		Assert.Equal (250, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.StartsWith ("GamePlay:", Program.Run ("NextBtnFun"));
		Assert.Equal (4, PlayerPrefs.GetInt ("Level"));

		PlayerPrefs.SetString ("GameOver", "TimeUp");
		PlayerPrefs.SetInt ("Earning", 0);
		Assert.Contains ("Time Up", Shown (Program.Load ("Game Over")));
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockedLevel"));
	}

	[Fact]
	public void GamePlayStartsAtTheLevelsSpawnPointWithItsFirstPassenger ()
	{
		PlayerPrefs.SetInt ("Vehicle", 2);
		PlayerPrefs.SetInt ("Level", 3);
		var screen = Program.Load ("GamePlay");
		var gameManager = Object.FindObjectOfType<GameManager> ();
		Assert.Same (gameManager.vehicles [1], GameObject.FindGameObjectWithTag ("Player"));
		// Child 2 is level 3's spawn point, at x = 200.
		Assert.Equal (gameManager.spawnPoint.transform.GetChild (2).position, gameManager.vehicles [1].transform.position);
		for (int level = 0; level < 20; level++)
			Assert.Equal (level == 2, gameManager.parkingPoint.transform.GetChild (level).gameObject.activeSelf);
		Assert.True (gameManager.childPassengers [0].activeSelf);
		Assert.False (gameManager.childPassengers [1].activeSelf);
		Assert.Contains ("Time \" 5:50\"", Shown (screen));
	}

	[Fact]
	public void AMistypedCommandIsAnsweredAndTheAndroidBackKeyQuits ()
	{
		Program.Load ("Vehicle Selection");
		Assert.Equal ("No script in Vehicle Selection has jump", Program.Run ("jump"));
		// float.Parse throws on "soon", and Run turns that into one line.
		Assert.StartsWith ("Cannot run", Program.Run ("wait soon"));
		Program.Run ("key Escape");
		Assert.False (Application.hasQuit);
		Application.platform = RuntimePlatform.Android;
		Program.Run ("key Escape");
		Application.platform = RuntimePlatform.LinuxPlayer;
		Assert.True (Application.hasQuit);
		// Both are static, so they are put back for the tests that follow.
		Application.hasQuit = false;
	}

	[Fact]
	public void AWholeLevelIsCompletedWithBothPassengersDropped ()
	{
		PlayerPrefs.SetInt ("TotalEarning", 50);
		PlayerPrefs.SetInt ("UnlockedLevel", 1);
		StartLevel1 ();
		// The passenger stands 3 units from the pick point, beyond the 1.5-unit touch range, so
		// the wait lets it come to the taxi, which stays where it was put.
		Assert.Contains ("Good Job", Play ("drive PickPoint", "wait 2", "drive DropPoint"));
		Assert.Contains ("Passenger Earning \"100 XP\"", Play ("wait 3"));
		var shown = Play ("drive PickPoint", "wait 2", "drive DropPoint", "wait 3");
		Assert.Contains ("Level Complete", shown);
		Assert.Contains ("Total Earning \"200 $\"", shown);
		Assert.Contains ("Passengers Dropped \"2\"", shown);
		Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
		// 50 at the start plus two fares of 100.
		Assert.Equal (250, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevel"));
	}

	[Fact]
	public void AMissedPassengerMovesOnAndAMissedLastOneEndsTheLevel ()
	{
		StartLevel1 ();
		Assert.Contains (Play ("drive PickPoint", "wait 2"), name => name.StartsWith ("Passenger Drop Time"));
		Assert.DoesNotContain (Play ("wait 60"), name => name.StartsWith ("Passenger Drop Time"));
		Assert.True (Object.FindObjectOfType<GameManager> ().childPassengers [1].activeSelf);
		// Missing the last passenger with none dropped shows "Crash"; the run below, with one
		// dropped, ends as "Level Complete".
		Assert.Contains ("Crash", Play ("wait 3", "drive PickPoint", "wait 2", "wait 60"));

		StartLevel1 ();
		var shown = Play ("drive PickPoint", "wait 2", "drive DropPoint", "wait 3", "drive PickPoint", "wait 65");
		Assert.Contains ("Level Complete", shown);
		Assert.Contains ("Passengers Dropped \"1\"", shown);
	}

	[Fact]
	public void TimeUpWithNoPassengerDroppedEarnsNothing ()
	{
		StartLevel1 ();
		// 301 seconds outlasts the level-1 clock, which shows 4:59 after about 2 seconds.
		Assert.Contains ("Time Up", Play ("wait 301"));
		Assert.Equal ("TimeUp", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalEarning"));
	}

	[Fact]
	public void DrivingIntoTheObstacleIsACrash ()
	{
		StartLevel1 ();
		// The obstacle stands at x = -50, away from every stop, so only this touch fires.
		Assert.Contains ("Mission Failed", Play ("drive Obstacle"));
		// Long enough for the 2-second Wait invoke and the load that follows it at the end of the
		// frame.
		var screen = Program.Run ("wait 2.1");
		Assert.StartsWith ("Game Over:", screen);
		Assert.Contains ("Crash", Shown (screen));
	}

	[Fact]
	public void ThePauseMenuStopsTheClocksRestartsGoesToTheMenuAndSkips ()
	{
		StartLevel1 ();
		Play ("drive PickPoint", "wait 2");
		var paused = Program.Run ("pauseFunction");
		Assert.Contains ("Pause Menu", Shown (paused));
		// An unchanged screen after 5 seconds shows that no clock moved while paused.
		Assert.Equal (paused, Program.Run ("wait 5"));
		var resumed = Program.Run ("ResumeFun");
		Assert.DoesNotContain ("Pause Menu", Shown (resumed));
		Assert.NotEqual (resumed, Program.Run ("wait 1"));

		Assert.Contains ("Loading", Play ("RestartFun"));
		Assert.Equal (new[] { "Time \" 4:59\"", "Passenger Earning \"0 XP\"" }, Play ("wait 2.1"));
		Assert.StartsWith ("Vehicle Selection:", Program.Run ("MenuFun"));

		StartLevel1 ();
		Play ("drive PickPoint", "wait 2", "drive DropPoint");
		Assert.StartsWith ("Game Over:", Program.Run ("LevelSkip"));
		// Fresh prefs hold 0, so this is the one fare.
		Assert.Equal (100, PlayerPrefs.GetInt ("TotalEarning"));
	}
}
