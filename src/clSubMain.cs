/*
 * Runs the main menu screen. Start recolors the shared steps material, plays the intro sound and
 * menu music, and then either requests the daily reward popup or, when a ball can be bought,
 * schedules a one-off shop highlight. Update fires that highlight 0.8 s later unless a button
 * press has set willExit. Pressing Play may first raise a try-new-ball offer, paced by static
 * counters that outlive the instance; the offer's answer comes back as a notification, and that
 * handler starts play. Other button notifications open the shop, settings, leaderboard, rating
 * page or an external social page, and the spring overrides slide the pivots in and out.
 */
using UnityEngine;

public class clSubMain : clSubMenu
{

    /// <summary>
    /// Successive thresholds of Play presses before a try-ball offer, with the last one repeating.
    /// Traced through EvaluateTryNewBallAsk, the offer fires on the 4th press, then after 8 more,
    /// then on every 10th press after that.
    /// </summary>
    public static int[] cTRY_NEW_BALL_PROMPT_TARGET_COUNT = {4,8,10};

    [Header("Pivots")]
    public clMenuPositionComponent pMainPivot;
    public clMenuPositionComponent pPlayBtnPivot;
    public clMenuPositionComponent pTopPivot;
    public clMenuPositionComponent pTopLeftPivot;
    public clMenuPositionComponent pTowerPivot;

    [Header("Scalers")]
    public clMenuScaler shopScaler;

    [Header("Materials")]
    public Material stepsDefaultMaterial;

    [Header("Missions")]
    public clMissionInterface missionInterface;

    /// <summary>
    /// Static, so the press count and threshold index carry over to a new clSubMain instance; only
    /// EvaluateTryNewBallAsk advances them, and DelayTryNewBallCounter lowers the count.
    /// </summary>
    private static int tryNewBallOfferCount = 0;
    private static int tryNewBallCountTargetIndex = 0;
    private bool ballAvailableToUnlock = false;
    private float pingElapsedTime = 0.0f;
    public static bool hasDonePingSoundThisInstance = false;
    private bool doPingSound = false;
    /// <summary>
    /// Set once a try-ball offer has hidden the pivots, so later SpringOutComponents calls on this
    /// instance return early.
    /// </summary>
    private bool bypassSpringOutComponents = false;
    /// <summary>
    /// Set by the buttons that leave this menu; it stops Update from firing the delayed highlight
    /// during the exit.
    /// </summary>
    private bool willExit = false;

    public void SetStepsDefaultColor()
    {
        stepsDefaultMaterial.color = clMaestro.cCOLOR_S_0;
        stepsDefaultMaterial.SetColor ("_EmissionColor", clMaestro.cCOLOR_S_1);
    }

    private void Start()
    {
        SetStepsDefaultColor();

        if (pMainPivot == null) {
            Debug.Log ("ERROR: Main Pivot is null");
        }

        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_INTRO);

        clSubGameOver.PlayMusicMenu ();

        // The daily reward popup takes precedence: when it fires, the shop highlight is not
        // scheduled and ballAvailableToUnlock stays false for this visit.
        if (clPopupDailyReward.ShouldFireDailyRewardPopup ()) {
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons (clPopupManager.POPUP_ID_DAILY_REWARD, string.Empty, string.Empty, string.Empty, false, 0f, true);
        } else {
            if (VerifyBallsCanBePurchasedNow ()) {
                ballAvailableToUnlock = true;
                doPingSound = true;
                pingElapsedTime = 0f;
            }
        }

