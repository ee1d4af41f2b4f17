using UnityEngine;

/// <summary>
/// Keeps the camera on Target's pose, set back by the distance of the current view.
/// SwitchCameraFunction shows view number count and steps count on to the next view.
/// </summary>
public class FollowTargetCamera : MonoBehaviour
{
	public Transform Target;
	public Transform[] cameratarget;
	public float[] viewDistances = { 10f, 20f };
	public int count;
	float distance;

	void Start()
	{
		SwitchCameraFunction();
	}

	void LateUpdate()
	{
		transform.rotation = Target.rotation;
		transform.position = Target.position - Target.forward * distance;
	}

	public void SwitchCameraFunction()
	{
		distance = viewDistances[count];
		count = (count + 1) % viewDistances.Length;
	}
}
