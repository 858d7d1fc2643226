using UnityEngine;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour 
{
    public BannerView adBanner;
    
    // Use this for initialization
    void Start () 
    {
        // The banner is created and requested once, at startup, and docked to the top of the
        // screen.
        adBanner = new BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        adBanner.LoadAd(request);
    }
    
    // Update is called once per frame
    void Update () 
    {
        
    }
}
