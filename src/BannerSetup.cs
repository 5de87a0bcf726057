/*
 * On Awake, shows or hides the banner widget according to AppSettings.Banner, and moves the bottom
 * anchors of the menu and user widgets up by the banner's height or back to zero.
 */
using AlbeTec;
using UnityEngine;

public class BannerSetup : MonoBehaviour
{
    public UIWidget menuWidget;
    public UIWidget bannerWidget;
	public UIWidget userWidget;
    public UIRoot uiRoot;
    void Awake()
    {
        menuWidget.gameObject.SetActive(true);
        if (AppSettings.Banner)
        {
            ShowBanner();
        }
        else
        {
            HideBanner();
        }
    }

    void ShowBanner()
    {
        // The banner height is 16% of the smaller of manualHeight and its width-scaled value:
        // manualHeight 1080 on a 1080x1920 screen gives 607.5, then 97.2, truncated to 97.
        int offset = (int)(Mathf.Min(uiRoot.manualHeight, uiRoot.manualHeight*Screen.width/Screen.height)*0.16f);
        bannerWidget.gameObject.SetActive(true);
        menuWidget.bottomAnchor.absolute = offset;
        userWidget.bottomAnchor.absolute = offset;
        bannerWidget.topAnchor.absolute = offset;
    }

    void HideBanner()
    {
        menuWidget.bottomAnchor.absolute = 0;
		userWidget.bottomAnchor.absolute = 0;
        bannerWidget.topAnchor.absolute = 0;
        bannerWidget.gameObject.SetActive(false);
    }
}
