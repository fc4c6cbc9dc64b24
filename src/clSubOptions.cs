/*
 * Drives the settings screen. Start fills the localized labels, the sound and night-mode icons,
 * the purchase buttons and the reward-video button from the profile, sound and purchase managers.
 * Button presses arrive as notifications registered in RegisterObservers, each handled by a public
 * method of the same name. Each handler changes a profile setting and refreshes the matching
 * visuals, or starts a purchase, restore or video-ad flow; the flows that need a network first
 * pass clSubMain.VerifyInternetWithFeedbackPopup. The reward video runs as a chain of
 * notifications: the request shows a wait popup, the ad manager answers available, failed or
 * complete, and completion opens a reward spinner whose close stores a new target time. Debug
 * handlers edit profile data directly.
 */
using UnityEngine;

public class clSubOptions : clSubMenu
{

    [Header("Pivots")]
    public clMenuPositionComponent pPivotBottom;
    public clMenuPositionComponent pPivotTop;
    public clMenuPositionComponent pPivotLeft;
    public clMenuPositionComponent pPivotRight;

    [Header("Localizations")]
    public TextMesh txtCopyright;
    public TextMesh txtGetGems;
    public TextMesh txtGetGemsFree;
    public TextMesh txtNoAds;
    public TextMesh txtDoubleCoins;
    public TextMesh txtLocRestorePurchases;
    public TextMesh txtLocLanguageButton;
    public TextMesh txtLocTitle;

    [Header("Buttons")]
    public GameObject btnNoAds;
    public GameObject btnCoinsX2;

    [Header("Button Components")]
    public clMenuTouchComponent btnGetGemsTouchComponent;

    [Header("Button Icons")]
    public SpriteRenderer icoNightMode;
    public SpriteRenderer icoSound;

    [Header("Button Sprites")]
    public SpriteRenderer srVideoRewardButton;

    [Header("Button Texts")]
    public TextMesh txtPriceCoinsX2;
    public TextMesh txtPriceNoAds;
    public TextMesh txtGetGemsTimer;

    [Header("Button Pivots")]
    public GameObject btnGetGemsPivotFree;
    public GameObject btnGetGemsPivotTimerLock;

    [Header("Fuses")]
    public clMenuFuse fuseGetGems;

    [Header("Sprites")]
    public Sprite[] sprSoundFx;
    public Sprite[] sprNighMode;

    public Sprite sprGreyButton;
    public Sprite sprOrangeButton;

    /// <summary>
    /// Counts Sound presses and wraps to 0 at 10; the daily reward, night mode, purchase, restore
    /// and gems handlers reset it.
    /// </summary>
    private int pCheatCount;
    /// <summary>
    /// Id of the wait popup opened by NTF_BTN_GET_GEMS, kept so that the video callbacks can
    /// dismiss that popup.
    /// </summary>
    private int videoRewardWaitPopup_ID;

    /// <summary>
    /// Gates the per-frame countdown in Update; UpdateVideoRewardState clears it.
    /// </summary>
    private bool doProcessVideoRewardTimer = false;
    /// <summary>
    /// Target time loaded from the profile; ProcessVideoRewardTimer counts down to it.
    /// </summary>
    private System.DateTime videoRewardTimer;
    
    /// <summary>
    /// Refreshes in this order: sound icon, labels, purchase buttons, reward button and night icon.
    /// The two price labels are then filled from the purchase manager by product key.
    /// </summary>
    private void Start()
    {

        pCheatCount = 0;

        txtCopyright.text = "copyright (c) 2018 calvora (v1.0.14A)";

        SetSfxState();
        UpdateMenuLanguage();
        UpdatePurchaseInterface();
        UpdateVideoRewardState();
        UpdateNightModeVisuals();

        txtPriceCoinsX2.text = clGameRefs.pIAPManager.mGetProductPrice("coinsx2");
        txtPriceNoAds.text = clGameRefs.pIAPManager.mGetProductPrice("noads");
    }

