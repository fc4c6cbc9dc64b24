// Stands in for the Heyzap ad kinds the game uses (HZBannerAd, HZInterstitialAd, HZIncentivizedAd).
using UnityEngine;

namespace Heyzap
{
    public static class HZBannerAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        private static AdDisplayListener sListener;

        public static void SetDisplayListener(AdDisplayListener listener) { sListener = listener; }

        /// <summary>
        /// Nothing is drawn here: the listener only hears "loaded" with the tag "default" on a
        /// later frame, where the Heyzap SDK would show a banner.
        /// </summary>
        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            Debug.Log("Heyzap: banner at " + (options != null ? options.Position : "default"));
            PlayerLoop.Later(() => { if (sListener != null) sListener("loaded", "default"); });
        }

        public static void Hide()
        {
            Debug.Log("Heyzap: banner hidden");
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        private static readonly HZAdSlot sSlot = new HZAdSlot("interstitial");

        public static void SetDisplayListener(AdDisplayListener listener) { sSlot.SetListener(listener == null ? null : listener.Invoke); }
        public static bool IsAvailable() { return sSlot.IsAvailable(); }
        public static void Fetch() { sSlot.Fetch(); }
        public static void Show() { sSlot.Show(false); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        private static readonly HZAdSlot sSlot = new HZAdSlot("rewarded video");

        public static void SetDisplayListener(AdDisplayListener listener) { sSlot.SetListener(listener == null ? null : listener.Invoke); }
        public static bool IsAvailable() { return sSlot.IsAvailable(); }
        public static void Fetch() { sSlot.Fetch(); }
        public static void Show() { sSlot.Show(true); }
    }
}
