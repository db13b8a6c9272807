// Stand-in for the Heyzap ad service (an ad service is not rebuilt). A fetch loads an ad once the
// service has started; Show plays a loaded ad at once, tells its display listener the states the
// game tests, and unloads it. Shown ads, banners and the test suite are recorded for the host.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        internal static bool started;

        public static void Start(string publisherId, int options)
        {
            started = true;
            Host.Record("ad", "started");
        }

        internal static void Forget()
        {
            started = false;
            HZInterstitialAd.Forget();
            HZIncentivizedAd.Forget();
        }

        public static void ShowMediationTestSuite() { Host.Record("ad", "mediation test suite"); }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener _listener;
        static bool _loaded;

        internal static void Forget() { _loaded = false; }
        public static void SetDisplayListener(AdDisplayListener listener) { _listener = listener; }
        public static void Fetch() { _loaded = HeyzapAds.started; }
        public static bool IsAvailable() { return _loaded; }

        public static void Show()
        {
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            Host.Record("ad", "interstitial shown");
            _listener("show", "default");
            _listener("hide", "default");
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener _listener;
        static bool _loaded;

        internal static void Forget() { _loaded = false; }
        public static void SetDisplayListener(AdDisplayListener listener) { _listener = listener; }
        public static void Fetch() { _loaded = HeyzapAds.started; }
        public static bool IsAvailable() { return _loaded; }

        /// <summary>The player watches the whole video.</summary>
        public static void Show()
        {
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            Host.Record("ad", "rewarded video shown");
            _listener("show", "default");
            _listener("incentivized_result_complete", "default");
            _listener("hide", "default");
        }
    }

    public class HZBannerShowOptions { }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) { Host.Record("ad", "banner shown"); }
        public static void Destroy() { Host.Record("ad", "banner destroyed"); }
    }
}
