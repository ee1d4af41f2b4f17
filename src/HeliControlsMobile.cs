/*
 * Holds four flags through a static instance. Each UI button's pointer-down handler sets its flag
 * true and the matching pointer-up handler clears it, so the flags stay true only while the button
 * is held.
 */
using UnityEngine;

public class HeliControlsMobile : MonoBehaviour {

	public static HeliControlsMobile instance;
	public bool isUpButton;
	public bool isDownButton;
	public bool isLeftTiltButton;
	public bool isRightTiltButton;

	void Awake()
	{
		instance = this;
	}

	public void OnPointerDownUpButton()
	{
		isUpButton = true;


	}

	public void OnPointerUpUPButton()
	{
		isUpButton = false;
	}

	public void OnPointerDownDownButton()
	{
		isDownButton = true;
		
	}

	public void OnPointerUpDownButton()
	{
		isDownButton = false;
	}

	public void OnPointerUpLeftButton()
	{
		isLeftTiltButton = false;
	}

	public void OnPointerDownLeftButton()
	{
		isLeftTiltButton = true;
	}

	public void OnPointerUpRightButton()
	{
		isRightTiltButton = false;
	}

	public void OnPointerDownRightButton()
	{
		isRightTiltButton = true;
	}
}