    /// <summary>
    /// Each label is picked from a per-language table by the current language index, and two labels
    /// also take a per-language scale vector. The index must therefore stay within the tables, and
    /// NTF_BTN_LANGUAGE keeps it between 0 and cLANGUAGE_LAST_IDX.
    /// </summary>
    private void UpdateMenuLanguage()
    {
        txtLocRestorePurchases.text = clLocStrings.cLST_SUB_OPTIONS_BTN_RESTORE_PURCHASES[clGameData.pLocalization.pLanguageIdx];
        txtLocLanguageButton.text = clLocStrings.cLST_COUNTRY[clGameData.pLocalization.pLanguageIdx];

        txtGetGems.text = clLocStrings.cLST_SUB_OPTIONS_GET_GEMS[clGameData.pLocalization.pLanguageIdx];
        txtGetGems.gameObject.transform.localScale = clLocStrings.cLVEC_SUB_OPTIONS_GET_GEMS[clGameData.pLocalization.pLanguageIdx];

        txtGetGemsFree.text = clLocStrings.cLST_SUB_OPTIONS_FREE[clGameData.pLocalization.pLanguageIdx];

        txtNoAds.text = clLocStrings.cLST_SUB_OPTIONS_NO_ADS[clGameData.pLocalization.pLanguageIdx];

        txtDoubleCoins.text = clLocStrings.cLST_SUB_OPTIONS_DOUBLE_COINS[clGameData.pLocalization.pLanguageIdx];
        txtDoubleCoins.gameObject.transform.localScale = clLocStrings.cLVEC_SUB_OPTIONS_DOUBLE_COINS[clGameData.pLocalization.pLanguageIdx];

        txtLocTitle.text = clLocStrings.cLST_SUB_OPTIONS_SETTINGS_TITLE[clGameData.pLocalization.pLanguageIdx];
    }

    /// <summary>
    /// Uses sprite 0 when the sound manager reports sound on and sprite 1 when it is off.
    /// </summary>
    public void SetSfxState()
    {
        bool loc_soundIsOn;

        loc_soundIsOn = clGameRefs.pSoundManager.mGetSoundCapabilities();

        icoSound.sprite = sprSoundFx[loc_soundIsOn ? 0 : 1];
    }
    
