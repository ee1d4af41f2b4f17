// Stand-ins for outside packages that cannot be had here, not rebuilt: the ad service (AdmobScript,
// AdsController: each call prints one line, no reward is ever given), the car physics package
// (RCC_Settings, RCC_CarControllerV3) and the minimap renderer (bl_MiniMap, bl_MiniMapItem).
using System.Collections;
using UnityEngine;

public class AdmobScript
{
	public static AdmobScript instance = new ();
	public void HideBannerView () => Debug.Log ("Ad: hide banner");
	public void ShowInterstital () => Debug.Log ("Ad: interstitial");
	public void ShowVideo () => Debug.Log ("Ad: video");
}

public class AdsController
{
	public static AdsController instance = new ();
	public void ShowBannerTL () => Debug.Log ("Ad: banner top left");
	public void ShowBannerTR () => Debug.Log ("Ad: banner top right");
}

public class RCC_Settings
{
	public static RCC_Settings Instance = new ();
	public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true, engineRunning;

	public IEnumerator StartEngine ()
	{
		yield return new WaitForSeconds (1);
		engineRunning = true;
	}
}

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
	public void DestroyItem (bool inmediate) => Destroy (this);
}
