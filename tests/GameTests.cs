/*
 * Drives the host through whole play sessions, one command string at a time, and checks the loaded
 * scene, which objects are active, button states, labels, timing and saved prefs. The constructor
 * resets the shared static state before each test. Play is the usual entry point: it saves car1,
 * loads a level and waits out the countdown. Times are counted in 0.02 s frames, so "wait 4" runs
 * 200 of them.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the host's scenes with the host's commands, as a player types them.
public class GameTests {

	/// <summary>
	/// One prefs file in the temp folder, shared by every test; the constructor empties it each
	/// time.
	/// </summary>
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "parking-game-tests-prefs.txt");

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. It points
	/// PlayerPrefs at the temp file, deletes that file so saved cars, levels and scores start
	/// blank, and resets timeScale, which a test that ends paused would leave at 0.
	/// </summary>
	public GameTests() {
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		File.Delete(prefs);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Only the last command's answer comes back; earlier answers are dropped.
	/// </summary>
	static string Run(params string[] commands) {
		var answer = "";
		foreach (var c in commands) answer = Host.Run(c);
		return answer;
	}

	/// <summary>
	/// Find sees only objects active in the hierarchy, so anything under a hidden panel counts as
	/// not shown.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }

	/// <summary>
	/// The name must be an active object with a UIButton, or the call throws.
	/// </summary>
	static bool Enabled(string name) { return GameObject.Find(name).GetComponent<UIButton>().isEnabled; }

	static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	// Opens the level with car1 and waits for GO.
	static void Play(string level) {
		PlayerPrefs.SetString("Carname", "car1");
		// Four seconds covers the countdown: in the start test below, GO shows after three and the
		// ready panel is gone after four.
		Run("load " + level, "wait 4");
	}

	[Fact]
	public void ArrowsStepTheCarsMoveTheCameraAndSaveTheCar() {
		// At the first car the back arrow starts out disabled.
		Assert.Equal("CarBttn1 is disabled", Run("load VehicleSelect", "click CarBttn1"));
		Run("click CarBttn2", "wait 3");
		// The camera eases toward the next car, so its position is checked to two decimals only.
		Assert.Equal(6.9, GameObject.Find("Main Camera").transform.position.x, 2);
		Assert.Equal("car2", PlayerPrefs.GetString("Carname"));
		Run("click CarBttn2", "click CarBttn2", "wait 3");
		Assert.Equal(20.88, GameObject.Find("Main Camera").transform.position.x, 2);
		Assert.Equal("car4", PlayerPrefs.GetString("Carname"));
		// At car4 the forward arrow turns off, and going back from there gives car3.
		Assert.Equal("CarBttn2 is disabled", Run("click CarBttn2"));
		Run("click CarBttn1");
		Assert.Equal("car3", PlayerPrefs.GetString("Carname"));
	}

	[Fact]
	public void VehicleSelectBackGoesToMainMenuAndDriveToLevelSelect() {
		Run("load VehicleSelect", "click Button_Back");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run("load VehicleSelect", "click Button_Drive");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectTabsShowOnePageAtATime() {
		Run("load LevelSelect");
		Assert.False(Enabled("Frist10Level_Bttn"));
		Assert.True(Shown("Level1") && !Shown("Level11"));
		Run("click Second10Level_Bttn");
		Assert.True(Enabled("Frist10Level_Bttn") && !Enabled("Second10Level_Bttn"));
		Assert.True(Shown("Level11") && !Shown("Level1"));
		Run("click Frist10Level_Bttn");
		Assert.True(!Enabled("Frist10Level_Bttn") && Enabled("Second10Level_Bttn"));
		Assert.True(Shown("Level1") && !Shown("Level11"));
	}

	[Fact]
	public void LevelSelectBackAndDriveGoToVehicleSelect() {
		Run("load LevelSelect", "click Back_Bttn");
		Assert.Equal("VehicleSelect", Application.loadedLevelName);
		Run("load LevelSelect", "click Drive_Bttn");
		Assert.Equal("VehicleSelect", Application.loadedLevelName);
	}

	[Fact]
	public void LevelButtonsUnlockOneLevelPastTheCompletedOnes() {
		// With two levels completed, the buttons stay enabled up to Level3 and Level4 refuses the
		// tap.
		PlayerPrefs.SetInt("LevelCompleted", 2);
		PlayerPrefs.SetString("Carname", "car1");
		Run("load LevelSelect");
		Assert.True(Enabled("Level3"));
		Assert.Equal("Level4 is disabled", Run("click Level4"));
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Run("click Level3");
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartSpawnsTheSavedCarAndCountsDownToGo() {
		PlayerPrefs.SetString("Carname", "car2");
		Run("load Level1");
		// The stub's Instantiate names a clone after its prefab plus "(Clone)", so car2 gives
		// Player2(Clone).
		var car = GameObject.Find("Player2(Clone)");
		Assert.Equal(-20, car.transform.position.z);
		Assert.Equal("3", Label("CountDown"));
		// Each wait answers an empty string, so the concatenation only forces the wait to run
		// before the label is read.
		Assert.Equal("2", Run("wait 1") + Label("CountDown"));
		Assert.Equal("1", Run("wait 1") + Label("CountDown"));
		Assert.Equal("G O !", Run("wait 1") + Label("CountDown"));
		Assert.True(car.rigidbody.isKinematic);
		Run("wait 1");
		Assert.False(Shown("GameReady_Panel"));
		Assert.True(Shown("Car_Control") && Shown("Pause_Bttn"));
		Assert.False(car.rigidbody.isKinematic);
	}

	[Fact]
	public void Level12ShowsTheTimerInstructionForTenSecondsFirst() {
		PlayerPrefs.SetString("Carname", "car1");
		Run("load Level12");
		var instruction = GameObject.Find("timerIns").GetComponent<UISprite>();
		Assert.True(instruction.enabled);
		// 9.9 s is 495 frames and the label is still blank; 0.1 s more reaches 500 frames, which
		// is ten seconds.
		Run("wait 9.9");
		Assert.Equal("", Label("CountDown"));
		Run("wait 0.1");
		Assert.False(instruction.enabled);
		Assert.Equal("3", Label("CountDown"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresIt() {
		Play("Level1");
		Run("click Pause_Bttn");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("P_Resume_bttn") && !Shown("Pause_Bttn"));
		// While paused, deltaTime is 0.02 times a timeScale of 0, so the timer cannot move during
		// the wait.
		var left = timer.timeLeft;
		Run("wait 5");
		Assert.Equal(left, timer.timeLeft);
		Run("click P_Resume_bttn");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("Pause_Bttn") && !Shown("P_Resume_bttn"));
		// Leaving a level through the pause panel has to put timeScale back to 1.
		Run("click Pause_Bttn", "click P_Level_bttn");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Play("Level1");
		Run("click Pause_Bttn", "click P_Menu_bttn");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EachHitCostsALifeAndTheThirdFailsTheLevel() {
		Play("Level1");
		var sprite = GameObject.Find("collisionsprite").GetComponent<UISprite>();
		Run("hit Obstacle");
		// Lives go out from life3 downward.
		Assert.True(!Enabled("life3") && Enabled("life2"));
		Assert.True(sprite.enabled);
		// 1.5 s is 75 frames, and after that the hit flash is hidden.
		Run("wait 1.5");
		Assert.False(sprite.enabled);
		Run("hit Obstacle");
		Assert.True(!Enabled("life2") && Enabled("life1"));
		Run("hit Obstacle");
		Assert.False(Enabled("life1"));
		// The failed panel appears a second after the third hit, not at once.
		Assert.False(Shown("LevelFailed_Panel"));
		Run("wait 1");
		Assert.True(Shown("LF_Retry_bttn"));
		Assert.True(ParkingTrigger.PlayerCar.rigidbody.isKinematic);
	}

	[Fact]
	public void TimeUpStopsTheCarsAndLeavesNoParking() {
		Play("Level1");
		Run("wait 59");
		Assert.False(Shown("Timeup_Panel"));
		// Against the host's 60 s LevelTime, the time-up panel is absent after 59 more seconds and
		// present after 60.1.
		Run("wait 1.1");
		Assert.True(Shown("TU_Retry_bttn"));
		Assert.True(ParkingTrigger.PlayerCar.rigidbody.isKinematic && GameObject.Find("Player_2").rigidbody.isKinematic);
		// After time up the parking condition is cleared, so the trigger ignores the car and no
		// level is recorded.
		Run("park ParkingSpot");
		Assert.False(Shown("LevelComplete_Panel"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelCompleted"));
	}

	[Fact]
	public void ParkingScoresTheTimeAndLivesLeftAndUnlocksOnlyFromTheNewestLevel() {
		PlayerPrefs.SetInt("TotalScore", 1000);
		Play("Level1");
		Run("wait 10.5", "hit Obstacle", "park ParkingSpot");
		// 49 whole seconds and two lives left
		Assert.Equal("Score:5900", Label("Score"));
		// The prefs start at 1000, and 1000 + 5900 gives 6900.
		Assert.Equal(6900, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted"));
		// Replaying Level1 when it is already the newest completed level leaves LevelCompleted at
		// 1.
		Play("Level1");
		Run("park ParkingSpot");
		Assert.True(Shown("LC_Next_bttn"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted"));
		// Level20 is the last in the list, so parking there shows the game-complete panel instead.
		Play("Level20");
		Run("park ParkingSpot");
		Assert.True(Shown("GC_Retry_bttn") && !Shown("LevelComplete_Panel"));
	}

	[Fact]
	public void EndPanelsRetryGoOnOrLeave() {
		Play("Level1");
		Run("park ParkingSpot", "click LC_Next_bttn");
		Assert.Equal("Level2", Application.loadedLevelName);
		// Three hits and a one-second wait bring up the failed panel; Retry reloads Level2, and
		// its countdown starts again at "3".
		Run("wait 4", "hit Obstacle", "hit Obstacle", "hit Obstacle", "wait 1", "click LF_Retry_bttn");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal("3", Label("CountDown"));
		Run("wait 4", "park ParkingSpot", "click LC_Menu_bttn");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play("Level20");
		Run("park ParkingSpot", "click GC_Level_bttn");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeDuringAPauseGoesToMainMenuWithTimeRunning() {
		Play("Level1");
		// Escape held for one frame while paused leaves for the main menu, and time runs again.
		Run("click Pause_Bttn", "key Escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SavedVolumesReachMasterAudioOnEachScreen() {
		// Written straight in the stub's one-key-tab-value-per-line form, so the volumes can be
		// fractions; PlayerPrefs here has no float setter.
		File.WriteAllText(prefs, "SFXvoulme\t0.5\nMusicvoulme\t0.25\nCarname\tcar1\n");
		foreach (var scene in new[] { "VehicleSelect", "LevelSelect", "Level1" }) {
			// Both volumes are reset before each load, so each scene has to apply the saved values
			// itself.
			MasterAudio.MasterVolumeLevel = MasterAudio.PlaylistMasterVolume = 1;
			Run("load " + scene);
			Assert.Equal(0.5f, MasterAudio.MasterVolumeLevel);
			Assert.Equal(0.25f, MasterAudio.PlaylistMasterVolume);
		}
	}

	[Fact]
	public void InterstitialsAreRequestedAndShownOnlyWhenLoaded() {
		// The game's ad messages reach standard error through Debug.Log, so that stream is
		// captured and then restored in finally for later tests.
		var log = new StringWriter();
		var console = Console.Error;
		Console.SetError(log);
		try {
			Play("Level1");
			Run("click Pause_Bttn", "click P_Resume_bttn", "wait 2");
		} finally {
			Console.SetError(console);
		}
		// requested at the start, on resume and two seconds after GO; shown at GO and at the pause
		Assert.Equal(3, Regex.Matches(log.ToString(), "FailedToLoad event received with message: no ad network here").Count);
		Assert.Equal(2, Regex.Matches(log.ToString(), "Interstitial is not ready yet").Count);
	}
}
