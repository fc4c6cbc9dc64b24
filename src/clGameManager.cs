using UnityEngine;

public class clGameManager : MonoBehaviour
{
    //////////////////////////////////////////////
    // Members
    //////////////////////////////////////////////

    private const float cGAMEOVER_TIMEOUT_INTERSTITIAL = 12f;
    private const float cGAMEOVER_TIMEOUT_POPMSG = 2f;

    private bool pEnabled;                                                      //True: will accept input and process game loop.
    private enPrgCtrl pPrgCtrl;
    private enStartSeq pStartSeq;
    private enResetGame pResetGame;
    private enResetGame pResetTarget;
    private enMenuCtrl pMainMenu;
    private stResults pGameResults;
    private int pPopUpInterID;
    private float pDelayCounter;
    private float pDeltaTime;
    private bool pPaused;

    //////////////////////////////////////////////
    // Subroutines
    //////////////////////////////////////////////
    private void mCreateEngine ()
    {
        GameObject lSource;

        lSource = Instantiate ((GameObject)Resources.Load (clGameDefs.cPREFAB_ENGINE_NAME));
        lSource.name = clGameDefs.cPREFAB_ENGINE_NAME;

        //  Create holder and instantiate game object from prefab.
        clGameRefs.pEngine = new clGenericHolder<clEngine> ();

        //Finish assigning object.
        clGameRefs.pEngine.mAssign (ref lSource);
    }

    private void mCreateHUD ()
    {
        GameObject lSource;

        //  Instantiate game object from prefab.
        lSource = Instantiate ((GameObject)Resources.Load (clGameDefs.cPREFAB_HUD_NAME));

        //  Create holder and instantiate game object from prefab.
        clGameRefs.pHUD = new clGenericHolder<clHUD> ();

        //Finish assigning object.
        clGameRefs.pHUD.mAssign (ref lSource);
    }

    //+++++++++
    private void mCreateMainMenu ()
    {
        if (clGameRefs.pMenuManager == null)
        {
            GameObject lSource;
            lSource = GameObject.Find ("MenuManager");
          
            //Create MenuManager and events.
            clGameRefs.pMenuManager = new clGenericHolder<clMenuManager> ();
            clGameRefs.pMenuManager.mAssign (ref lSource);
            clGameRefs.pMenuManager.pScript.Initialize ();

        }
        else
        {
            //  Request to show the main menu.
            clGameRefs.pMenuManager.pScript.RequestMenuIndex (clMenuManager.SUB_IDX_MAIN_MENU);
        }

        //  Unit camera is back in normal position.
        clGameRefs.pMainCamera.pScript.DisableCamDeath ();
    }
    //+++++++++
    private void mCreateMainMenuGoShop ()
    {
        if (clGameRefs.pMenuManager == null)
        {
            GameObject lSource;
            lSource = GameObject.Find ("MenuManager");

            //Create MenuManager and events.
            clGameRefs.pMenuManager = new clGenericHolder<clMenuManager> ();
            clGameRefs.pMenuManager.mAssign (ref lSource);
            clGameRefs.pMenuManager.pScript.Initialize ();

        }
        else
        {
            //  Request to show the main menu.
            clGameRefs.pMenuManager.pScript.RequestMenuIndex (clMenuManager.SUB_IDX_SHOP);
        }
    }
    //////////
    private void mHoldersEnabled (bool aEnable)
    {
        clGameRefs.pHUD.pScript.mEnabled (aEnable);
    }

    private void mHoldersDestroy ()
    {
        if (clGameRefs.pEngine != null)
        {
            //  Destroy game object.
            UnityEngine.Object.Destroy (clGameRefs.pEngine.pObject);
            clGameRefs.pEngine = null;
        }

        if (clGameRefs.pHUD != null)
        {
            //  Destroy game object.
            UnityEngine.Object.Destroy (clGameRefs.pHUD.pObject);
            clGameRefs.pHUD = null;
        }
    }

    //+++++++++
    public void mSetPause (bool aPaused)
    {
        pPaused = aPaused;
        clGameData.pPaused = pPaused;

        Time.timeScale = (pPaused == true) ? 0.0f : 1.0f;
        clGameRefs.pSoundManager.mPause (pPaused);

        if (pPaused)
        {
            //  Go fo pause menu.
            clGameRefs.pMenuManager.pScript.RequestMenuIndex (clMenuManager.SUB_IDX_PAUSE);
        }
        else
        {
            //  Return to gameplay.
            clGameRefs.pMenuManager.pScript.RequestDisableMenuCamera ();
            clGameRefs.pMenuManager.pScript.RequestClearMenu ();
        }
    }

