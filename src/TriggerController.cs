/*
 * Tracks height above ground each frame and, on entering a collider tagged Level, drops its
 * minimap marker, unparents its first child and loads that level through GameManager two seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class TriggerController : MonoBehaviour
{
    private LevelInfo info;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Level"))
        {
            other.transform.GetComponentInParent<bl_MiniMapItem>().DestroyItem(true);
            other.transform.GetChild(0).SetParent(null);
            info = other.GetComponent<LevelInfo>();
            StartCoroutine(wait());
        }
    }
    private void Update()
    {
        CalculateAltitude();
    }
    private void CalculateAltitude()
    {
        // The ray starts 10 units below the object and 10 is added back: ground 25 units below
        // gives a hit at 15, so altitude 25.
        Ray ray = new Ray(transform.position - Vector3.up * 10, -Vector3.up);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            GameManager.instance.altitude = hit.distance+10;
        }
        else
        {
            GameManager.instance.altitude = transform.position.y;
        }

        GameManager.instance.heightText.text = "Height : " + ((int)GameManager.instance.altitude).ToString() + "m";
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        GameManager.instance.LoadLevel(info);
    }
}