        if (doPingSound) {
            hasDonePingSoundThisInstance = true;
        } else {
            hasDonePingSoundThisInstance = false;
        }

    }

    private void Update () {
        if (doPingSound && !willExit) {
            // Start sets pingElapsedTime to 0, so the delay runs from the first frame. Once it
            // passes 0.8 s, doPingSound is cleared, so the particle, the shop scale-in and the
            // ping sound play exactly once.
            if (pingElapsedTime >= 0f) {
                pingElapsedTime += Time.deltaTime;
                if (pingElapsedTime > 0.8f) {
                    doPingSound = false;
                    mFireParticle ("MenuRewardCollect", new Vector3 (0f, 0.009f, 0f), shopScaler.gameObject.transform);
                    shopScaler.ScaleIn (false);

                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_MENU_PING);
                }
            }
        }
    }
        
    public bool VerifyBallsCanBePurchasedNow () {

        bool b0 = clGameRefs.pProfileManager.mGetProductsAvailableForPurchase (0);
        bool b1 = clGameRefs.pProfileManager.mGetProductsAvailableForPurchase (2);

        return (b0  ||  b1);
    }

    /// <summary>
    /// Called on each Play press. It returns true only when the offer popup was requested, and then
    /// the caller must not start play itself; in tutorial mode no press is counted. On reaching a
    /// threshold, the count resets and the index advances before a product is picked, so if no
    /// product comes back (0) that chance is used up and counting starts over.
    /// </summary>
    public bool EvaluateTryNewBallAsk() {

        if (clEngine.tutorialModeActive) {
            return false;
        }

        tryNewBallOfferCount++;
        if (tryNewBallOfferCount < cTRY_NEW_BALL_PROMPT_TARGET_COUNT[tryNewBallCountTargetIndex]) {
            return false;
        }
        if (tryNewBallCountTargetIndex + 1 < cTRY_NEW_BALL_PROMPT_TARGET_COUNT.Length) {
            tryNewBallCountTargetIndex++;
        }
        tryNewBallOfferCount = 0;

        int productToBuy = clGameRefs.pProfileManager.mGetRandomProductForPurchase (0, true);
        if (productToBuy == 0) {
            return false;
        }

        // The popup and the result handler both read the product through this static, so it must
        // be set before the popup is requested.
        clPopupTryNewBallAsk.BallToBeShowcasedIndex = productToBuy;
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupYesNo(clPopupManager.POPUP_ID_TRY_NEW_BALL_ASK, string.Empty, string.Empty, string.Empty, string.Empty,"NTF_SUB_MAIN_TRY_NEW_BALL_ASK_RESULT", false);

        // Hide the pivots now, then set the bypass so that further hide requests on this instance
        // do nothing.
        SpringOutComponents ();
        bypassSpringOutComponents = true;

        return true;
    }

    /// <summary>
    /// Handles the offer popup's answer: button A starts play in try-ball mode with the showcased
    /// product, button B starts normal play, and any other result leaves the menu as it is.
    /// </summary>
    public void NTF_SUB_MAIN_TRY_NEW_BALL_ASK_RESULT (clNotification n) {
        switch ((int) n.pData ["result"]) {
        case clPopupManager.RESULT_BTN_A: {

                clEngine.tryNewBallModeActive = true;
                clEngine.tryNewBallModeProductID = clPopupTryNewBallAsk.BallToBeShowcasedIndex;
                clGameRefs.pGameManager.mMenuPlay ();

            }
            break;
        case clPopupManager.RESULT_BTN_B: {


                clGameRefs.pGameManager.mMenuPlay ();

            }
            break;
        }
    }

    public override void SpringInComponents()
    {
        pTowerPivot.SpringToShowingPosition (0.2f);
        pPlayBtnPivot.SpringToShowingPosition (0.3f);
        pMainPivot.SpringToShowingPosition (0.4f);
        pTopPivot.SpringToShowingPosition (0f);
        pTopLeftPivot.SpringToShowingPosition (0.4f);
        missionInterface.SpringIn ();
    }

    public override void SpringOutComponents()
    {
        if (bypassSpringOutComponents) {
            return;
        }

        pMainPivot.SpringToHiddenPosition (0.1f);
        pPlayBtnPivot.SpringToHiddenPosition (0f);
        pTopPivot.SpringToHiddenPosition (0.1f);
        pTopLeftPivot.SpringToHiddenPosition (0f);
        pTowerPivot.SpringToHiddenPosition (0.1f);
        missionInterface.SpringOut ();
    }
    
    public override void RegisterObservers()
    {
        base.RegisterObservers();

        clNotificationCenter.AddObserver(this, "NTF_SUB_MAIN_TRY_NEW_BALL_ASK_RESULT");

        clNotificationCenter.AddObserver(this, "NTF_BTN_PLAY");
        clNotificationCenter.AddObserver(this, "NTF_BTN_LIKE");
        clNotificationCenter.AddObserver(this, "NTF_BTN_SETTINGS");
        clNotificationCenter.AddObserver(this, "NTF_BTN_RATE_APP");
        clNotificationCenter.AddObserver(this, "NTF_BTN_SHOP");
        clNotificationCenter.AddObserver(this, "NTF_BTN_GAME_CENTER");
    }

    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();

        clNotificationCenter.RemoveObserver(this, "NTF_SUB_MAIN_TRY_NEW_BALL_ASK_RESULT");

        clNotificationCenter.RemoveObserver(this, "NTF_BTN_PLAY");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_LIKE");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_SETTINGS");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_RATE_APP");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_SHOP");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_GAME_CENTER");
    }

    public void NTF_BTN_GAME_CENTER()
    {
        clGameCenterWrapper.pInstance.mShowLeaderboard();
        return;
    }

    /// <summary>
    /// willExit is set first so the shop highlight cannot fire. If no offer was raised, play starts
    /// here; otherwise the popup's result handler starts it.
    /// </summary>
    public void NTF_BTN_PLAY()
    {

        willExit = true;
        if (!EvaluateTryNewBallAsk ()) {
            clGameRefs.pGameManager.mMenuPlay ();
        }
    }

    public void NTF_BTN_RATE_APP()
    {
        ExecuteRateApp ();
    }

    public void NTF_BTN_SHOP()
    {
        willExit = true;

        if (ballAvailableToUnlock) {
            clSubShop.seekBallToUnlock = true;
        }

        clGameRefs.pMenuManager.pScript.RequestMenuIndex(clMenuManager.SUB_IDX_SHOP);
    }

    public void NTF_BTN_SETTINGS()
    {
        willExit = true;
        clGameRefs.pMenuManager.pScript.RequestMenuIndex(clMenuManager.SUB_IDX_OPTIONS);
    }

    public void NTF_BTN_LIKE()
    {

        if (!VerifyInternetWithFeedbackPopup ()) {
            return;
        }

        int social_id = clSubShop.GetSocialProductID (0);
        if (!clGameRefs.pProfileManager.mGetShopPurchaseState (social_id)) {
            clSubShop.SilentUnlockProductByID (social_id);
        }
        clAndroidTools.mCallFacebook ();
    }

    public static void ExecuteRateApp () {
        Application.OpenURL ("market://details?id=com.telbetor.bendyroad");
        clGameRefs.pProfileManager.mSetRate (1);
    }

    /// <summary>
    /// Loads the prefab at Particles/PAR_ plus the given name from Resources, then names it,
    /// parents it and places it at aPosition in the parent's local space. An empty name does
    /// nothing, and a load that yields no GameObject skips the setup.
    /// </summary>
    protected void mFireParticle(string aParticle, Vector3 aPosition, Transform theParent)
    {
        if (aParticle.Length > 0)
        {
            string loc_particle = "Particles/PAR_" + aParticle;
            GameObject obj = Instantiate(Resources.Load(loc_particle)) as GameObject;
            if (obj != null)
            {
                obj.name = aParticle;
                obj.transform.parent = theParent;
                obj.transform.localPosition = aPosition;
            }
        }
    }

    /// <summary>
    /// Connectivity gate shared with the options menu: without a connection it requests a localized
    /// error popup and returns false, and the caller just returns.
    /// </summary>
    public static bool VerifyInternetWithFeedbackPopup () {
        if (!clAndroidTools.mIsConnected ()) {
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_NO_INTERNET[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Pushes the next offer back by one press, never below zero. For example, with the count at 3
    /// and a threshold of 4, one call means two more presses are needed.
    /// </summary>
    public static void DelayTryNewBallCounter () {
        if (tryNewBallOfferCount > 0) {
            tryNewBallOfferCount--;
        }
    }

}