    private void mGameCenterPostScore ()
    {
        long scoreToReport = clGameRefs.pProfileManager.mGetScore();
        string leaderboardId = "SCORE"; 

        clGameCenterWrapper.pInstance.mReportScore (scoreToReport, leaderboardId);
    }

    //////////
    private void mInitiate ()
    {
        pDelayCounter = 0.0f;
        pStartSeq = enStartSeq.Null;
        pResetGame = enResetGame.Null;
        pMainMenu = enMenuCtrl.Null;
        pPrgCtrl = enPrgCtrl.Null;
    }
    private void mMainMenu ()
    {

        //  Start main menu fade in.
        switch (pMainMenu)
        {
            case enMenuCtrl.FadeIn:
            {
                //  Make the screen visible.
                if (!clScreenFader.mFade (-10, Color.white, 1.0f, 0.0f, 0.25f, true))
                {
                    pMainMenu = enMenuCtrl.Idle;
                }
            }
            break;

            case enMenuCtrl.Idle:
            break;

            case enMenuCtrl.FadeOut:
            {
                //  Fade out the screen.
                if (!clScreenFader.mFade (-10, Color.white, 0.0f, 1.0f, 0.25f, false))
                {
                    //  Start playing.
                    pMainMenu = enMenuCtrl.Null;
                    mPlayGame ();
                }
            }
            break;
        }
    }

    private void mPlayGame ()
    {
        //  Set-up 'playable' mode.
        clGameData.mReset ();                                                       //Reset data.
        clGameData.pGame.pRunning = true;

        mCreateEngine ();
        mCreateHUD ();
        clGameRefs.pMainCamera.pScript.ResetForNewRound ();
        clMissionSystem.ResetMissionSlotsForNewRun ();
        clMissionSystem.NotifyMissionEvent (clMissionDefs.MISSION_EVENT_PLAY_GAME, 1, null);
        clMissionSystem.NotifyMissionEvent (clMissionDefs.MISSION_EVENT_PLAY_WITH_CHAR, 1, null);
        clMissionSystem.NotifyMissionEvent (clMissionDefs.MISSION_EVENT_SCORE, 0, null);

        //  Set-up for countdown process.
        pStartSeq = enStartSeq.FadeIn;
        pPrgCtrl = enPrgCtrl.Start;
    }

    public void mMenuPlay ()
    {
        clGameData.pGame.pRunning = true;
        bool tutorial = clGameRefs.pProfileManager.mGetTutorial();

        if (clGameData.pGame.pRunning == true) {
            if (tutorial) {
                clGameData.pGame.pStart = clGameData.enGameStart.Tutorial;
            } else {
                clGameData.pGame.pStart = clGameData.enGameStart.Normal;
            }
            
        }   
        if (tutorial == true)
        {
            clGameRefs.pProfileManager.mSetTutorial(false);
            clGameRefs.pProfileManager.mSaveData();
            clGameRefs.pMenuManager.pScript.RequestClearMenu();
            mStartGame();
            clEngine.tutorialModeActive = true;
        }
        else
        {
            clGameRefs.pMenuManager.pScript.RequestClearMenu();
            mStartGame();
        }
    }

    private void mStartSequence ()
    {
        switch (pStartSeq)
        {
            case enStartSeq.FadeIn:
            {
                //  Make the screen visible.
                if (!clScreenFader.mFade (-10, Color.white, 1.0f, 0.0f, 0.25f, true))
                {
                    pStartSeq = enStartSeq.PlayerControl;
                }
            }
            break;
  

            case enStartSeq.PlayerControl:
            {
                //  Ready to move to main stage.
                pStartSeq = enStartSeq.Null;
                pPrgCtrl = enPrgCtrl.Game;
            }
            break;
        }
    }

