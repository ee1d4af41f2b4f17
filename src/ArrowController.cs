using UnityEngine;

/// <summary>
/// Turns its arrow to face Target.
/// </summary>
public class ArrowController : MonoBehaviour
{
	public Transform Target;

	void Update()
	{
		transform.LookAt(Target);
	}
}
