// Stand-in for NPBinding, the native rate plug-in: asking for a review only logs that it was asked.
using UnityEngine;

public static class NPBinding
{
    public static readonly Utility Utility = new Utility();
}

public class Utility
{
    public readonly RateMyApp RateMyApp = new RateMyApp();
}

public class RateMyApp
{
    public void AskForReviewNow()
    {
        Debug.Log("Native review asked for");
    }
}