    private void mResetGame ()
    {
        switch (pResetGame)
        {
            case enResetGame.FadeOut:
            {
                //  Fade out the screen.
                if (!clScreenFader.mFade (-10, Color.white, 0.0f, 1.0f, 0.25f, false))
                {
                    //  Hide menu.
                    clGameRefs.pMenuManager.pScript.RequestClearMenu ();

                    //   Disable 'in game' elements.
                    mHoldersEnabled (false);
                    pResetGame = enResetGame.ResetData;
                }
            }
            break;

            case enResetGame.ResetData:
            {
                //  Reset data.
                clGameData.mReset ();
                clGameRefs.pMainCamera.pScript.mReset ();

                //  Continue with destroying the previous objects.
                pResetGame = enResetGame.DestroyObjs;
            }
            break;

            case enResetGame.DestroyObjs:
            {
                //  Destroy all Unity3d instantiated objects from prefabs.
                mHoldersDestroy ();

                //  Continue to desired target.
                pResetGame = pResetTarget;
            }
            break;

            case enResetGame.MainMenu:
            {
                //  Create main menu.
                mInitiate ();
                mCreateMainMenu ();

                //  Transition to menu.
                pMainMenu = enMenuCtrl.FadeIn;
                pPrgCtrl = enPrgCtrl.MainMenu;
            }
            break;

            case enResetGame.PlayLevel:
            {
                //  Start new level.
                mInitiate();
                mPlayGame ();
            }
            break;
            case enResetGame.Shop:
            {
                //  Create main menu.
                mInitiate();
                mCreateMainMenuGoShop ();

                //  Transition to menu.
                pMainMenu = enMenuCtrl.FadeIn;
                pPrgCtrl = enPrgCtrl.MainMenu;
            }
            break;
        }
    }

    private void mGameOver ()                                               //Load results after 'game over' is triggered.
    {
        pDelayCounter += pDeltaTime;
        if (pDelayCounter >= 0.5f)
        {
            if (clGameRefs.pAdManager.pRequest.pInterstitial == true)
            {
                if (clGameRefs.pAdManager.mIsInterstitialLoaded () == true)
                {
                    clGameRefs.pAdManager.mShowInterstitial ();
                    pPrgCtrl = enPrgCtrl.Idle;
                }
                else
                {
                    if (pDelayCounter >= cGAMEOVER_TIMEOUT_POPMSG)
                    {
                        if (pPopUpInterID == -1)
                        {
                            //  Loading interstitial pop-up.
                            pPopUpInterID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons (clPopupManager.POPUP_ID_JUST_SPINNER, string.Empty, string.Empty, string.Empty, false, 0f, true);
                        }
                    }

                    if (pDelayCounter >= cGAMEOVER_TIMEOUT_INTERSTITIAL)
                    {
                        mRequestGameOverMenu ();
                    }
                }
            }
            else
            {
                mRequestGameOverMenu ();
            }
        }
    }

    private void mRequestGameOverMenu ()
    {
        //  Avalibale?
        clGameRefs.pAdManager.mCtrlShow (false);

        //  Pause message.
        if (pPopUpInterID > -1)
        {
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp (pPopUpInterID, false);
        }

        //  Results for 'game over'.
        clGameRefs.pMenuManager.pScript.RequestMenuIndex (clMenuManager.SUB_IDX_GAME_OVER);
        pPrgCtrl = enPrgCtrl.Null;
    }

    public void mShowGameResults ()
    {
        if (pPrgCtrl == enPrgCtrl.Idle && !clGameData.pGame.pRunning && clGameRefs.pMenuManager.pScript.activeSubMenuIndex != clMenuManager.SUB_IDX_GAME_OVER)
        {
            mRequestGameOverMenu ();
        }
    }

    ////////////
    public void mStart () 
    {    
        //  Start main menu.
        mCreateMainMenu ();
        pMainMenu = enMenuCtrl.FadeIn;
        pPrgCtrl = enPrgCtrl.MainMenu;
    }

    public void mStartGame ()
    {
        pMainMenu = enMenuCtrl.FadeOut;
    }

    //////////
    public void mEventPlayerGameOver ()
    {
        clMissionSystem.NotifyMissionEvent (clMissionDefs.MISSION_EVENT_SCORE, clGameData.pProperties.pScore, null);
        clMissionSystem.EvaluateMissionSlotsCompletion ();

        //  No more game.
        clGameData.pGame.pRunning = false;

        // Ads
        clGameRefs.pAdManager.mAvaliate();
        //  Disable HUD.
        clGameRefs.pHUD.pScript.mEnabled (false);

        // Save progress
        clGameRefs.pProfileManager.mSetScore (clGameData.pProperties.pScore);

        // Set Current Money for Results Script
        clSubGameOver.oldStarCount = clGameRefs.pProfileManager.mGetShopTokens();

        clGameRefs.pProfileManager.mAddShopTokens (clGameData.pProperties.pTokens);
        clGameRefs.pProfileManager.mSaveData ();

        mGameCenterPostScore();
        pGameResults.mSetUp (8, clMenuManager.SUB_IDX_GAME_OVER);

        //  Load interstitial.
        pPopUpInterID = -1;                                         
        //-1 because if pPoupID is never 
        //requested from MenuIndex, then it remains -1 so acts as check 
        //so popup doesn't dismiss twice.

        //  Start delay to to move to next phase.
        pDelayCounter = 0.0f;

        pPrgCtrl = enPrgCtrl.GameOver;
    }

