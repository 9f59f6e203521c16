// Stand-in for ConsoliAds, the ad service: it shows no ad and logs what it was asked to show or
// hide, with its number.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void HideBanner()
    {
        Debug.Log("Ads: hide banner");
    }

    public void ShowBanner(int sequence)
    {
        Debug.Log("Ads: show banner " + sequence);
    }

    public void ShowInterstitial(int sequence)
    {
        Debug.Log("Ads: show interstitial " + sequence);
    }

    public string MoreFunURL()
    {
        return "https://ads.invalid/more-games";
    }

    public string RateUsURL()
    {
        return "https://ads.invalid/rate-us";
    }
}
