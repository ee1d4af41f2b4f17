/*
 * Runs a vehicle picker: a shared index cycles over parallel arrays of models, spec bars and
 * prices, and SetLock refreshes the view after each change. PlayerPrefs holds money under
 * TotalEarning and ownership under Vehicle plus index+1, with 1 meaning owned. Buying goes through
 * a confirm dialog that deducts the price; selecting an owned vehicle loads the Main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VehcileSelectionScript : MonoBehaviour {

    public GameObject[] vehciles;
    public GameObject[] specBars;
    public int[] vehiclePrices;
    public GameObject loading;

    public GameObject mainMenuPanel;
    public GameObject levelSelevtinoPanel;
    public GameObject unlockDialog;
    public GameObject insufficientcashDialog;
    public GameObject buyButton;
    public GameObject lockedImage;
    public Text totalEarningText;
    public Text carPriceText;

    /// <summary>
    /// Static, so one value is shared by all instances and kept across scene loads; it is reset to
    /// 0 on each enable.
    /// </summary>
    public static int vehcileindex;
    private void OnEnable()
    {
        // Marks the first vehicle as owned, so index 0 can always be selected.
        PlayerPrefs.SetInt("Vehicle1",1);
        vehcileindex = 0;
        SetLock();
    }

    public void SetLock()
    {
        Debug.Log(vehcileindex);
        SetSpecificCar();
        totalEarningText.text = "You Have : $" + PlayerPrefs.GetInt("TotalEarning");
        CheckPrefs();
    }

    public void ShowRewrdedVideoAd() {
       
        AdmobScript.instance.ShowVideo();
        
    }
   
    public void LeftButonClick()
    {
        vehcileindex--;
        // Wraps around: stepping left from 0 on a three-vehicle array lands on 2.
        if (vehcileindex < 0)
        {
            vehcileindex = vehciles.Length - 1;
        }
        SetLock();
    }

    public void RightButtonClick()
    {
        vehcileindex++;
        if (vehcileindex >= vehciles.Length)
        {
            vehcileindex = 0;
        }
        SetLock();
    }

    private void SetSpecificCar()
    {
        // specBars is indexed by the same positions, so it must be at least as long as vehciles.
        for (int i = 0; i < vehciles.Length; i++)
        {
            vehciles[i].SetActive(false);
            specBars[i].SetActive(false);
        }
        vehciles[vehcileindex].SetActive(true);
        specBars[vehcileindex].SetActive(true);
    }

    public void BuyButtonClick()
    {
        // The insufficient-cash dialog also opens when the vehicle is already owned.
        if (PlayerPrefs.GetInt("Vehicle" + (vehcileindex + 1)) == 0 && PlayerPrefs.GetInt("TotalEarning") >= vehiclePrices[vehcileindex])
        {
            unlockDialog.SetActive(true);
        }else
        {
            insufficientcashDialog.SetActive(true);
        }
    }
    public void UnloackDialogYesButton()
    {
        // The balance is not rechecked here; BuyButtonClick opens this dialog only when the stored
        // total covers the price.
        PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclePrices[vehcileindex]);
        unlockDialog.SetActive(false);
        PlayerPrefs.SetInt("Vehicle" + (vehcileindex + 1), 1);
        SetLock();
    }

    private void CheckPrefs()
    {
        if (PlayerPrefs.GetInt("Vehicle" + (vehcileindex + 1)) == 1)
        {
            lockedImage.SetActive(false);
            buyButton.SetActive(false);
            carPriceText.text = "You Owned This";
        }else
        {
            lockedImage.SetActive(true);
            buyButton.SetActive(true);
            carPriceText.text = "Price : $" + vehiclePrices[vehcileindex].ToString();
        }
    }
    public void backButtonClick()
    {
        mainMenuPanel.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void SlectButtonClick()
    {
        if ((PlayerPrefs.GetInt("Vehicle" + (vehcileindex + 1)) == 1))
        {
            loading.SetActive(true);
            StartCoroutine(wait());
        }else
        {
            insufficientcashDialog.SetActive(true);
        }
    }
    /// <summary>
    /// After two seconds, loads Main asynchronously, yielding each frame until done.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        StartCoroutine(LoadGame());
    }
    IEnumerator LoadGame()
    {
        AsyncOperation aSync = SceneManager.LoadSceneAsync("Main");
        while (!aSync.isDone)
        {
            yield return null;
        }
    }
}
