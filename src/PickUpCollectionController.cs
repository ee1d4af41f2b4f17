/*
 * Counts Magnet-tagged colliders that enter this trigger and completes the level when the count
 * equals levelInfo.count.
 */
using UnityEngine;

public class PickUpCollectionController : MonoBehaviour {

	int count;

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.CompareTag("Magnet")){
			count++;
			if (count == GameManager.instance.levelInfo.count) {
				Debug.Log ("level Complete");
				GameManager.instance.LevelComplete ();
			}
			
		}
	}
}
