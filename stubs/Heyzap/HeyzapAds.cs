// Stands in for the Heyzap ads SDK entry points (HeyzapAds, HZBannerShowOptions): no ad network is reached.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int flags)
        {
            Debug.Log("Heyzap: started for " + publisherId + " (flags " + flags + "), no ads are shown here");
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: mediation test suite");
        }
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    // One ad kind: its listener and whether a fetched ad is ready. Callbacks come on later frames.
    internal class HZAdSlot
    {
        private const string cTAG = "default";
        private readonly string pKind;
        private System.Action<string, string> pListener;
        private bool pAvailable;

        public HZAdSlot(string aKind) { pKind = aKind; }

        public void SetListener(System.Action<string, string> aListener) { pListener = aListener; }

        public bool IsAvailable() { return pAvailable; }

        public void Fetch()
        {
            PlayerLoop.Later(() => { pAvailable = true; Tell("available"); });
        }

        // Tells the states one frame after another, as a shown ad would.
        public void TellLater(string[] aStates, int aIndex = 0)
        {
            if (aIndex >= aStates.Length)
                return;
            PlayerLoop.Later(() =>
            {
                Tell(aStates[aIndex]);
                TellLater(aStates, aIndex + 1);
            });
        }

        public void Show(bool aRewarded)
        {
            if (!pAvailable)
            {
                TellLater(new[] { "failed" });
                return;
            }
            pAvailable = false;
            Debug.Log("Heyzap: " + pKind + " shown (stand-in, nothing on screen)");
            if (aRewarded)
                TellLater(new[] { "show", "incentivized_result_complete", "hide" });
            else
                TellLater(new[] { "show", "hide" });
        }

        private void Tell(string aState)
        {
            if (pListener != null)
                pListener(aState, cTAG);
        }
    }
}
