// Builds the game's three scenes in code, as the Unity scene files would hold them: Splash (0),
// MainMenu (1) and Main (2). Object names are unique among active objects.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Registration order sets the scene indices, Splash 0, MainMenu 1, Main 2; clearing first
	/// keeps a repeated Register from adding them twice.
	/// </summary>
	public static void Register ()
	{
		SceneManager.scenes.Clear ();
		SceneManager.scenes.Add (("Splash", Splash));
		SceneManager.scenes.Add (("MainMenu", MainMenu));
		SceneManager.scenes.Add (("Main", MainScene));
	}

	/// <summary>
	/// Parenting comes before localPosition, so at is relative to the parent: a Hook at (0, -6, 0)
	/// under its Rope sits 6 below it.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true, Vector3 at = default)
	{
		var g = new GameObject (name);
		if (parent)
			g.transform.SetParent (parent.transform);
		g.transform.localPosition = at;
		g.SetActive (active);
		return g;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true, Vector3 at = default) where T : Component, new () =>
		Make (name, parent, active, at).AddComponent<T> ();

	/// <summary>
	/// Three objects named name1 to name3, such as Vehicle1 to Vehicle3, held at array indices 0 to
	/// 2.
	/// </summary>
	static GameObject[] Many (string name, GameObject parent, bool active = true) =>
		Enumerable.Range (1, 3).Select (i => Make (name + i, parent, active)).ToArray ();

	/// <summary>
	/// Returns the GameObject rather than the collider so calls can chain AddComponent on it.
	/// </summary>
	static GameObject Box (GameObject g, float x, float y, float z, bool trigger = false)
	{
		var c = g.AddComponent<Collider> ();
		(c.size, c.isTrigger) = (new Vector3 (x, y, z), trigger);
		return g;
	}

	static Camera MainCamera ()
	{
		var c = Add<Camera> ("Main Camera");
		c.tag = "MainCamera";
		c.gameObject.AddComponent<AudioSource> ();
		return c;
	}

	static void Splash ()
	{
		var fader = Add<Image> ("Fader");
		fader.color = new Color (0, 0, 0);
		fader.gameObject.AddComponent<ScreenFader> ().screenFader = fader;
	}

	static void MainMenu ()
	{
		MainCamera ();
		var menu = Add<MainMenuScript> ("MainMenu");
		menu.butonToogle = Add<Toggle> ("ButtonsToggle", menu.gameObject);
		menu.butonToogle.isOn = true;
		menu.tiltToogle = Add<Toggle> ("TiltToggle", menu.gameObject);
		// ExitDialog is a root object, not a child of the menu, and starts inactive.
		menu.exitDialog = Make ("ExitDialog", null, false);
		menu.clickClip = new AudioClip ("click");
		var v = Add<VehcileSelectionScript> ("VehicleSelection", null, false);
		var panel = menu.vehcicleSelectionPanel = v.gameObject;
		v.vehciles = Many ("Vehicle", panel);
		v.specBars = Many ("SpecBar", panel);
		// One price per vehicle, in the order Vehicle1 to Vehicle3; the first costs nothing.
		v.vehiclePrices = new[] { 0, 15000, 30000 };
		v.mainMenuPanel = menu.gameObject;
		v.loading = Make ("Loading", panel, false);
		v.unlockDialog = Make ("UnlockDialog", panel, false);
		v.insufficientcashDialog = Make ("InsufficientCashDialog", panel, false);
		v.buyButton = Make ("BuyButton", panel);
		v.lockedImage = Make ("LockedImage", panel);
		v.totalEarningText = Add<Text> ("EarningText", panel);
		v.carPriceText = Add<Text> ("PriceText", panel);
	}

	/// <summary>
	/// The helicopters start on the ground at the origin, facing +z. Pad n lies 40 ahead along its
	/// direction (Pad4 straight ahead, Pad1 right, Pad2 left, Pad3 behind), and its level lies on
	/// beyond it: the pickup 25 further, the drop zone 50 further, the enemy car 8 further.
	/// </summary>
	static void MainScene ()
	{
		// The ground is 2 high and centred at y = -1, so its top surface is at y = 0.
		Box (Make ("Ground", at: Vector3.down), 1000, 2, 1000);
		var cam = MainCamera ().gameObject.AddComponent<FollowTargetCamera> ();
		var gm = Add<GameManager> ("GameManager");
		gm.gameObject.AddComponent<AudioSource> ();
		gm.cameraFollow = cam;
		gm.levelCompleteClip = new AudioClip ("levelComplete");
		gm.levelFailedClip = new AudioClip ("levelFailed");
		// The text sits under ObjectivePanel, which starts inactive, so it stays hidden until the
		// panel is activated.
		gm.ObjectiveText = Add<Text> ("ObjectiveText", Make ("ObjectivePanel", null, false));
		gm.ObjectiveText.gameObject.AddComponent<Typer> ();
		gm.heightText = Add<Text> ("HeightText");
		gm.EnginrPowerText = Add<Text> ("EnginePowerText");
		gm.isOnFire = Add<Text> ("FireText", null, false);
		gm.isOnFire.text = "The fire is below you";
		var crossHair = Add<Image> ("CrossHair", null, false);
		gm.firebutton = Make ("FireButton", null, false);
		gm.dropButton = Make ("DropButton", null, false);
		gm.pausePanel = Make ("PausePanel", null, false);
		gm.levelCompleteDialog = Make ("LevelCompleteDialog", null, false);
		gm.levelFailedDialog = Make ("LevelFailedDialog", null, false);
		gm.heliControls = Add<HeliControlsMobile> ("HeliControls").gameObject;
		gm.miniMap = Add<bl_MiniMap> ("MiniMap").gameObject;

		// All three helicopters start inactive at the same spot.
		gm.heliCopters = Many ("Helicopter", null, false);
		cam.cameratarget = new Transform[3];
		for (var i = 0; i < 3; i++)
		{
			var g = gm.heliCopters[i];
			var n = (i + 1).ToString ();
			// At y = 1 the 2-high box rests its bottom on the ground's top at y = 0.
			g.transform.position = Vector3.up;
			Box (g, 2, 2, 4).AddComponent<TriggerController> ();
			var h = g.AddComponent<HelicopterController> ();
			h.HelicopterModel = g.AddComponent<Rigidbody> ();
			h.HelicopterModel.drag = 1;
			h.HelicopterModel.constraints = RigidbodyConstraints.FreezeRotation;
			h.HelicopterSound = Add<AudioSource> ("Sound" + n, g);
			// The main rotor spins about y and the tail rotor, placed at the back, about x, both
			// at speed 720.
			h.MainRotorController = Box (Make ("MainRotor" + n, g, at: new Vector3 (0, 1.2f, 0)), 4, 0.2f, 4).AddComponent<Rotater> ();
			(h.MainRotorController.yAxis, h.MainRotorController.speed) = (true, 720);
			h.SubRotorController = Box (Make ("SubRotor" + n, g, at: new Vector3 (0.5f, 0.5f, -2.5f)), 0.2f, 1.5f, 1.5f).AddComponent<Rotater> ();
			(h.SubRotorController.xAxis, h.SubRotorController.speed) = (true, 720);
			h.rope = Make ("Rope" + n, g, false);
			// Hook and Magnet share the point 6 below the rope; both are hidden while the rope is
			// inactive, and the magnet also starts inactive itself.
			Box (Make ("Hook" + n, h.rope, at: new Vector3 (0, -6, 0)), 2, 2, 2, true).AddComponent<HeliPickUpController> ();
			h.magnet = Make ("Magnet" + n, h.rope, false, new Vector3 (0, -6, 0));
			// The water trigger is 12 high and centred 7 below, so it spans from 1 to 13 below the
			// helicopter; it carries the Magnet tag.
			h.water = Box (Make ("Water" + n, g, false, new Vector3 (0, -7, 0)), 3, 12, 3, true);
			h.water.tag = "Magnet";
			Make ("Spray" + n, h.water, false);
			h.arrow = Add<ArrowController> ("Arrow" + n, g, false, new Vector3 (0, 2, 0));
			h.particleFx = Make ("Smoke" + n, g, false);
			h.crossHair = crossHair;
			// Each camera target rides 4 above its helicopter, pitched 25 degrees about x.
			cam.cameratarget[i] = Make ("CameraTarget" + n, g, at: new Vector3 (0, 4, 0)).transform;
			cam.cameratarget[i].rotation = Quaternion.Euler (25, 0, 0);
		}

		// The three arrays line up by index i, which builds Pad(i+1); the types are not in
		// LevelType's declared order.
		var directions = new[] { Vector3.right, Vector3.left, Vector3.back, Vector3.forward };
		var types = new[] { LevelType.MagnetPickUp, LevelType.WoodPickUp, LevelType.AggWalaLeLevel, LevelType.RocketWalaLevel };
		var objectives = new[] {
			new[] { "Pick up the magnet load", "Drop the load in the drop zone" },
			new[] { "Pick up the wood", "Drop the wood in the drop zone" },
			new[] { "Fly to the fire", "Turn on the water over the fire" },
			new[] { "Find the enemy car", "Fire a missile at the enemy car" } };
		gm.levels = new GameObject[4];
		gm.levelStartingPoint = new GameObject[4];
		for (var i = 0; i < 4; i++)
		{
			var n = (i + 1).ToString ();
			var d = directions[i];
			// A 10x4x10 trigger centred on the ground plane 40 from the origin, so Pad1 sits at
			// (40, 0, 0).
			var pad = gm.levelStartingPoint[i] = Box (Make ("Pad" + n, at: d * 40), 10, 4, 10, true);
			pad.tag = "Level";
			Make ("Marker" + n, pad);
			pad.AddComponent<bl_MiniMapItem> ();
			var info = pad.AddComponent<LevelInfo> ();
			(info.levelNo, info.levelType, info.levelObjective, info.count) = (i + 1, types[i], objectives[i], 1);
			info.levelCompletedText = Add<Text> ("Pad" + n + "Text", pad);
			info.levelCompletedText.text = "Level " + n;
			// Each level's objects live under a root that starts inactive.
			var level = gm.levels[i] = Make ("Level" + n, null, false);
			info.camrera = Make ("LevelCamera" + n, level);
			var pickUp = Make ("PickUp", level);
			// The two pickup levels: for Pad1 the load is at (100, 1, 0) and its drop zone at
			// (130, 1, 0), 60 and 90 beyond the pad.
			if (i < 2)
			{
				pickUp.transform.position = d * 100 + Vector3.up;
				pickUp.tag = "Magnet";
				// The 2-high load at y = 1 rests on the ground and is moved by physics.
				Box (pickUp, 2, 2, 2).AddComponent<Rigidbody> ();
				info.EndingPoint = Box (Make ("DropZone" + n, level, false, d * 130 + Vector3.up), 8, 2, 8, true);
				info.EndingPoint.AddComponent<PickUpCollectionController> ();
			}
			else if (i == 2)
			{
				// Pad3's fire is at (0, 2, -65); its 4-high trigger spans y 0 to 4, and the same
				// object is the level's EndingPoint.
				pickUp.transform.position = d * 65 + Vector3.up * 2;
				info.EndingPoint = Box (pickUp, 6, 4, 6, true);
				pickUp.AddComponent<WaterController> ();
			}
			else
			{
				// Pad4's car is at (0, 1.25, 48), so its solid 2.5-high box reaches down to y = 0;
				// it is also the GameManager's target.
				pickUp.transform.position = d * 48 + Vector3.up * 1.25f;
				info.EndingPoint = Box (pickUp, 3, 2.5f, 6);
				pickUp.tag = "Enemy";
				pickUp.AddComponent<RCC_CarControllerV3> ();
				gm.target = pickUp.transform;
			}
		}

		// The missile is kept under the inactive Prefabs root, so the template itself never runs
		// while the GameManager holds it to copy.
		var missile = Add<MissileControlller> ("Missile", Make ("Prefabs", null, false));
		Box (missile.gameObject, 0.5f, 0.5f, 0.5f).AddComponent<Rigidbody> ().useGravity = false;
		missile.explosion = Make ("Explosion", missile.gameObject, false);
		missile.explosionFx = missile.explosion.AddComponent<ParticleSystem> ();
		gm.missile = missile.gameObject;
	}
}
