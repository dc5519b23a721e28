// Stand-in for the Adfurikun ad SDK, which is not rebuilt: no ad network is reached. Ads are log
// lines, and the SDK's reports reach the given GameObject as the SDK sends them, by SendMessage.
using System.Collections;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
    public void showBannerAd(int index)
    {
        Debug.Log("Banner ad " + index + " shown");
    }

    public void hideBannerAd(int index)
    {
        Debug.Log("Banner ad " + index + " hidden");
    }

    /// <summary>
    /// The user closes the ad at once.
    /// </summary>
    public void showIntersAd(GameObject src, int index)
    {
        Debug.Log("Interstitial ad " + index + " shown");
        src.SendMessage("AdfurikunIntersAdClose", index);
    }
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public enum ADF_MovieStatus
    {
        NotPrepared,
        PrepareSuccess,
        StartPlaying,
        FinishedPlaying,
        FailedPlaying,
        AdClose
    }

    private GameObject srcObject;

    public void setMovieRewardSrcObject(GameObject src)
    {
        srcObject = src;
        Report(ADF_MovieStatus.PrepareSuccess);
    }

    /// <summary>
    /// The movie plays to its end, then the user closes it.
    /// </summary>
    public void playMovieReward()
    {
        Debug.Log("Movie reward ad played");
        Report(ADF_MovieStatus.StartPlaying);
        Report(ADF_MovieStatus.FinishedPlaying);
        Report(ADF_MovieStatus.AdClose);
    }

    private void Report(ADF_MovieStatus status)
    {
        srcObject.SendMessage("MovieRewardCallback", new ArrayList { (int)status, "stub-app", "stub-network" });
    }
}
