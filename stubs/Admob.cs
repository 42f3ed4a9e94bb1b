/*
 * Stand-in for the ad plugin: no ad network is reached. It keeps which banner shows and which
 * ads are loaded, prints what a viewer would see, and raises the closing events on a later frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace admob
{
    /// <summary>
    /// Shown banners are kept in a set by name, and each ad kind has one ready flag; a show call
    /// clears its flag, prints a line and queues its events on Engine.later, the rewarded video
    /// raising onRewarded before onAdClosed.
    /// </summary>
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class AdProperties
    {
        public bool isTesting;
    }

    public class AdSize
    {
        public static readonly AdSize BANNER = new AdSize();
    }

    public static class AdPosition
    {
        public const int BOTTOM_CENTER = 5;
    }

    public static class AdmobEvent
    {
        public const string onAdClosed = "onAdClosed";
        public const string onRewarded = "onRewarded";
    }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        readonly HashSet<string> banners = new HashSet<string>();
        bool interstitial;
        bool rewardedVideo;

        public event AdmobEventHandler interstitialEventHandler;
        public event AdmobEventHandler rewardedVideoEventHandler;

        public static Admob Instance()
        {
            return instance;
        }

        public void initSDK(string appId, AdProperties properties)
        {
        }

        public void showBannerRelative(string id, AdSize size, int position, int marginY, string name)
        {
            banners.Add(name);
            Console.WriteLine("Ad: banner " + name + " shown");
        }

        public void removeBanner(string name)
        {
            if (banners.Remove(name))
            {
                Console.WriteLine("Ad: banner " + name + " removed");
            }
        }

        public void loadInterstitial(string id)
        {
            interstitial = true;
        }

        public void loadRewardedVideo(string id)
        {
            rewardedVideo = true;
        }

        public bool isInterstitialReady()
        {
            return interstitial;
        }

        public bool isRewardedVideoReady()
        {
            return rewardedVideo;
        }

        public void showInterstitial()
        {
            interstitial = false;
            Console.WriteLine("Ad: interstitial shown");
            Engine.later.Add(() => interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, string.Empty));
        }

        public void showRewardedVideo()
        {
            rewardedVideo = false;
            Console.WriteLine("Ad: rewarded video shown");
            Engine.later.Add(() =>
            {
                rewardedVideoEventHandler?.Invoke(AdmobEvent.onRewarded, string.Empty);
                rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdClosed, string.Empty);
            });
        }
    }
}

namespace com.google.game
{
    public class FirebaseAnalytic
    {
        static readonly FirebaseAnalytic instance = new FirebaseAnalytic();

        public static FirebaseAnalytic Instance()
        {
            return instance;
        }
    }
}
