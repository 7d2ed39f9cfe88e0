/*
 * Keeps one InterstitialFuc for each configured Admob interstitial id and polls them once per
 * second to request, report and expire their ads. Start publishes the singleton and calls Init.
 * Init builds the list in config order and starts LoadAdsList, which reschedules itself with
 * Invoke. ShowInterstitial shows the first loaded entry, and the close callback is passed on to
 * SDKobj one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdmobInterstitial : MonoBehaviour {
    public static AdmobInterstitial instance = null;
    List<InterstitialFuc> AdsList = new List<InterstitialFuc>();

    /// <summary>
    /// Entries with an index below this get the longer lifetime in LoadAdsList: with 2, entries 0
    /// and 1 count down from 1200 ticks and the rest from 600.
    /// </summary>
    int topAdsValue = 2;

    // Use this for initialization
    void Start () {
        instance = this;
        Init();
	}
	
	public void ShowInterstitial()
    {
        // Scans in list order, so the lowest loaded index wins; if none is loaded, nothing is
        // shown and no callback ever fires.
        for (int i = 0; i < AdsList.Count; i++)
        {
            Debug.Log(" ShowInterstitial index =  " + i + "| isload = " + AdsList[i].isLoad);
            if (AdsList[i].isLoad)
            {
                AdsList[i].ShowInterstitial(ShowCallBack);
                break;
            }
        }
    }

    void ShowCallBack(int code, string msg)
    {
        StartCoroutine(MainShowCallBack(code));
    }

    /// <summary>
    /// Waits one frame, then always reports 2 to SDKobj, whatever code the ad passed in.
    /// </summary>
    IEnumerator MainShowCallBack(int code)
    {
        yield return null;
        SDKobj.instance.ShowVideoSuccess(2);
    }

    string[] GetInterstitalAds()
	{
		return SDKContent.AdmobAds_InterstitialId;
	}

	void Init()
	{
        foreach(string adId in GetInterstitalAds())
        {
            // Empty ids are skipped, so they never take a slot or an index.
            if (adId.Length > 0)
            {
                InterstitialFuc interstitial = new InterstitialFuc(adId);
                if (interstitial != null)
                {
                    this.AdsList.Add(interstitial);
                }
            }
        }
        LoadAdsList();
        
    }


    // <summary>
    // Load App广告
    // </summary>
	void LoadAdsList()
	{
        // Each tick either requests entries that need a load (FailedLoad true), or counts down
        // loaded ones while reporting them ready. When a count reaches 0, the entry is timed out
        // and gets re-requested on the next tick. An entry with a pending request (both flags
        // false) is left alone.
        for (int i = 0; i < AdsList.Count; i++)
        {
            if (!AdsList[i].isLoad)
            {
                if (AdsList[i].FailedLoad)
                {
                    Debug.Log(" RequestInterstital : index =  " + i );
                    AdsList[i].RequestInterstital();
                    AdsList[i].LoadTimes = (i < topAdsValue) ? 1200 : 600;
                }
            }
            else
            {
                if (AdsList[i].LoadTimes > 0)
                {
                    SDKobj.instance.AdInterstitalReady(i, 2);
                    AdsList[i].LoadTimes = Mathf.Max(0, AdsList[i].LoadTimes - 1);
                }
                else if (AdsList[i].LoadTimes == 0)
                {
                    Debug.Log(" TimeOut ");
                    AdsList[i].TimeOut();
                }
            }
            
        }
        Invoke("LoadAdsList", 1f);
    }

}
