/*
 * While a collider tagged Magnet stays inside this trigger, GameManager's isOnFire object is
 * shown; it is hidden when that collider leaves.
 */
using UnityEngine;

public class WaterController : MonoBehaviour
{
    int count = 0;

    void OnTriggerEnter(Collider other)
    {

    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Magnet"))
        {
            GameManager.instance.isOnFire.gameObject.SetActive(true);
        }
       
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Magnet"))
        {
            GameManager.instance.isOnFire.gameObject.SetActive(false);
        }
    }
}
