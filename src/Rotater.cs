/*
 * Spins the object each frame by speed degrees per second around each enabled axis; the x axis
 * turns about Vector3.left.
 */
using UnityEngine;

public class Rotater : MonoBehaviour {
public bool xAxis;
	public bool yAxis;
 public	bool zAxis;
	public float speed;
	void Update () {
			if(xAxis)
			{
			transform.Rotate (Vector3.left * speed * Time.deltaTime);
		    }
			if(yAxis)
			{
			transform.Rotate(Vector3.up * Time.deltaTime * speed);
			}
			if(zAxis)
			{
			transform.Rotate (Vector3.forward * speed * Time.deltaTime);
			}
				
		}
  }