    public void mEventBtMenu ()
    {
        mSetPause (false);
        clGameRefs.pEngine.pScript.mEnabled (false);
        pResetGame = enResetGame.FadeOut;               //Start Fading Out to go back to main menu
        pResetTarget = enResetGame.MainMenu;
        pPrgCtrl = enPrgCtrl.Reset;                     //Switch to resetting mode.
    }

    public void mEventBtShop ()
    {
        mSetPause (false);
        clGameRefs.pEngine.pScript.mEnabled (false);
        pResetGame = enResetGame.FadeOut;               //Start Fading Out to go back to main menu
        pResetTarget = enResetGame.Shop;
        pPrgCtrl = enPrgCtrl.Reset;                     //Switch to resetting mode
    }

    public void mEventBtPlayAgain ()
    {
        clEngine.tutorialModeActive = false;
        pResetGame = enResetGame.FadeOut;               //Start Fading Out to go back to main menu
        pResetTarget = enResetGame.PlayLevel;
        pPrgCtrl = enPrgCtrl.Reset;                     //Switch to resetting mode.
    }


    public void mEventBtContinue ()
    {
        mSetPause (false);
    }
    public void mEventBtRetry ()
    {
        mSetPause(false);
        clGameRefs.pEngine.pScript.mEnabled(false);
        pResetGame = enResetGame.FadeOut;               //Start Fading Out to go back to main menu
        pResetTarget = enResetGame.PlayLevel;
        pPrgCtrl = enPrgCtrl.Reset;                     //Switch to resetting mode.
    }

    //////////////////////////////////////////////
    // Unity3d Script
    //////////////////////////////////////////////
    void Awake ()
    {
        clNotificationCenter.AddObserver (this, "NTF_PAUSE");
    }

    void Start ()
    {
        //  Start ad/banner.
        clGameRefs.pAdManager.mShowBanner ();

        //  Get refence to self.
        clGameRefs.pGameManager = transform.GetComponent<clGameManager> ();
        pEnabled = true;
        pPrgCtrl = enPrgCtrl.Null;
    }
    void Update ()
    {
        if (pEnabled == true && clGameData.pPaused == false)
        {
            pDeltaTime = Time.deltaTime;

            switch (pPrgCtrl)
            {
                case enPrgCtrl.Idle:                                //  No control.
                break;

                case enPrgCtrl.MainMenu:
                mMainMenu ();
                break;

                case enPrgCtrl.Start:                               //Control 'start scene' elements transition.
                mStartSequence ();
                break;

                case enPrgCtrl.Game:                                //Normal game play mode.
                break;

                case enPrgCtrl.GameOver:                            //Time has expired.
                mGameOver ();
                break;

                case enPrgCtrl.Reset:                              //Reset game to fresh restart.
                mResetGame ();
                break;
            }

 
        }
    }

    #region Notifications
    public void NTF_PAUSE(clNotification aNotification)
    {
        mSetPause(!pPaused);
    }
    #endregion

    #region Internal Structs and Enums
    //////////////////////////////////////////////
    // Internal Structs & Enums
    //////////////////////////////////////////////
    private enum enPrgCtrl                                              //Different states for the entire 'game' and/or 'area'.
    {
        Null,
        Idle,
        Start,
        MainMenu,
        Game,
        GameOver,
        Reset,
    };

    private enum enStartSeq                                             //The state for the 'start' scene sequence.
    {
        Null,
        FadeIn,
        Enter,
        PlayerControl,
    }

    private enum enResetGame                                            //The state for the 'Reset' sequence; so 'game' can be reset to start.
    {
        Null,
        FadeOut,
        ResetData,
        DestroyObjs,
        MainMenu,
        PlayLevel,
        Shop,
    }

    private enum enMenuCtrl                                             //The state to animate the main menu..
    {
        Null,
        FadeIn,
        Idle,
        FadeOut,
    }

    private struct stResults                                            //Variables used to control calling the results dialog.
    {
        public float pTimeout;                                          //The time-out for the transition before results is shown.
        public int pMenuIdx;                                            //The menu that will be requested.

        public void mSetUp (float aTimeout, int aMenuIdx)               //Set`-up initial values.
        {
            pTimeout = aTimeout;
            pMenuIdx = aMenuIdx;
        }
    }
    #endregion
}
