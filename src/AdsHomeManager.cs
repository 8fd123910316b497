/*
 * Wraps the admob plugin. One persistent object initialises the SDK with banner and interstitial
 * unit IDs from AdsUtil. It then offers calls that place a banner named "defaultBanner" at
 * different sizes and positions, remove that banner, or show an interstitial.
 */
using UnityEngine;
using admob;

public class AdsHomeManager : MonoBehaviour
{
    public static AdsHomeManager instance=null;
    private admob.Admob ad;
    private bool isAdmobInited = false;

    void Awake()
    {
    	if (instance == null)
        {
            instance = this;
        }
        initAdmob();

        // Keeps this object alive across scene loads, and with it the event handlers registered on
        // the plugin.
        DontDestroyOnLoad(gameObject);
    }

    void initAdmob()
    {
        // The flag makes initialisation run at most once per instance. Handlers are attached
        // before initAdmob so they are already in place for any early events.
        if(!isAdmobInited)
        {
            isAdmobInited = true;
            ad = admob.Admob.Instance();
            ad.bannerEventHandler += onBannerEvent;
            ad.interstitialEventHandler += onInterstitialEvent;
            ad.initAdmob(AdsUtil.GetValue(AdsKey.Banner),AdsUtil.GetValue(AdsKey.Insert));
            CleanCache();
        }
    }
    public void ShowHomeBannerAds(){
        Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER,0, "defaultBanner");
    }
    public void ShowLoadingBannerAds(){
        admob.AdSize adSize=new admob.AdSize(400,200);
        Admob.Instance().showBannerRelative(adSize, admob.AdPosition.MIDDLE_CENTER,0, "defaultBanner");
    }
    public void ShowLoad2PlayTopBannerAds(){
        Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.TOP_CENTER,0, "defaultBanner");
    }
    public void ShowPlayBottomBannerAds(){
        Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER,0, "defaultBanner");
    }
    public void ShowPlayEndInsertAds(){
        // If no interstitial is ready, this only starts loading it. onInterstitialEvent then shows
        // the ad when onAdLoaded arrives.
        if(this.ad.isInterstitialReady()){
            this.ad.showInterstitial();
        }else{
            this.ad.loadInterstitial();
        }
    }

    public void RemoveAds(){
        Admob.Instance().removeBanner("defaultBanner");
    }

	void OnGUI () {
        
    }

    //interstitial callback
    void onInterstitialEvent(string eventName, string msg)
    {
        if (eventName == AdmobEvent.onAdLoaded)
        {
            Admob.Instance().showInterstitial();
        }
    }

    //Banner callback
    void onBannerEvent(string eventName, string msg) {
    }

    private void CleanCache()
    {
    }

}
