/*
 * Keeps a single banner owner across scene loads: the first instance persists and loads its
 * banner, and any later instance destroys its own object.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Adsdisplay : MonoBehaviour
{
    public static Adsdisplay _ads;
    BannerView banner;

    void Awake()
    {
        if (!_ads)
        {
            _ads = this;
            DontDestroyOnLoad(gameObject);
            banner = new BannerView("YOUR_BANNER_AD_UNIT_ID");
            banner.LoadAd(new AdRequest.Builder().Build());
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void hidead()
    {
        banner.Hide();
    }
}
