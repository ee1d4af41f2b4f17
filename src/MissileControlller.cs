/*
 * Makes a homing projectile. Each physics step sets its velocity along its facing and turns it
 * toward the target. It stops steering once the target is null and destroys itself after six
 * seconds. On its first collision, hitting an Enemy disables that car's controller and completes
 * the level; any contact stops the missile, shows the explosion and removes it two seconds later.
 */
using UnityEngine;

public class MissileControlller : MonoBehaviour
{

	public float startDelay;
	public ParticleSystem explosionFx;
	public GameObject explosion;


	private Rigidbody missileRigidBody;
	public float missileVelocity = 300f;
	public  float turnSpeed = 20f;
	public Transform target;

	// Use this for initialization
	void Start()
	{
		missileRigidBody = GetComponent<Rigidbody>();
		Destroy(this.gameObject, 6);
	}

	void FixedUpdate()
	{
		if (target == null)
		{
			return;
		}
		missileRigidBody.velocity = transform.forward * missileVelocity;
		
		var targetRotation = Quaternion.LookRotation(target.position - transform.position);
		// Turning is capped at turnSpeed degrees per step, so 20 at a 0.02 s fixed step is 1000
		// degrees per second.
		missileRigidBody.MoveRotation(Quaternion.RotateTowards(transform.rotation, targetRotation, turnSpeed));



	}

	void OnCollisionEnter(Collision other)
	{
		if (other.collider.CompareTag("Enemy"))
		{
			other.transform.GetComponentInParent<RCC_CarControllerV3>().canControl = false;
			other.transform.GetComponentInParent<RCC_CarControllerV3>().enabled = false;
			GameManager.instance.LevelComplete();
		}
		// Stopped on the first contact, so it neither homes on nor hits again.
		target = null;
		missileRigidBody.isKinematic = true;
		explosion.SetActive(true);
		explosionFx.Play();
		Destroy(this.gameObject, 2f);
	}

}
