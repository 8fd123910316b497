// Stand-in for the admob plug-in (not the real one): banners and interstitials are printed, not shown;
// an interstitial asked to load reports itself loaded at once.
using System;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
    }

    public static class AdPosition
    {
        public const int TOP_CENTER = 1;
        public const int MIDDLE_CENTER = 4;
        public const int BOTTOM_CENTER = 7;

        internal static string Name(int position) =>
            position == TOP_CENTER ? "top" : position == MIDDLE_CENTER ? "middle" : position == BOTTOM_CENTER ? "bottom" : "at " + position;
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(-1, -2);
        public readonly int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
        public override string ToString() => this == SmartBanner ? "smart" : width + "x" + height;
    }

    public class Admob
    {
        private static Admob instance;
        private bool interstitialReady;

        public event AdmobEventHandler bannerEventHandler;
        public event AdmobEventHandler interstitialEventHandler;

        public static Admob Instance() => instance ??= new Admob();

        /// <summary>
        /// Both ids are ignored here; the plug-in uses them to choose which ad units to request.
        /// </summary>
        public void initAdmob(string bannerId, string interstitialId) { }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            UnityEngine.Engine.Log("[admob] banner " + instanceName + " " + size + " " + AdPosition.Name(position));
            bannerEventHandler?.Invoke(AdmobEvent.onAdLoaded, instanceName);
        }

        public void removeBanner(string instanceName) => UnityEngine.Engine.Log("[admob] banner " + instanceName + " removed");

        public bool isInterstitialReady() => interstitialReady;

        public void loadInterstitial()
        {
            interstitialReady = true;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, string.Empty);
        }

        public void showInterstitial()
        {
            if (!interstitialReady) return;
            interstitialReady = false;
            UnityEngine.Engine.Log("[admob] interstitial shown");
        }

        /// <summary>Forgets the handlers of a finished run (the plug-in lives as long as the app).</summary>
        public static void Reset() => instance = null;
    }
}