    /// <summary>
    /// Enables both the sound and music capabilities and refreshes the icon. It then plays a tap
    /// click if sound reports on, or stops any sound and music if it does not.
    /// </summary>
    private void mChangeAudioSetting()
    {

        clGameRefs.pSoundManager.mSetSoundCapabilities(true);
        clGameRefs.pSoundManager.mSetMusicCapabilities(true);

        this.SetSfxState();

        if (clGameRefs.pSoundManager.mGetSoundCapabilities()) {
            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);
        } else {
            clGameRefs.pSoundManager.mStopSound();
            clGameRefs.pSoundManager.mStopMusic();
        }
    }
    
    private void Update() {

        if (doProcessVideoRewardTimer) {
            ProcessVideoRewardTimer();
        }
    }

    #region Springs

    /// <summary>
    /// Staggered entry delays in seconds: bottom at once, top at 0.1, left and right at 0.3. The
    /// exit in SpringOutComponents moves all four at once.
    /// </summary>
    override public void SpringInComponents()
    {
        pPivotTop.SpringToShowingPosition(0.1f);
        pPivotBottom.SpringToShowingPosition(0f);
        pPivotLeft.SpringToShowingPosition(0.3f);
        pPivotRight.SpringToShowingPosition(0.3f);
    }

    override public void SpringOutComponents()
    {
        pPivotTop.SpringToHiddenPosition(0f);
        pPivotBottom.SpringToHiddenPosition(0f);
        pPivotLeft.SpringToHiddenPosition(0f);
        pPivotRight.SpringToHiddenPosition(0f);
    }

    #endregion

    /// <summary>
    /// Each name matches a public method on this class, including the ad manager's three video
    /// callbacks, which NTF_BTN_GET_GEMS passes by name. UnRegisterObservers removes the same
    /// names.
    /// </summary>
    public override void RegisterObservers()
    {
        base.RegisterObservers();
       
        clNotificationCenter.AddObserver(this, "NTF_BACK_BTN_PRESSED");
        clNotificationCenter.AddObserver(this, "NTF_BTN_LANGUAGE");
        clNotificationCenter.AddObserver(this, "NTF_BTN_SOUND");
        clNotificationCenter.AddObserver(this, "NTF_BTN_TUTORIAL");

        clNotificationCenter.AddObserver(this, "NTF_BTN_DAILY_REWARD");

        clNotificationCenter.AddObserver(this, "NTF_BTN_NIGHTMODE");
        clNotificationCenter.AddObserver(this, "NTF_BTN_NO_ADS");
        clNotificationCenter.AddObserver(this, "NTF_BTN_RESTORE_IAP");
        clNotificationCenter.AddObserver(this, "NTF_BTN_COINS_X2");
        clNotificationCenter.AddObserver(this, "NTF_BTN_GET_GEMS");

        clNotificationCenter.AddObserver(this, "NTF_OPTIONS_INCENTIVISED_REWARD_COMPLETE");
        clNotificationCenter.AddObserver(this, "NTF_OPTIONS_INCENTIVISED_VIDEO_AVAILABLE");
        clNotificationCenter.AddObserver(this, "NTF_OPTIONS_INCENTIVISED_VIDEO_FAILED");
        clNotificationCenter.AddObserver(this, "NTF_OPTIONS_REEVALUATE_VIDEO_REWARD");

        clNotificationCenter.AddObserver(this, "NTF_BTN_SLOWDOWN");
        clNotificationCenter.AddObserver(this, "NTF_BTN_SPIRALTOWER");


        clNotificationCenter.AddObserver(this, "NTF_DBG_HEYZAP");
        clNotificationCenter.AddObserver(this, "NTF_DBG_PLUS100GEMS");
        clNotificationCenter.AddObserver(this, "NTF_DBG_PLUS100JUMPS");
        clNotificationCenter.AddObserver(this, "NTF_DBG_SKIPUNLOCK_MISSION");
        clNotificationCenter.AddObserver(this, "NTF_DBG_SKIPUNLOCK_BALLS");
    }

    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();

        clNotificationCenter.RemoveObserver(this, "NTF_BACK_BTN_PRESSED");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_LANGUAGE");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_SOUND");        
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_TUTORIAL");

        clNotificationCenter.RemoveObserver(this, "NTF_BTN_DAILY_REWARD");

        clNotificationCenter.RemoveObserver(this, "NTF_BTN_NIGHTMODE");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_NO_ADS");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_RESTORE_IAP");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_COINS_X2");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_GET_GEMS");

        clNotificationCenter.RemoveObserver(this, "NTF_OPTIONS_INCENTIVISED_REWARD_COMPLETE");
        clNotificationCenter.RemoveObserver(this, "NTF_OPTIONS_INCENTIVISED_VIDEO_AVAILABLE");
        clNotificationCenter.RemoveObserver(this, "NTF_OPTIONS_INCENTIVISED_VIDEO_FAILED");
        clNotificationCenter.RemoveObserver(this, "NTF_OPTIONS_REEVALUATE_VIDEO_REWARD");

        clNotificationCenter.RemoveObserver(this, "NTF_BTN_SLOWDOWN");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_SPIRALTOWER");

        clNotificationCenter.RemoveObserver(this, "NTF_DBG_HEYZAP");
        clNotificationCenter.RemoveObserver(this, "NTF_DBG_PLUS100GEMS");
        clNotificationCenter.RemoveObserver(this, "NTF_DBG_PLUS100JUMPS");
        clNotificationCenter.RemoveObserver(this, "NTF_DBG_SKIPUNLOCK_MISSION");

        clNotificationCenter.RemoveObserver(this, "NTF_DBG_SKIPUNLOCK_BALLS");
    }

    /// <summary>
    /// Opens an external store page through the system URL handler.
    /// </summary>
    public void NTF_BTN_SLOWDOWN() {
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.telbetor.slowdown");
    }

    public void NTF_BTN_SPIRALTOWER() {
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.telbetor.spiraltower");
    }

    public void NTF_BTN_INSTAGRAM()
    {
        clIOSTools.mCallInstagram();
    }

    /// <summary>
    /// Opens the daily reward popup on demand, the same request that clSubMain makes at Start.
    /// </summary>
    public void NTF_BTN_DAILY_REWARD()
    {
        pCheatCount = 0;

        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_DAILY_REWARD, string.Empty, string.Empty, string.Empty, false, 0f, true);
    }

    /// <summary>
    /// Flips the stored night mode flag and redraws the icon from the new value.
    /// </summary>
    public void NTF_BTN_NIGHTMODE()
    {
        pCheatCount = 0;

        bool nightMode = clGameRefs.pProfileManager.mGetNightMode();
        clGameRefs.pProfileManager.mSetNightMode(!nightMode);

        UpdateNightModeVisuals ();
    }

    /// <summary>
    /// Sprite 0 shows when night mode is on, sprite 1 when it is off.
    /// </summary>
    public void UpdateNightModeVisuals () {
        bool nightMode = clGameRefs.pProfileManager.mGetNightMode();

        if (nightMode) {
            icoNightMode.sprite = this.sprNighMode [0];
        } else {
            icoNightMode.sprite = this.sprNighMode [1];
        }
    }

    /// <summary>
    /// Back returns to the main menu through the menu manager singleton.
    /// </summary>
    public void NTF_BACK_BTN_PRESSED()
    {
        clMenuManager.GetInstance().RequestMenuIndex(clMenuManager.SUB_IDX_MAIN_MENU);
    }

    /// <summary>
    /// Cycles the language index and wraps past cLANGUAGE_LAST_IDX to 0. For example, if the last
    /// index were 3, a press at 3 gives 4, which wraps to 0. The choice is stored in prefs before
    /// this screen's labels are redrawn.
    /// </summary>
    public void NTF_BTN_LANGUAGE()
    {
        clGameData.pLocalization.pLanguageIdx++;

        if (clGameData.pLocalization.pLanguageIdx > clGameData.cLANGUAGE_LAST_IDX) {
            clGameData.pLocalization.pLanguageIdx = 0;
        }

        clGameRefs.pProfileManager.mSetPrefsLanguage(clGameData.pLocalization.pLanguageIdx);

        UpdateMenuLanguage();
    }

    /// <summary>
    /// Counts this press in pCheatCount, wrapping from 10 back to 0, then applies the audio change.
    /// </summary>
    public void NTF_BTN_SOUND()
    {

        pCheatCount++;
        if (pCheatCount >= 10) {
            pCheatCount = 0;
        }

        this.mChangeAudioSetting();
    }

    /// <summary>
    /// Stores and saves the tutorial flag, then starts play directly in tutorial mode; in that mode
    /// clSubMain.EvaluateTryNewBallAsk declines to raise its offer.
    /// </summary>
    public void NTF_BTN_TUTORIAL()
    {
        clGameRefs.pProfileManager.mSetTutorial(true);
        clGameRefs.pProfileManager.mSaveData();

        clEngine.tutorialModeActive = true;
        clGameRefs.pGameManager.mMenuPlay();
    }

    /// <summary>
    /// Purchases are gated on connectivity, and the result returns asynchronously through
    /// mBuyProductCallback.
    /// </summary>
    public void NTF_BTN_COINS_X2()
    {
        pCheatCount = 0;

        if (!clSubMain.VerifyInternetWithFeedbackPopup ()) {
            return;
        }

        this.mBuyProduct(clIAPManager.cPRODUCT_COINSX2);
    }

    public void NTF_BTN_NO_ADS()
    {
        pCheatCount = 0;

        if (!clSubMain.VerifyInternetWithFeedbackPopup ()) {
            return;
        }

        this.mBuyProduct(clIAPManager.cPRODUCT_NOADS);
    }

    /// <summary>
    /// Restore reports through mRestorePurchasesCallback, which shows its own alert on success.
    /// </summary>
    public void NTF_BTN_RESTORE_IAP()
    {
        pCheatCount = 0;

        if (!clSubMain.VerifyInternetWithFeedbackPopup ()) {
            return;
        }

        clGameRefs.pIAPManager.mRestoreTransactions(mRestorePurchasesCallback);
    }

    private void mBuyProduct(string aProduct)
    {
        clGameRefs.pIAPManager.mPurchaseProduct(aProduct, mBuyProductCallback);
    }

    /// <summary>
    /// Result 1 hides the buttons for products now owned, and result 2 shows the localized
    /// transaction-failed popup; any other code is ignored.
    /// </summary>
    private void mBuyProductCallback(int aResult, string aProduct)
    {

        switch (aResult)
        {
            case 1:
                this.UpdatePurchaseInterface();
                break;
            case 2:
                clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_TRANSACTION_FAILED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
                break;
        }
    }

    /// <summary>
    /// Uses the same codes as the purchase callback, but success also shows a localized alert that
    /// the transactions were restored.
    /// </summary>
    private void mRestorePurchasesCallback(int aResult, string aProduct)
    {

        switch (aResult)
        {
            case 1:
                this.UpdatePurchaseInterface();
                clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_ALERT[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_TRANSACTIONS_HAVE_BEEN_RESTORED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
                break;
            case 2:
                clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_TRANSACTION_FAILED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
                break;
        }
    }

    /// <summary>
    /// Only hides the no-ads and double-coins buttons once the profile reports them owned; nothing
    /// here shows them again.
    /// </summary>
    public void UpdatePurchaseInterface()
    {
        if (clGameRefs.pProfileManager.mGetNoAds())
        {
            btnNoAds.gameObject.SetActive(false);
        }

        if (clGameRefs.pProfileManager.mGetCoinsX2())
        {
            btnCoinsX2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Dismisses the popup whose id NTF_BTN_GET_GEMS stored.
    /// </summary>
    public void KillVideoRewardPopup() {
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(this.videoRewardWaitPopup_ID, false);
    }

    #region Video Reward Methods

    /// <summary>
    /// Starts the reward video flow. A spinner popup with no buttons covers the wait and its id is
    /// kept; the ad manager is then asked for a video and answers with one of the three
    /// notification names given.
    /// </summary>
    public void NTF_BTN_GET_GEMS() {
        pCheatCount = 0;

        if (!clSubMain.VerifyInternetWithFeedbackPopup ()) {
            return;
        }

        videoRewardWaitPopup_ID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons (clPopupManager.POPUP_ID_NO_BUTTONS_SPINNER, clLocStrings.cLST_POPUP_TITLE_FREE_STARS [clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_WAIT [clGameData.pLocalization.pLanguageIdx], string.Empty, false, 0, true);
        clGameRefs.pAdManager.mRequestVideo ("NTF_OPTIONS_INCENTIVISED_VIDEO_AVAILABLE", "NTF_OPTIONS_INCENTIVISED_REWARD_COMPLETE", "NTF_OPTIONS_INCENTIVISED_VIDEO_FAILED");
    }

    /// <summary>
    /// The wait popup is closed first. A video is shown only if the ad manager still reports one
    /// loaded; otherwise a try-later popup replaces the spinner.
    /// </summary>
    public void NTF_OPTIONS_INCENTIVISED_VIDEO_AVAILABLE() {
        KillVideoRewardPopup ();
        if (clGameRefs.pAdManager.mIsVideoLoaded ()) {
            clGameRefs.pAdManager.mShowVideo ();
        } else {
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK (clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_OOPS [clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER [clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK [clGameData.pLocalization.pLanguageIdx], string.Empty, true);
        }
    }

    /// <summary>
    /// Closes the wait popup and shows the same try-later message as an unloaded video.
    /// </summary>
    public void NTF_OPTIONS_INCENTIVISED_VIDEO_FAILED() {
        KillVideoRewardPopup ();
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK (clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_OOPS [clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER [clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK [clGameData.pLocalization.pLanguageIdx], string.Empty, true);
    }

    /// <summary>
    /// Sets the spinner class's notificationAfterPopupClose before the reward spinner opens, so
    /// that closing it routes to NTF_OPTIONS_REEVALUATE_VIDEO_REWARD, which is registered above.
    /// </summary>
    public void NTF_OPTIONS_INCENTIVISED_REWARD_COMPLETE() {
        clPopupSpinner.notificationAfterPopupClose = "NTF_OPTIONS_REEVALUATE_VIDEO_REWARD";
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_REWARD_SPINNER, string.Empty, string.Empty, string.Empty, false, 0f, true);
    }

    /// <summary>
    /// Stores a target time one minute from now in the profile, saves it and refreshes the button.
    /// </summary>
    public void NTF_OPTIONS_REEVALUATE_VIDEO_REWARD() {

        System.DateTime add_time;

        add_time = System.DateTime.Now.AddMinutes (1);

        clGameRefs.pProfileManager.mSetVideoRewardTargetTime(add_time);
        clGameRefs.pProfileManager.mSaveData();

        this.UpdateVideoRewardState();
    }

    /// <summary>
    /// Loads the stored target time, then puts the button in its available state: free pivot shown,
    /// timer pivot hidden, orange sprite, touch enabled, fuse running and the per-frame countdown
    /// off.
    /// </summary>
    public void UpdateVideoRewardState()
    {
        videoRewardTimer = clGameRefs.pProfileManager.mGetVideoRewardTargetTime();

        btnGetGemsPivotFree.SetActive (true);
        btnGetGemsPivotTimerLock.SetActive (false);

        this.srVideoRewardButton.sprite = sprOrangeButton;

        this.doProcessVideoRewardTimer = false;
        btnGetGemsTouchComponent.SetInputEnabled(true);
        fuseGetGems.SetPause (false);
        return;
    }
    /// <summary>
    /// Remaining time is the target minus now, and once it is negative the button returns to its
    /// available state. Otherwise the label shows the minute and second components as mm:ss; for
    /// example, 75 s left gives 01:15, and with an hour or more the hours are not shown.
    /// </summary>
    public void ProcessVideoRewardTimer() {
        System.TimeSpan remainingSpan;
        System.DateTime nowDate;

        nowDate = System.DateTime.Now;
        remainingSpan = this.videoRewardTimer.Subtract (nowDate);

        if (remainingSpan.TotalSeconds < 0) {
            this.UpdateVideoRewardState ();
        } else {

            txtGetGemsTimer.text = remainingSpan.Minutes.ToString ("00") + ":" + remainingSpan.Seconds.ToString ("00");

        }
    }
    #endregion
   
    /// <summary>
    /// Debug: opens the ad manager's test suite.
    /// </summary>
    public void NTF_DBG_HEYZAP()
    {
        clGameRefs.pAdManager.mShowTestSuite();
    }

    /// <summary>
    /// Debug grants write straight to the profile and save at once, with no purchase or popup.
    /// </summary>
    public void NTF_DBG_PLUS100GEMS()
    {
        clGameRefs.pProfileManager.mAddShopTokens(100);
        clGameRefs.pProfileManager.mSaveData();
    }

    public void NTF_DBG_PLUS100JUMPS()
    {
        clGameRefs.pProfileManager.mAddShopJumpPoints(100);
        clGameRefs.pProfileManager.mSaveData();
    }
    
    /// <summary>
    /// Advances the mission system first, then unlocks whichever mission is current after the move.
    /// </summary>
    public void NTF_DBG_SKIPUNLOCK_MISSION()
    {
        clMissionSystem.GetInstance().MoveToNextMission(true);
        clMissionSystem.UnlockCurrentMission();
    }

    /// <summary>
    /// Marks shop purchase states 0 through 105 as bought, then saves once after the loop.
    /// </summary>
    public void NTF_DBG_SKIPUNLOCK_BALLS()
    {
        int outCount = 106;

        for (int i = 0; i < outCount; i++)
        {
            clGameRefs.pProfileManager.mSetShopPurchaseState(i, true);
        }

        clGameRefs.pProfileManager.mSaveData();
    }
}
