/*
 * Runs the main menu. Each enable resets the time scale, shows an interstitial ad and applies the
 * control toggles to the steering settings, while Start shows a banner and a video. Play swaps the
 * menu for the vehicle selection panel. On Android, holding Escape shows the exit dialog, and its
 * Yes button quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
	public Toggle butonToogle;
	public Toggle tiltToogle;
	public GameObject exitDialog;
	public GameObject vehcicleSelectionPanel;

	AudioSource audioSource;
	public AudioClip clickClip;

	public void LinkClick(string link)
	{
		Application.OpenURL(link);
	}
	void OnEnable()
	{
		Time.timeScale = 1;
		// The click sound plays through the main camera's AudioSource.
		audioSource = Camera.main.GetComponent<AudioSource>();
		SHowAdmob();
		ToogleSwitch();
	}

	public void PlayClick()
	{
		audioSource.PlayOneShot(clickClip);
	}

	void Start()
	{

		AdsController.instance.ShowBannerTR();
		AdmobScript.instance.ShowVideo();
	}

	public void SHowAdmob()
	{

		AdmobScript.instance.ShowInterstital();
	}

	public void PlayButtonClick()
	{
		gameObject.SetActive(false);
		vehcicleSelectionPanel.SetActive(true);
	}
	public void ExitDialogYesButton()
	{
		Application.Quit();
	}

	void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				exitDialog.SetActive(true);
			}
		}
	}

	public void ToogleSwitch()
	{
		if (butonToogle.isOn)
		{
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;

		}
		else if (tiltToogle)
		{
			RCC_Settings.Instance.useAccelerometerForSteering = true;

		}
	}


}
