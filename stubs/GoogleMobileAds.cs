// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): loading always succeeds; showing prints which interstitial
// shows, then closes it as a player would.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        string adUnitId;
        bool loaded;

        public event System.EventHandler<System.EventArgs> AdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            UnityEngine.Debug.Log("Interstitial " + adUnitId + " loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            UnityEngine.Debug.Log("Interstitial " + adUnitId + " shows");
            loaded = false;
            // AdClosed fires inside Show at once; the real SDK raises its closed event only once
            // the player dismisses the ad.
            AdClosed?.Invoke(this, System.EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
