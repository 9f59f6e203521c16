// Stand-in for the in-app store. It answers unpaid: no purchase goes through, nothing is restored,
// and it never sets "cts_unlock_remove_ads".
using UnityEngine;

public enum GSF_InApps { REMOVEADS }

public class GSF_InAppController
{
    public static readonly GSF_InAppController Instance = new GSF_InAppController();

    public void BuyInAppProduct(int product)
    {
        Debug.Log("Store: " + (GSF_InApps)product + " not bought, unpaid");
    }

    public void RestorePurchases()
    {
        Debug.Log("Store: nothing to restore");
    }
}
