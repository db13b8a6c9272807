// Stand-in for the Heyzap ad service (an ad service is not rebuilt). A fetch loads an ad once the
// service has started; Show plays a loaded ad at once, tells its display listener the states the
// game tests, and unloads it. Shown ads, banners and the test suite are recorded for the host.
using System;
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

        public static void ShowMediationTestSuite() { Host.Record("ad", "mediation test suite"); }

        internal static void Forget()
        {
            started = false;
            HZInterstitialAd.unit.loaded = false;
            HZIncentivizedAd.unit.loaded = false;
        }
    }

    /// <summary>One kind of ad, with the states that its listener hears while one plays.</summary>
    internal sealed class AdUnit
    {
        readonly string _name;
        readonly string[] _states;

        internal bool loaded;
        internal Action<string, string> listener;

        internal AdUnit(string name, params string[] states)
        {
            _name = name;
            _states = states;
        }

        internal void Fetch() { loaded = HeyzapAds.started; }

        internal void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Host.Record("ad", _name + " shown");
            foreach (string state in _states)
            {
                listener(state, "default");
            }
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        internal static readonly AdUnit unit = new AdUnit("interstitial", "show", "hide");

        public static void SetDisplayListener(AdDisplayListener listener) { unit.listener = listener.Invoke; }
        public static void Fetch() { unit.Fetch(); }
        public static bool IsAvailable() { return unit.loaded; }
        public static void Show() { unit.Show(); }
    }

    /// <summary>The player watches a rewarded video to its end.</summary>
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        internal static readonly AdUnit unit = new AdUnit("rewarded video", "show", "incentivized_result_complete", "hide");

        public static void SetDisplayListener(AdDisplayListener listener) { unit.listener = listener.Invoke; }
        public static void Fetch() { unit.Fetch(); }
        public static bool IsAvailable() { return unit.loaded; }
        public static void Show() { unit.Show(); }
    }

    public class HZBannerShowOptions { }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) { Host.Record("ad", "banner shown"); }
        public static void Destroy() { Host.Record("ad", "banner destroyed"); }
    }
}
