/*
 * Shows an ad image popup. OnSet takes an AdPopupData, counts and saves the display, then builds a
 * sprite from its texture. Tapping the image opens the stored URL and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdPopupData {
    public string adID;
    public Texture2D adImageTexture;
    public string openURL;
    public AdPopupData (string adID, Texture2D adImageTexture, string openURL) {
        this.adID = adID;
        this.adImageTexture = adImageTexture;
        this.openURL = openURL;
    }
}

public class AdPopup : SSController {
    [SerializeField] private Image adImage;
    [SerializeField] private AspectRatioFitter aspectRatioFitter;
    
    private AdPopupData popupData;

    public override void Awake() {
        base.Awake();

        IsCache = false;
    }

    /// <summary>
    /// data must be an AdPopupData; any other type makes the cast throw before the counter is
    /// touched.
    /// </summary>
    public override void OnSet(object data) {
        this.popupData = (AdPopupData)data;
        
        SavableSingleton<GameSaveData>.Instance.remoteDataShownCount++;
        SavableSingleton<GameSaveData>.Instance.Save();

        showAdImage();
    }

    public override void OnDisable() {
        base.OnDisable();
        // The sprite is made anew on each display.
        Destroy(this.adImage.sprite);
    }

    public void showAdImage() {
        // The rect covers the whole texture, and pivot Vector2.zero puts the sprite's origin at
        // its bottom-left corner.
        this.adImage.sprite = Sprite.Create(popupData.adImageTexture, new Rect(0, 0, popupData.adImageTexture.width, popupData.adImageTexture.height), Vector2.zero);
        // The float cast keeps fractions: a 512x1024 texture gives 0.5, where integer division
        // would give 0.
        this.aspectRatioFitter.aspectRatio = (float)popupData.adImageTexture.width / popupData.adImageTexture.height;
    }

    public void OnAdImageTap() {
        Application.OpenURL(popupData.openURL);
        OnClosePopupButtonTap();
    }

    public void OnClosePopupButtonTap() {
        SSSceneManager.Instance.Close(false, null);
    }
}
