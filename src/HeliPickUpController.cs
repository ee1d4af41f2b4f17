/*
 * Attaches a load when a Magnet-tagged collider enters the trigger in a MagnetPickUp or WoodPickUp
 * level, while nothing is attached. It adds a joint, parents the load here and records both in
 * GameManager. It then shows the drop button and the second objective, and reveals the
 * EndingPoint, which the arrow now targets.
 */
using UnityEngine;

public class HeliPickUpController : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Magnet"))
		{
			if (GameManager.instance.levelInfo.levelType == LevelType.MagnetPickUp || GameManager.instance.levelInfo.levelType == LevelType.WoodPickUp)
			{
				if (!GameManager.instance.isattached)
				{
					CharacterJoint j = gameObject.AddComponent<CharacterJoint>();
					GameManager.instance.isattached = true;
					GameManager.instance.joint = j;
					GameManager.instance.dropButton.SetActive(true);

					GameManager.instance.ObjectiveText.transform.parent.gameObject.SetActive(true);
					GameManager.instance.ObjectiveText.GetComponent<Typer>().tyoingMessage = GameManager.instance.levelInfo.levelObjective[1];
					GameManager.instance.heliController.arrow.Target = GameManager.instance.levelInfo.EndingPoint.transform;
					GameManager.instance.levelInfo.EndingPoint.SetActive(true);

					other.transform.SetParent(transform);
					// The connected body is linked last, after the load has been reparented.
					j.connectedBody = other.GetComponent<Rigidbody>();
				}
			}

		}
	}
}
