/*
 * Applies this scene's ad choices from inspector flags in Start: it may request a fresh
 * interstitial, shows or requests the banner, shows or creates the native view, hides ads whose
 * flag is off, and shows the interstitial when one exists. logAds is a static status string that
 * Admob's methods overwrite; Update copies it into a Text each frame, so the newest status stays
 * on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdmobController : MonoBehaviour
{
    public bool requestInterstitial;
    public bool showBanner;
    public bool showNativeAds;
    public bool showInterstitial;
	public GameObject guiText;
    public static string logAds;
    // Use this for initialization

    public void Start()
    {
		if (guiText != null) {
			guiText.GetComponent<Text> ().text = logAds;
		}

        try
        {
            if (requestInterstitial)
            {
                Admob.RequestInterstitial();
            }

            if (showBanner)
            {
                if (Admob.bannerView != null)
                {
                    Admob.showBanner();
                }
                else
                {
                    Admob.RequestBanner();
                }

            }
            else
            {
                if (Admob.bannerView != null)
                {
                    Admob.hideBanner();
                }
            }

            if (showNativeAds)
            {
                if (Admob.nativeExpressAdView != null)
                {
                    Admob.showNative();
                }
                else
                {
                    Debug.Log("native ads null");
                    Admob.RequestNativeExpressAdView();
                    // RequestNativeExpressAdView hides the new view before loading it, so this
                    // call makes it visible again.
                    Admob.showNative();
                }
            }
            else
            {
                if (Admob.nativeExpressAdView != null)
                {
                    Admob.hideNative();
                } else
                {
                    Debug.Log("native ads null");
                }

            }

            if (showInterstitial)
            {
                if (Admob.interstitial != null)
                {
                    // Shows only when IsLoaded is true; otherwise Admob just prints that it is not
                    // ready.
                    Admob.ShowInterstitial();
                }
            }
        }
        catch(UnityException)
        {

        }
    }

    void Update()
	{
		if (guiText != null) {
			guiText.GetComponent<Text> ().text = logAds;
		}
	}

    void OnDestroy()
    {
        Debug.Log("Quit");
    }
}
