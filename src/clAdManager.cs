/*
 * Drives the game's banner, interstitial and rewarded video ads through the Heyzap SDK. Awake
 * starts the SDK and registers one display listener per ad kind. Those listeners run when the SDK
 * reports events and update shared state: the banner result, the request flags, the counters and
 * the interstitial safeguard. Game code calls mAvaliate at each round end; it counts rounds and
 * fetches an interstitial on every third. mShowInterstitial then shows the interstitial, and its
 * listener calls mShowGameResults when the ad hides or fails. If focus is lost after a show and no
 * hide arrives within three seconds, Update calls mShowGameResults itself.
 */
using UnityEngine;

public class clAdManager : MonoBehaviour
{
    private const bool cENABLED = true;

    private enum enResult { Null, Loaded, Error };

    private const int cREQUEST_COUNT_BANNER     = 1;
    private const int cREQUEST_COUNT_VIDEO      = 2;
    /// <summary>
    /// Number of counted mAvaliate calls before an interstitial is fetched.
    /// </summary>
    private const int cREQUEST_COUNT_INTER      = 3;

    public const int cREQUEST_COUNT_SQUARE      = 5;
    private const int cFETCH_COUNT_SQUARE       = 4;
    
	void Awake()
	{
        // Awake runs before Start, so the SDK is started and every listener is registered before
        // Start makes the first banner request.
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 1);
        pShowOptions = new Heyzap.HZBannerShowOptions();
        pShowOptions.Position = "bottom";
        mAddListenerBanner();
        mAddListenerInterstitial();
        mAddListenerIncentivized();
    }

    void Start()
	{
        mRequestBanner();
        // pCanShow starts false, so until Start has run no interstitial is shown and the listener
        // skips mShowGameResults.
        pCanShow = true;
    }
    
    /// <summary>
    /// Set only by the banner listener and reset by mHideBanner. While it is Loaded, mShowBanner
    /// makes no SDK call.
    /// </summary>
    enResult pBannerResult = enResult.Null;

    public struct stCounter
    {
        public int pBanner;
        public int pInterstitial;
        public int pVideo;
        public int pSquare;
    }
    /// <summary>
    /// pInterstitial counts mAvaliate calls. A completed rewarded video also resets it, so the
    /// interstitial count starts over.
    /// </summary>
    public stCounter     pCounter;
    /// <summary>
    /// Gates both showing interstitials and the listener's calls to mShowGameResults. Set by Start,
    /// mAvaliate and mCtrlShow.
    /// </summary>
    private bool         pCanShow;

    Heyzap.HZBannerShowOptions pShowOptions;

    public struct stRequest 
    { 
        public bool pBanner;
        public bool pInterstitial; 
        public bool pVideo;
    }
    public stRequest     pRequest;

    void mAddListenerBanner()
    {
        Heyzap.HZBannerAd.AdDisplayListener listener = delegate(string adState, string adTag)
        {
            // CompareOrdinal returning 0 is an exact match, the same test as the == and Equals
            // checks on the other states.
            if (0 == string.CompareOrdinal(adState,"loaded"))
            {
                pBannerResult = enResult.Loaded;
            }
            if (adState == "error")
            {
                pBannerResult = enResult.Error;
            }
            if (adState == "click")
            {
            }
        };
        
        Heyzap.HZBannerAd.SetDisplayListener(listener);
    }
    
    void mAddListenerInterstitial()
    {
        Heyzap.HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag)
        {
            if (0 == string.CompareOrdinal(adState,"show"))
            {
            }
            if (0 == string.CompareOrdinal(adState,"hide"))
            {
                // Clearing both safeguard flags on hide stops Update from later showing the
                // results a second time.
                pInterSafeGuard.pEnabled = false;
                pInterSafeGuard.pRequest = false;
                if (pCanShow)
                {
                    clGameRefs.pSoundManager.mPause(false);
                    clGameRefs.pGameManager.mShowGameResults();
                }
            }
            if (adState.Equals("click"))
            {
            }
            if (adState.Equals("failed"))
            {
                // A failed show or fetch clears the request and shows the results straight away,
                // so the round end does not wait for an ad.
                pRequest.pInterstitial = false;
                pInterSafeGuard.pEnabled = false;
                pInterSafeGuard.pRequest = false;
                if (pCanShow)
                {
                    clGameRefs.pGameManager.mShowGameResults();
                }
            }
            if (adState.Equals("available"))
            {
            }
            if (adState.Equals("fetch_failed"))
            {
                pRequest.pInterstitial = false;
                pInterSafeGuard.pEnabled = false;
                if (pCanShow)
                {
                    clGameRefs.pGameManager.mShowGameResults();
                }
            }
            // The SDK reports ad audio separately, so game sound is paused and resumed around it.
            if (adState.Equals("audio_starting"))
            { clGameRefs.pSoundManager.mPause(true); }
            if (adState.Equals("audio_finished"))
            { clGameRefs.pSoundManager.mPause(false); }
        };

        Heyzap.HZInterstitialAd.SetDisplayListener(listener);
    }

    void mAddListenerIncentivized()
    {
        Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
        {
            if (adState.Equals("show")) {
                clGameRefs.pSoundManager.mPause(true);
            }
            if (adState.Equals("hide")) {
                clGameRefs.pSoundManager.mPause(false);
            }
             if (adState.Equals("click")) {
            }
            if (adState.Equals("failed")) {
            }
            if (adState.Equals("available")) {
                // These four callbacks post the notification names stored by the latest
                // mRequestVideo call.
                mIncentivizedVideoAvailable();
            }
            if (adState.Equals("fetch_failed")) {
                mIncentivizedVideoFailed();
            }
			if (adState.Equals("incentivized_result_complete")) {
                mIncentivizedRewardComplete();
			}
			if (adState.Equals("incentivized_result_incomplete")) {
                mIncentivizedRewardIncomplete();
			}
        };

        Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
    }

    /// <summary>
    /// Returns true to suppress ads in three cases: an Android device that reports no connection, a
    /// non-mobile platform, or a profile with no-ads set.
    /// </summary>
    bool mNoAds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!clAndroidTools.mIsConnected())
            {
                return true;
            }
        }
        if (!clAuxFunctions.mIsMobile())
        {
            return true;
        }
        if (clGameRefs.pProfileManager.mGetNoAds())
        {
            return true;
        }
        return false;
    }

    #region VIDEO_AD
    public bool pEnableVideo = false;
    /// <summary>
    /// Set by mRequestVideo and posted by the incentivized listener callbacks.
    /// </summary>
    private string pNotificationVideoAvailable;
    private string pNotificationVideoCompleted;
    private string pNotificationVideoFailed;
    void mIncentivizedVideoAvailable()
    {
        clNotificationCenter.PostNotification(this, pNotificationVideoAvailable);
    }
    void mIncentivizedVideoFailed()
    {
        clNotificationCenter.PostNotification(this, pNotificationVideoFailed);
    }
    void mIncentivizedRewardComplete()
    {
        // The count restarts from 0, so the next interstitial needs three more mAvaliate calls.
        pCounter.pInterstitial = 0;
        pCounter.pVideo = 0;
        clNotificationCenter.PostNotification(this, pNotificationVideoCompleted);
    }
    void mIncentivizedRewardIncomplete()
    {
        // An incomplete view posts the same notification as a failed fetch.
        clNotificationCenter.PostNotification(this, pNotificationVideoFailed);
    }
    #endregion VIDEO_AD

    #region PUBLIC

    //BANNER
    public void mRequestBanner()
    {
        if (mNoAds())
        {
            return;
        }

        mShowBanner();
    }

    public void mShowBanner()
    {
        if (mNoAds())
        {
            return;
        }

        // Loaded means the banner is already showing, so no second show is issued.
        if (pBannerResult == enResult.Loaded)
        {
            return;
        }

        Heyzap.HZBannerAd.ShowWithOptions(pShowOptions);
    }

    public void mHideBanner()
    {
        // Reset before hiding, so the next mShowBanner call is not skipped.
        pBannerResult = enResult.Null;
        Heyzap.HZBannerAd.Hide();
    }

    //INTERSTITIAL
    public void mRequestInterstitial()
    {
        if (mNoAds())
        {
            return;
        }

        // The flag is set even when an ad is already available; in that case only the fetch is
        // skipped.
        pRequest.pInterstitial = true;

        if (!Heyzap.HZInterstitialAd.IsAvailable())
        {
            Heyzap.HZInterstitialAd.Fetch();
        }
    }

    public void mShowInterstitial()
    {
        if (mNoAds() || !pCanShow)
        {
            return;
        }
        if (Heyzap.HZInterstitialAd.IsAvailable() && pCanShow)
        {
            pRequest.pInterstitial = false;
            // Marks a show in progress so that OnApplicationFocus can arm the safeguard when the
            // ad takes focus.
            pInterSafeGuard.pRequest = true;

            Heyzap.HZInterstitialAd.Show();
        }
    }

    public bool mIsInterstitialLoaded()
    {
        return Heyzap.HZInterstitialAd.IsAvailable();
    }
    
    //VIDEO_REWARD
    public void mRequestVideo(string ntfAvailable, string ntfCompleted, string ntfFailed)
    {
        // A later call replaces these names, so notifications go to the most recent requester.
        this.pNotificationVideoAvailable = ntfAvailable;
        this.pNotificationVideoCompleted = ntfCompleted;
        this.pNotificationVideoFailed = ntfFailed;

        pRequest.pVideo = true;

        Heyzap.HZIncentivizedAd.Fetch();
    }

    public bool mIsVideoLoaded()
    {
        return Heyzap.HZIncentivizedAd.IsAvailable();
    }

    public void mShowVideo()
    {
        // If no video is available nothing happens and pRequest.pVideo stays set.
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            pRequest.pVideo = false;
            Heyzap.HZIncentivizedAd.Show();
        }
    }
    
    public void mResetSquare()
    {
        pEnableSquare = false;
        pCounter.pSquare = 0;
    }

    /// <summary>
    /// Runs at a round end. It re-enables showing, clears a pending interstitial request and
    /// re-requests the banner if it is not loaded. Then it counts toward the next interstitial.
    /// Example: with pCounter.pInterstitial at 2, this call raises it to 3, which meets
    /// cREQUEST_COUNT_INTER, so both counters reset to 0 and an interstitial is fetched. If
    /// pEnableSquare is set or ads are off, the counter keeps growing instead.
    /// </summary>
    public void mAvaliate()
    {
        Debug.Log("mAvaliate");
        pCanShow = true;
        pEnableVideo = false;
        pRequest.pInterstitial = false;

        if (pBannerResult != enResult.Loaded)
        {
            mRequestBanner();
        }

        pCounter.pInterstitial++;
        if (pCounter.pInterstitial >= cREQUEST_COUNT_INTER && !pEnableSquare && !mNoAds())
        {
            pCounter.pInterstitial = 0;
            pCounter.pVideo = 0;
            mRequestInterstitial();
        }
    }

    public void mShowTestSuite()
    {
        Heyzap.HeyzapAds.ShowMediationTestSuite();
    }

    public void mCtrlShow(bool aCanShow)
    {
        pCanShow = aCanShow;
    }

    #endregion PUBLIC

    #region UBIIMPACT
    /// <summary>
    /// While this is set, mAvaliate requests no interstitial. mResetSquare clears it.
    /// </summary>
    public bool pEnableSquare;
    public void UMSG_INTERSTITIEL_FINISH()
    {
        // If the banner is still marked Loaded, mShowBanner skips the SDK call.
        mRequestBanner();
    }

    public void UMSG_TELBETOR_SQUARE_READY()
    {
        pEnableSquare = true;
    }
    #endregion UBIIMPACT

    #region SAFEGUARD 
    /// <summary>
    /// Seconds allowed after focus is lost during an interstitial before the results are shown
    /// without a hide callback.
    /// </summary>
    private const float cINTERSTITIAL_SAFEGUARD_TIMEOUT = 3.0F;
    private struct stSafeGuard
    {
        public bool pEnabled;
        public bool pRequest;
        public float pTime;
    }
    private stSafeGuard pInterSafeGuard;

    void Update() 
    {
        // Time is counted only while the safeguard is armed. At 60 frames per second, about 180
        // frames pass before the timeout disarms it, resumes sound and shows the results.
        if (pInterSafeGuard.pEnabled)
        {
            pInterSafeGuard.pTime += Time.deltaTime;
            if (pInterSafeGuard.pTime >= cINTERSTITIAL_SAFEGUARD_TIMEOUT)
            {
                pInterSafeGuard.pEnabled = false;
                clGameRefs.pSoundManager.mPause(false);
                clGameRefs.pGameManager.mShowGameResults();
            }
        }
    }

    void OnApplicationFocus(bool focusStatus) 
    {
        // Arms the safeguard only for a focus loss after mShowInterstitial. Clearing pRequest
        // stops later focus changes from re-arming it, and the timer restarts at 0.
        if (!focusStatus && pInterSafeGuard.pRequest)
        {
            pInterSafeGuard.pRequest = false;
            pInterSafeGuard.pEnabled = true;
            pInterSafeGuard.pTime = 0;
        }
    }
    #endregion SAFEGUARD  
}
