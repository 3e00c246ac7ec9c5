/*
 * Keeps one interstitial ad loaded on devices. Awake requests it, ShowInterstitial shows it only
 * once it has loaded, and each close leads to a delayed destroy-and-reload so the next call has a
 * fresh ad.
 */
using UnityEngine;
using System.Collections;

public class Ad : MonoBehaviour
{
    public static Ad ad;
    public string Android_Banner, Android_Interstitial, ios_Banner, ios_Interstitial;

    GoogleMobileAds.Api.InterstitialAd interstitial;

    void Awake()
    {
        ad = this;
        if (Application.isEditor)
        {
            return;
        }

        RequestInterstitial();
    }

    void RequestInterstitial()
    {
        string adUnitId = Android_Interstitial;
        interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        // The close handler is attached to each new instance, because every reload creates a new
        // ad object.
        interstitial.AdClosed += HandleAdClosed;
    }

    void HandleAdClosed(object sender, System.EventArgs e)
    {
        StartCoroutine(DelayDestroy());
    }

    IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(1f);
        interstitial.Destroy();
        yield return new WaitForSeconds(1f);
        RequestInterstitial();
    }

    public void ShowInterstitial()
    {
        // The editor never creates an interstitial in Awake, so this return keeps the null field
        // from being read.
        if (Application.isEditor)
        {
            return;
        }

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
