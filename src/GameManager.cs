/*
 * Runs one gameplay scene around a single scene-wide instance that other scripts reach through the
 * static field. Start activates the helicopter picked in vehicle selection and points the camera
 * and minimap at it. LoadLevel checks the level type against that vehicle, fits the matching
 * equipment, shows one level and, five seconds later, hands over to the player's controls. Update
 * aims the crosshair in rocket levels and times the water spray toward completion. LevelComplete
 * and LevelFailed run delayed coroutines that show their dialogs, and the pause and menu buttons
 * set Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Carries only a flag; it has no behaviour of its own.
/// </summary>
public class UltimateRopeLink : MonoBehaviour
{
	public bool ExtensibleKinematic;
}
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and read by the pickup, missile and collection scripts.
	/// </summary>
	public static GameManager instance;
	public ParticleSystem particlesFx;
	/// <summary>
	/// Indexed by vehicleNo; index 2 is the only vehicle allowed in rocket levels and the only one
	/// barred from every other level type.
	/// </summary>
	public GameObject[] heliCopters;
	public GameObject missile;
	public GameObject firebutton;
	public GameObject enPoint;
	public Transform target;
	public GameObject pausePanel;
	public GameObject heliControls;
	/// <summary>
	/// Indexed by levelNo - 1, so level 1 is element 0.
	/// </summary>
	public GameObject[] levels;
	public GameObject[] levelStartingPoint;
	public GameObject miniMap;
	public GameObject dropButton;
	public GameObject levelFailedDialog;
	public GameObject levelCompleteDialog;

	public FollowTargetCamera cameraFollow;
	[HideInInspector]
	public float altitude;

	public Text ObjectiveText;
	public Text EnginrPowerText;
	public Text heightText;
	public Text isOnFire;
	[HideInInspector]
	public float extingushTime = 4f;

	[HideInInspector]
	public  CharacterJoint joint;
	[HideInInspector]
	public LevelInfo levelInfo;
	[HideInInspector]
	public HelicopterController heliController;
	[HideInInspector]
	public bool isOpen;

	public AudioClip levelCompleteClip, levelFailedClip;

	bl_MiniMapItem[] icons;

	[HideInInspector]
	public bool isattached;

	GameObject player;
	AudioSource audioSource;
	Camera mainCamera;
	GameObject levelcamera;
	bool isRocketLevel;
	int vehicleNo = 2;
	/// <summary>
	/// True while the centre-screen ray rests on an Enemy; it decides where the next missile aims.
	/// </summary>
	bool isfired;
	LevelType level;
	/// <summary>
	/// Shared with FiremissileButtonClick, which aims at its point; a frame where the ray misses
	/// leaves the last hit in place.
	/// </summary>
	RaycastHit hit;

	void Awake()
	{
		instance = this;
		// Read in Awake so that Start can use it.
		vehicleNo = VehcileSelectionScript.vehcileindex;
		audioSource = GetComponent<AudioSource>();

	}
	void Start()
	{
		mainCamera = Camera.main;


		AdmobScript.instance.HideBannerView();
		player = heliCopters[vehicleNo];
		player.SetActive(true);
		heliController = player.GetComponent<HelicopterController>();
		// cameratarget uses the same indexing as heliCopters.
		cameraFollow.Target = cameraFollow.cameratarget[vehicleNo];

		ObjectiveText.transform.parent.gameObject.SetActive(true);
		ObjectiveText.GetComponent<Typer>().tyoingMessage = "Land On any Heli pad pointed by Red Dots in map to Start a Mission";
		miniMap.GetComponent<bl_MiniMap>().m_Target = player;
		// Collected once here; LoadLevel destroys every one of them.
		icons = FindObjectsOfType<bl_MiniMapItem>();
	}

	public void WaterButtonDown()
	{
		isOpen = !isOpen;
		// Only the first child of the water object is shown or hidden.
		heliController.water.transform.GetChild(0).gameObject.SetActive(isOpen);
	}

	void Update()
	{
		if (isRocketLevel)
			FireMissile();
		if (isOpen)
		{
			// At 60 fps deltaTime is about 0.0167, so four seconds take about 240 frames of
			// spraying.
			if (extingushTime > 0)
			{
				extingushTime -= Time.deltaTime;
			}
			else if (levelInfo.EndingPoint.activeSelf)
			{

				levelInfo.EndingPoint.SetActive(false);
				// Clearing isOpen keeps the next frame, and the hidden fire a later spray, from calling
				// LevelComplete again.
				isOpen = false;
				LevelComplete();
			}
		}


	}

	/// <summary>
	/// Casts a ray through the screen centre, up to 1000 units, and colours the crosshair red on an
	/// Enemy and white on anything else.
	/// </summary>
	public void FireMissile()
	{
		var ray = mainCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		if (Physics.Raycast(ray, out hit, 1000))
		{
			Debug.DrawRay(mainCamera.transform.position, mainCamera.transform.forward * (hit.distance), Color.red);

			if (hit.collider.tag == "Enemy")
			{
				Debug.Log("Hitting");
				heliController.crossHair.color = Color.red;
				isfired = true;
			}
			else
			{
				heliController.crossHair.color = Color.white;
				isfired = false;
			}


		}
	}

	/// <summary>
	/// A level type that the current vehicle cannot play shows a message and returns before any
	/// level is shown.
	/// </summary>
	public void LoadLevel(LevelInfo info)
	{
		levelInfo = info;

		if (levelInfo.levelType == LevelType.RocketWalaLevel)
		{
			if (vehicleNo != 2)
			{
				ObjectiveText.transform.parent.gameObject.SetActive(true);
				// The text depends on whether the Vehicle3 key holds 1.
				if (PlayerPrefs.GetInt("Vehicle3") != 1)
				{
					ObjectiveText.GetComponent<Typer>().tyoingMessage = "You have to buy Fighting Helicopter Play this Level";
				}
				else
				{
					ObjectiveText.GetComponent<Typer>().tyoingMessage = "Please Select Fighting Helicopter to PLay this level";
				}
				return;
			}
			isRocketLevel = true;
			heliController.crossHair.gameObject.SetActive(true);
			firebutton.SetActive(true);
			heliController.arrow.gameObject.SetActive(true);
			heliController.arrow.Target = levels[levelInfo.levelNo - 1].transform.FindChild("PickUp");

		}
		if (levelInfo.levelType == LevelType.MagnetPickUp)
		{
			if (vehicleNo == 2)
			{
				ObjectiveText.transform.parent.gameObject.SetActive(true);
				ObjectiveText.GetComponent<Typer>().tyoingMessage = "You cannot Play this level with This Chopper";
				return;
			}
			heliController.rope.SetActive(true);
			heliController.magnet.SetActive(true);
			heliController.arrow.gameObject.SetActive(true);
			heliController.arrow.Target = levels[levelInfo.levelNo - 1].transform.FindChild("PickUp");

		}
		if (levelInfo.levelType == LevelType.AggWalaLeLevel)
		{
			if (vehicleNo == 2)
			{
				ObjectiveText.transform.parent.gameObject.SetActive(true);
				ObjectiveText.GetComponent<Typer>().tyoingMessage = "You cannot Play this level with This Chopper";
				return;
			}
			heliController.rope.SetActive(true);
			heliController.water.SetActive(true);
			heliController.arrow.gameObject.SetActive(true);
			heliController.arrow.Target = levels[levelInfo.levelNo - 1].transform.FindChild("PickUp");
		}
		if (levelInfo.levelType == LevelType.WoodPickUp)
		{
			if (vehicleNo == 2)
			{
				ObjectiveText.transform.parent.gameObject.SetActive(true);
				ObjectiveText.GetComponent<Typer>().tyoingMessage = "You cannot Play this level with This Chopper";
				return;
			}
			heliController.rope.SetActive(true);
			heliController.arrow.gameObject.SetActive(true);
			heliController.arrow.Target = levels[levelInfo.levelNo - 1].transform.FindChild("PickUp");
		}
		// Old minimap icons, levels and starting points are cleared before the chosen level is
		// shown.
		foreach (bl_MiniMapItem g in icons)
		{
			g.DestroyItem(true);
		}
		foreach (var point in levels)
		{
			point.SetActive(false);
		}
		foreach (var start in levelStartingPoint)
		{
			start.SetActive(false);
		}
		// The coroutine reads levelcamera only after its wait, so the assignment a few lines below
		// lands first.
		StartCoroutine(disableLevelCamera());
		levels[levelInfo.levelNo - 1].SetActive(true);

		if (isRocketLevel)
			StartCoroutine(FindObjectOfType<RCC_CarControllerV3>().StartEngine());
		levelcamera = levelInfo.camrera;

		ObjectiveText.transform.parent.gameObject.SetActive(true);
		// The first objective; HeliPickUpController shows the second one on attach.
		ObjectiveText.GetComponent<Typer>().tyoingMessage = levelInfo.levelObjective[0];


	}

	public void FiremissileButtonClick()
	{
		if (isfired)
		{
			// On a locked enemy, the missile steers toward the target field.
			GameObject g = Instantiate(missile, heliController.transform.position, Quaternion.identity);
			g.GetComponent<MissileControlller>().target = target;
		}
		else if (!isfired)
		{

			// Otherwise it aims at a throwaway object at the last hit point. Once that object is
			// destroyed after 0.5 s, the missile's target reads as null and it stops steering. If
			// no ray has hit yet, hit.point is the zero vector.
			GameObject proxy = Instantiate(missile, heliController.transform.position, Quaternion.identity);
			GameObject trget = new GameObject();
			trget.transform.position = hit.point;
			Destroy(trget, 0.5f);
			proxy.GetComponent<MissileControlller>().target = trget.transform;
		}


	}

	IEnumerator disableLevelCamera()
	{
		yield return new WaitForSeconds(5f);
		levelcamera.SetActive(false);
		heliControls.SetActive(true);
	}

	public void FireMissileButtonUpButton()
	{
		isfired = false;
	}

	public void PauseButton()
	{
		// Zero timeScale also stalls WaitForSeconds coroutines; the other three buttons restore 1,
		// because the value carries over into a newly loaded scene.
		Time.timeScale = 0;
		pausePanel.SetActive(true);
	}

	public void RestartButton()
	{
		Time.timeScale = 1;
		AdmobScript.instance.ShowInterstital();
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void ResumeButton()
	{
		Time.timeScale = 1;
		pausePanel.SetActive(false);
	}

	public void HomeButton()
	{
		Time.timeScale = 1;
		AdmobScript.instance.ShowInterstital();
		SceneManager.LoadScene("MainMenu");
	}

	public void DeAttachPickUp()
	{
		// The load is unparented before its joint goes, so it falls free.
		joint.connectedBody.transform.SetParent(null);
		Destroy(joint);
		StartCoroutine(EneablePickUpScript());
		dropButton.SetActive(false);
	}

	public void LevelComplete()
	{
		// The helicopter is frozen in place while the completion coroutine runs.
		heliController.HelicopterModel.isKinematic = true;
		StartCoroutine(levelCompleteCoRoutine());

	}

	IEnumerator levelCompleteCoRoutine()
	{
		AdsController.instance.ShowBannerTL();
		yield return new WaitForSeconds(3f);
		if (audioSource.isPlaying)
		{
			audioSource.Stop();
		}
		audioSource.PlayOneShot(levelCompleteClip);
		heliController.HelicopterSound.transform.gameObject.SetActive(false);
		levelCompleteDialog.SetActive(true);
		// LevelInfo.Start shows Completed for this level once its key holds 1. Earnings rise by
		// 15000 each time, for example 0 to 15000.
		PlayerPrefs.SetInt("Level" + levelInfo.levelNo, 1);
		PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") + 15000);
	}

	/// <summary>
	/// The crash and the fail sound happen at once; the dialog follows four seconds later.
	/// </summary>
	public void LevelFailed()
	{

		AdsController.instance.ShowBannerTL();
		Crashed();
		if (audioSource.isPlaying)
		{
			audioSource.Stop();
		}
		audioSource.PlayOneShot(levelFailedClip);
		StartCoroutine(levelFailedCoRoutine());
	}

	IEnumerator levelFailedCoRoutine()
	{

		yield return new WaitForSeconds(4f);
		heliController.HelicopterSound.transform.gameObject.SetActive(false);
		levelFailedDialog.SetActive(true);
	}

	void Crashed()
	{
		heliController.EngineForce = 0;
		// Each rotor gets its own Rigidbody and is unparented, so it falls apart from the body.
		// Clearing the body's constraints lets it tumble, and disabling the controller stops
		// input.
		heliController.MainRotorController.gameObject.AddComponent<Rigidbody>();
		heliController.SubRotorController.gameObject.AddComponent<Rigidbody>();
		heliController.MainRotorController.transform.SetParent(null);
		heliController.particleFx.SetActive(true);
		heliController.SubRotorController.transform.SetParent(null);
		cameraFollow.count = 0;
		cameraFollow.SwitchCameraFunction();
		heliController.HelicopterModel.constraints = RigidbodyConstraints.None;
		heliController.enabled = false;
	}
	IEnumerator EneablePickUpScript()
	{
		yield return new WaitForSeconds(2f);
		isattached = false;
	}
}
