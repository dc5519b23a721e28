/*
 * Gives static access to one serialized utility component and forwards calls to it. It shows or
 * hides the banner at index 0 and shows the interstitial at index 0 or, at quit, index 1.
 */
using UnityEngine;

public class AdfurikunBannerInterstitialManager : MonoBehaviour {
    private const int BANNER_INDEX = 0;
    private const int INTERSTITIAL_INDEX = 0;
    private const int INTERSTITIAL_AT_QUIT_INDEX = 1;

    [SerializeField] private AdfurikunUtility bannerInterstitialUtility;

    private static AdfurikunBannerInterstitialManager instance;
    
    public static AdfurikunBannerInterstitialManager GetInstance () {
		return instance;
	}

    void Awake() {
        // GetInstance returns null until Awake has run, and a later Awake replaces the instance.
        instance = this;
    }

    public void ShowBanner(bool show) {
        if (show) {
            bannerInterstitialUtility.showBannerAd(BANNER_INDEX);
        } else {
            bannerInterstitialUtility.hideBannerAd(BANNER_INDEX);
        }
    }
    
    public void ShowInterstitial() {
        bannerInterstitialUtility.showIntersAd(gameObject, INTERSTITIAL_INDEX);
    }

    public void ShowInterstitialAtQuit() {
        bannerInterstitialUtility.showIntersAd(gameObject, INTERSTITIAL_AT_QUIT_INDEX);
    }

    /// <summary>
    /// The index is ignored; every call quits the application.
    /// </summary>
    public void AdfurikunIntersAdCustomClose(int index) {
        Application.Quit();
    }

    public void AdfurikunIntersAdNotDisplayed(int index) {
    }

    public void AdfurikunIntersAdClose(int index) {
    }
}
