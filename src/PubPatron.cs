/*
 * Drives AdMob for the game. OnEnable starts Go, which initializes the SDK in testing mode and
 * replaces the bottom banner unless a deck was bought. After one second it preloads an
 * interstitial and a rewarded video and subscribes the event handlers. The show methods play an ad
 * when it is ready and otherwise only request a load, so the caller must try again later.
 */
using System.Collections;
using System.Collections.Generic;
using admob;
using UnityEngine;
using com.google.game;

public class PubPatron : MonoBehaviour
{
    string bannerid;
    string rewardid;
    string intersid;
    string appid;
    /// <summary>
    /// Set only when ShowRewardAdd actually shows a video, so an onRewarded event grants a hint
    /// just for ads this script started.
    /// </summary>
    bool rewardgiven = false;

    public Shop sp;
    Admob ad;

    private void OnEnable()
    {
        appid = "ca-app-pub-0000000000000000~0000000000";
        intersid = "ca-app-pub-0000000000000000/0000000001";
        rewardid = "ca-app-pub-0000000000000000/0000000002";
        bannerid = "ca-app-pub-0000000000000000/0000000003";

        StartCoroutine(Go());
    }
    IEnumerator Go()
    {
        FirebaseAnalytic.Instance();

        AdProperties properties = new AdProperties
        {
            isTesting = true
        };

        ad = Admob.Instance();
        ad.initSDK(appid, properties);

        // Removing the named banner first lets ChangeBannerAdd rerun Go without stacking a second
        // banner.
        ad.removeBanner("defaultBanner");
        if (!Apaye())
            ad.showBannerRelative(bannerid, AdSize.BANNER, AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
        yield return new WaitForSeconds(1);
        ad.loadInterstitial(intersid);
        ad.loadRewardedVideo(rewardid);

        ad.rewardedVideoEventHandler -= AdManager_rewardedVideoEventHandler;
        ad.rewardedVideoEventHandler += AdManager_rewardedVideoEventHandler;
        ad.interstitialEventHandler -= AdManager_interstetialVideoEventHandler;
        ad.interstitialEventHandler += AdManager_interstetialVideoEventHandler;
    }

    public void ChangeBannerAdd() {

        StartCoroutine(Go());
    }
    public void ShowRewardAdd() {
        if (ad.isRewardedVideoReady())
        {
            ad.showRewardedVideo();
            rewardgiven = true;
        }
        else
        {
            ad.loadRewardedVideo(rewardid);
        }
    }
    public void ShowIntestitialAdd() {

        if (ad.isInterstitialReady())
        {
            ad.showInterstitial();
        }
        else
        {
            ad.loadInterstitial(intersid);
        }
    }
    private void AdManager_interstetialVideoEventHandler(string eventName, string msg)
    {

    }
    private void AdManager_rewardedVideoEventHandler(string eventName, string msg)
    {
        // The hint goes to the first GamePanel found; then the flag is cleared and a new video is
        // loaded, as is also done when an ad closes.
        if (eventName == AdmobEvent.onRewarded & rewardgiven)
        {
           
            FindObjectOfType<GamePanel>().GiveAdvice();
            rewardgiven = false;
            ad.loadRewardedVideo(rewardid);

        }else if (eventName == AdmobEvent.onAdClosed)
        {
            ad.loadRewardedVideo(rewardid);

        }
    }

    /// <summary>
    /// True if any of decks 1 to 7 in sp.keysofdecks has its bought flag set to 1; entry 0 is not
    /// checked, and sp needs at least eight entries.
    /// </summary>
    private bool Apaye() {

        return 
            PlayerPrefs.GetInt("bought" + sp.keysofdecks[1].key, 0) == 1 ||
            PlayerPrefs.GetInt("bought" + sp.keysofdecks[2].key, 0) == 1 ||
            PlayerPrefs.GetInt("bought" + sp.keysofdecks[3].key, 0) == 1 || 
            PlayerPrefs.GetInt("bought" + sp.keysofdecks[4].key, 0) == 1 || 
            PlayerPrefs.GetInt("bought" + sp.keysofdecks[5].key, 0) == 1 || 
            PlayerPrefs.GetInt("bought" + sp.keysofdecks[6].key, 0) == 1 || 
            PlayerPrefs.GetInt("bought" + sp.keysofdecks[7].key, 0) == 1;
    }
}
