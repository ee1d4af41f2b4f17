using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flies the helicopter from HeliControlsMobile's buttons. Up and Down raise and lower EngineForce,
/// the rotors lift it, the tilt buttons turn it, and it is driven forward by its engine. A collision
/// faster than crashSpeed fails the level.
/// </summary>
public class HelicopterController : MonoBehaviour
{
	public Rigidbody HelicopterModel;
	public AudioSource HelicopterSound;
	public Rotater MainRotorController;
	public Rotater SubRotorController;
	public float EngineForce;
	public GameObject rope;
	public GameObject magnet;
	public GameObject water;
	public GameObject particleFx;
	public Image crossHair;
	public ArrowController arrow;

	public float enginePower = 5f;
	public float turnSpeed = 60f;
	public float forwardForce = 0.5f;
	public float crashSpeed = 7f;

	void FixedUpdate()
	{
		HeliControlsMobile controls = HeliControlsMobile.instance;
		if (controls.isUpButton)
		{
			EngineForce += enginePower * Time.deltaTime;
		}
		if (controls.isDownButton)
		{
			EngineForce = Mathf.Max(0, EngineForce - enginePower * Time.deltaTime);
		}
		if (controls.isLeftTiltButton)
		{
			transform.Rotate(Vector3.down * turnSpeed * Time.deltaTime);
		}
		if (controls.isRightTiltButton)
		{
			transform.Rotate(Vector3.up * turnSpeed * Time.deltaTime);
		}
		// Zero force leaves the helicopter to gravity and stops driving it forward.
		HelicopterModel.AddForce(Vector3.up * EngineForce);
		HelicopterModel.AddForce(transform.forward * EngineForce * forwardForce);
		GameManager.instance.EnginrPowerText.text = "Engine Power : " + ((int)EngineForce).ToString();
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.relativeVelocity.magnitude > crashSpeed)
		{
			GameManager.instance.LevelFailed();
		}
	}
}
