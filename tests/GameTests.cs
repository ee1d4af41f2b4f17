// Tests driven through the player's own scenes and commands.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Collects everything the program writes to the console, so tests can check the sound, ad, URL
	/// and error lines it prints. xUnit builds a new instance for each test, so each test starts
	/// with an empty writer.
	/// </summary>
	readonly StringWriter output = new ();

	public GameTests ()
	{
		// Runs before every test. The console and PlayerPrefs are shared by the whole process,
		// which is why tests must not run in parallel. Clearing PlayerPrefs resets earnings, owned
		// vehicles and pad progress before the program starts again.
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		Program.Start ();
	}

	/// <summary>
	/// Sends each line to Program.Do in order. Program.Do decides what each command word means:
	/// wait, call, set or key.
	/// </summary>
	static void Do (params string[] lines) => Array.ForEach (lines, Program.Do);
	static GameObject Find (string name) => GameObject.Find (name);
	/// <summary>
	/// GameObject.Find only returns active objects. If the object is inactive or missing, this
	/// throws a NullReferenceException instead of failing an assertion.
	/// </summary>
	static string Text (string name) => Find (name).GetComponent<Text> ().text;
	static T Get<T> (string name) => Find (name).GetComponent<T> ();

	/// <summary>
	/// Presses a HeliControls button, waits, then releases it. The release method for Up is spelled
	/// UP, so only that name is changed. For example, Hold("Up", 2) calls OnPointerDownUpButton,
	/// waits 2, then calls OnPointerUpUPButton.
	/// </summary>
	static void Hold (string button, float seconds) => Do ("call HeliControls OnPointerDown" + button + "Button", "wait " + seconds,
		"call HeliControls OnPointerUp" + (button == "Up" ? "UP" : button) + "Button");

	/// <summary>
	/// 2.1 seconds is long enough for the splash fade to finish. At 1 second the fader is still
	/// only partly visible.
	/// </summary>
	static void Menu () => Do ("wait 2.1");

	/// <summary>Owns and selects vehicle index, then waits for the game scene.</summary>
	static void Game (int index)
	{
		// The Vehicle keys count from 1 but index counts from 0, so index 2 marks "Vehicle3" as
		// owned. Without that, Select would open InsufficientCashDialog instead of loading the
		// game. The last wait covers the Loading screen.
		PlayerPrefs.SetInt ("Vehicle" + (index + 1), 1);
		Do ("wait 2.1", "call MainMenu PlayButtonClick");
		for (var i = 0; i < index; i++)
			Do ("call VehicleSelection RightButtonClick");
		Do ("call VehicleSelection SlectButtonClick", "wait 2.1");
	}

	/// <summary>Turns (1.5 s is a quarter turn), flies 40 ahead and lands on that pad; its level starts.</summary>
	static void ToPad (string turn = "Right", float seconds = 0)
	{
		// When seconds is 0, the turn button is pressed and released in the same step, so the
		// helicopter flies straight ahead. These timings match distances in the scene, so changing
		// them changes which pad the helicopter reaches, if any.
		Hold (turn, seconds);
		Hold ("Up", 2.3f);
		Do ("wait 4");
		Hold ("Down", 0.8f);
		Do ("wait 8");
	}

	/// <summary>From a pad, climbs to about 9 and flies on level.</summary>
	static void Climb ()
	{
		Hold ("Up", 1.2f);
		Do ("wait 1.5");
		Hold ("Down", 0.75f);
	}

	/// <summary>
	/// The third helicopter flying straight ahead reaches the pad of the missile level. The same
	/// helicopter is refused on the pad reached after a quarter turn.
	/// </summary>
	static void RocketLevel ()
	{
		Game (2);
		ToPad ();
	}

	[Fact]
	public void SplashFadesIntoMainMenu ()
	{
		Do ("wait 1");
		// A range is checked, not an exact alpha, because this step only needs to show that the
		// fade is still running at 1 second.
		Assert.InRange (Get<Image> ("Fader").color.a, 0.1f, 0.9f);
		Menu ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void PlayOpensVehiclePanelWithClickAndAds ()
	{
		Menu ();
		// PlayClick only plays the click sound and shows the ad; PlayButtonClick is the call that
		// swaps the menu for the vehicle panel.
		Do ("call MainMenu PlayClick", "call MainMenu PlayButtonClick");
		Assert.Null (Find ("MainMenu"));
		Assert.NotNull (Find ("VehicleSelection"));
		Assert.Contains ("Sound: click", output.ToString ());
		Assert.Contains ("Ad: banner top right", output.ToString ());
	}

	[Fact]
	public void TogglesSetSteering ()
	{
		Menu ();
		// The toggles are set first because ToogleSwitch reads their isOn values when it runs.
		Do ("set ButtonsToggle isOn false", "set TiltToggle isOn true", "call MainMenu ToogleSwitch");
		Assert.True (RCC_Settings.Instance.useAccelerometerForSteering);
		Do ("set ButtonsToggle isOn true", "call MainMenu ToogleSwitch");
		Assert.False (RCC_Settings.Instance.useAccelerometerForSteering);
	}

	[Fact]
	public void LinkClickOpensAddress ()
	{
		Menu ();
		Do ("call MainMenu LinkClick https://example.com/more");
		Assert.Contains ("Open URL: https://example.com/more", output.ToString ());
	}

	[Fact]
	public void BackKeyOpensExitDialogAndYesQuits ()
	{
		Menu ();
		Do ("key Escape", "wait 0.1");
		Assert.NotNull (Find ("ExitDialog"));
		Do ("call MainMenu ExitDialogYesButton");
		Assert.True (Application.quitting);
	}

	[Fact]
	public void BrowsingWrapsAndShowsPriceAndEarnings ()
	{
		PlayerPrefs.SetInt ("TotalEarning", 700);
		Menu ();
		// Going left from the first vehicle wraps round to the third. Vehicle1 is then inactive,
		// so Find returns null. Going right afterwards wraps back to Vehicle1, which is owned from
		// the start.
		Do ("call MainMenu PlayButtonClick", "call VehicleSelection LeftButonClick");
		Assert.NotNull (Find ("Vehicle3"));
		Assert.Null (Find ("Vehicle1"));
		Assert.Equal ("Price : $30000", Text ("PriceText"));
		Assert.Equal ("You Have : $700", Text ("EarningText"));
		Do ("call VehicleSelection RightButtonClick");
		Assert.Equal ("You Owned This", Text ("PriceText"));
	}

	[Fact]
	public void BuyingPaysAndOwnsOrSaysInsufficientCash ()
	{
		PlayerPrefs.SetInt ("TotalEarning", 20000);
		Menu ();
		// Starting with 20000 and ending with 5000 means the second vehicle costs 15000. The third
		// vehicle costs 30000, which is more than the 5000 left, so the cash dialog opens in place
		// of the unlock dialog.
		Do ("call MainMenu PlayButtonClick", "call VehicleSelection RightButtonClick", "call VehicleSelection BuyButtonClick",
			"call VehicleSelection UnloackDialogYesButton");
		Assert.Equal ("You Owned This", Text ("PriceText"));
		Assert.Equal ("You Have : $5000", Text ("EarningText"));
		Do ("call VehicleSelection RightButtonClick", "call VehicleSelection BuyButtonClick");
		Assert.NotNull (Find ("InsufficientCashDialog"));
		Assert.Null (Find ("UnlockDialog"));
	}

	[Fact]
	public void SelectLoadsGameOnlyWithOwnedVehicle ()
	{
		Menu ();
		Do ("call MainMenu PlayButtonClick", "call VehicleSelection RightButtonClick", "call VehicleSelection SlectButtonClick");
		Assert.NotNull (Find ("InsufficientCashDialog"));
		Do ("call VehicleSelection backButtonClick");
		Assert.NotNull (Find ("MainMenu"));
		Do ("call MainMenu PlayButtonClick", "call VehicleSelection SlectButtonClick");
		Assert.NotNull (Find ("Loading"));
		Do ("wait 2.1");
		Assert.Equal ("Main", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void GameStartsWithSelectedHelicopter ()
	{
		Game (1);
		Assert.Null (Find ("Helicopter1"));
		Assert.Equal (Find ("Helicopter2"), Get<bl_MiniMap> ("MiniMap").m_Target);
		// Near lets the camera sit within 0.1 units of the target plus its offset, since physics
		// makes the exact position vary.
		Assert.Equal (Find ("CameraTarget2").transform.position + new Vector3 (0, 4.2f, -9.1f), Find ("Main Camera").transform.position, new Near ());
		Do ("wait 4");
		Assert.StartsWith ("Land On any Heli pad", Text ("ObjectiveText"));
		Do ("wait 4");
		Assert.Null (Find ("ObjectivePanel"));
	}

	[Fact]
	public void FlyingShowsHeightAndEnginePower ()
	{
		Game (0);
		Hold ("Up", 2.5f);
		Assert.Equal ("Engine Power : 12", Text ("EnginePowerText"));
		Hold ("Left", 2);
		Do ("wait 1");
		var position = Find ("Helicopter1").transform.position;
		Assert.True (position.y > 3 && position.x < -1, position.ToString ());
		// The cast to int drops the fraction, so a height of 5.7 is shown as "Height : 5m".
		Assert.Equal ("Height : " + (int)position.y + "m", Text ("HeightText"));
	}

	[Fact]
	public void PadStartsItsLevel ()
	{
		Game (0);
		ToPad ("Right", 1.5f);
		Assert.NotNull (Find ("Level1"));
		Assert.Null (Find ("Pad2"));
		Assert.Null (Get<GameManager> ("GameManager").levelStartingPoint[0].GetComponent<bl_MiniMapItem> ());
		Assert.Equal ("PickUp", Get<ArrowController> ("Arrow1").Target.gameObject.name);
		Do ("wait 3");
		Assert.Null (Find ("LevelCamera1"));
	}

	[Fact]
	public void PadRefusesWrongHelicopter ()
	{
		Game (2);
		ToPad ("Right", 1.5f);
		Assert.Equal ("You cannot Play this level with This Chopper", Text ("ObjectiveText"));
		Assert.Null (Find ("Level1"));
		// Starting the program again does not clear PlayerPrefs, so the ownership set by the first
		// Game call is kept.
		Program.Start ();
		Game (0);
		ToPad ();
		Assert.Equal ("Please Select Fighting Helicopter to PLay this level", Text ("ObjectiveText"));
	}

	[Fact]
	public void MagnetLoadIsCarriedAndDroppedInZone ()
	{
		Game (0);
		ToPad ("Right", 1.5f);
		Climb ();
		Do ("wait 12");
		Assert.Equal ("Drop the load in the drop zone", Text ("ObjectiveText"));
		Assert.NotNull (Find ("DropButton"));
		Assert.Equal ("DropZone1", Get<ArrowController> ("Arrow1").Target.gameObject.name);
		// A short climb and descent brings the load over the drop zone before it is released.
		Hold ("Up", 0.4f);
		Do ("wait 1.5");
		Hold ("Down", 0.4f);
		Do ("wait 1.2");
		Do ("call GameManager DeAttachPickUp", "wait 4");
		Assert.NotNull (Find ("LevelCompleteDialog"));
	}

	[Fact]
	public void WaterOverFireForFourSecondsCompletes ()
	{
		Game (0);
		ToPad ("Right", 3);
		Climb ();
		Do ("wait 3");
		Assert.NotNull (Find ("FireText"));
		// Each WaterButtonDown call switches the spray on or off. After two calls it is off again,
		// so Spray1 is gone. The first 2 s and the later 2.1 s of spraying add up to more than the
		// four seconds named in this test.
		Do ("call GameManager WaterButtonDown", "wait 2", "call GameManager WaterButtonDown", "wait 2");
		Assert.Null (Find ("Spray1"));
		Do ("call GameManager WaterButtonDown");
		Assert.NotNull (Find ("Spray1"));
		Do ("wait 2.1");
		Assert.Null (Find ("PickUp"));
		Do ("call GameManager WaterButtonDown", "wait 4");
		// Earnings started at 0 after DeleteAll, so 15000 is this level's reward alone.
		Assert.Equal (15000, PlayerPrefs.GetInt ("TotalEarning"));
	}

	[Fact]
	public void MissileHomesOnEnemyAndStopsCar ()
	{
		RocketLevel ();
		var car = Get<RCC_CarControllerV3> ("PickUp");
		Assert.True (car.engineRunning);
		Assert.Equal (Color.red, Get<Image> ("CrossHair").color);
		Do ("call GameManager FiremissileButtonClick", "wait 0.1");
		Assert.False (car.canControl || car.enabled);
		Assert.NotNull (Find ("Explosion"));
	}

	[Fact]
	public void MissedMissileFliesAtHitPointUntilItIsGone ()
	{
		RocketLevel ();
		Hold ("Right", 0.5f);
		// Turning for 0.5 s moves the crosshair off the enemy, so it turns white. The missile
		// still gets a target, but the car survives.
		Assert.Equal (Color.white, Get<Image> ("CrossHair").color);
		Do ("call GameManager FiremissileButtonClick");
		var missile = Get<MissileControlller> ("Missile(Clone)");
		Assert.NotNull (missile.target);
		Do ("wait 0.6");
		// Unity's == treats a destroyed object as null even though the reference still exists.
		// Assert.Null would not see that.
		Assert.True (missile.target == null);
		Assert.NotNull (Find ("PickUp"));
	}

	[Fact]
	public void LevelCompleteFreezesPaysAndMarksPad ()
	{
		RocketLevel ();
		// The helicopter is frozen by 2.9 s after firing, but the dialog only appears between 2.9
		// s and 3.1 s.
		Do ("call GameManager FiremissileButtonClick", "wait 2.9");
		Assert.True (Get<Rigidbody> ("Helicopter3").isKinematic);
		Assert.Null (Find ("LevelCompleteDialog"));
		Do ("wait 0.2");
		Assert.NotNull (Find ("LevelCompleteDialog"));
		Assert.Equal (15000, PlayerPrefs.GetInt ("TotalEarning"));
		Do ("call GameManager RestartButton", "wait 0.1");
		// After restart, the completed level's pad shows "Completed", while the other pads keep
		// their level labels.
		Assert.Equal ("Completed", Text ("Pad4Text"));
		Assert.Equal ("Level 1", Text ("Pad1Text"));
	}

	[Fact]
	public void CrashDropsRotorsAndFailsLevel ()
	{
		Game (0);
		Hold ("Up", 3);
		Do ("wait 3");
		Hold ("Down", 3);
		Do ("wait 3");
		// A crash unparents the rotor. The failed dialog only appears after a further delay.
		Assert.Null (Find ("MainRotor1").transform.parent);
		Assert.NotNull (Find ("Smoke1"));
		Assert.Equal (1, Get<FollowTargetCamera> ("Main Camera").count);
		Assert.Null (Find ("LevelFailedDialog"));
		Do ("wait 4");
		Assert.NotNull (Find ("LevelFailedDialog"));
	}

	[Fact]
	public void PauseResumeRestartHome ()
	{
		Game (0);
		Hold ("Up", 2.5f);
		Do ("call GameManager PauseButton", "wait 1");
		var position = Find ("Helicopter1").transform.position;
		Do ("wait 1");
		Assert.Equal (position, Find ("Helicopter1").transform.position);
		Do ("call GameManager ResumeButton", "wait 1");
		Assert.Null (Find ("PausePanel"));
		Assert.NotEqual (position, Find ("Helicopter1").transform.position);
		Do ("call GameManager PauseButton", "call GameManager RestartButton", "wait 0.1");
		// Restart puts the helicopter back exactly at its start point, (0, 1, 0).
		Assert.Equal (Vector3.up, Find ("Helicopter1").transform.position);
		Do ("call GameManager HomeButton", "wait 0.1");
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void RotorsSpin ()
	{
		Game (0);
		var rotation = Find ("MainRotor1").transform.rotation;
		Do ("wait 0.1");
		Assert.NotEqual (rotation, Find ("MainRotor1").transform.rotation);
	}

	[Fact]
	public void PlayerReportsBadLinesAndGoesOn ()
	{
		Do ("fly", "call Nobody Play", "call Fader Play", "wait 2.1");
		// Bad lines are reported in order and do not stop the lines after them, so the final wait
		// still reaches the menu. The [..3] slice needs at least three output lines.
		Assert.Equal (new[] { "error: unknown command fly", "error: no active object Nobody", "error: no Play on Fader" }, output.ToString ().Trim ().Split (Environment.NewLine)[..3]);
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	class Near : System.Collections.Generic.IEqualityComparer<Vector3>
	{
		/// <summary>
		/// Vectors count as equal when they are within 0.1 units of each other.
		/// </summary>
		public bool Equals (Vector3 a, Vector3 b) => (a - b).magnitude < 0.1f;
		/// <summary>
		/// Every vector gets the same hash code. Close vectors must hash alike for this tolerant
		/// Equals to stay consistent with GetHashCode.
		/// </summary>
		public int GetHashCode (Vector3 v) => 0;
	}
}
