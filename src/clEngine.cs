/*
 * Drives one game session frame by frame. Start turns the chosen shop ball's power into static
 * MOD_ flags or a scroll speed, then registers revive and ad notification handlers. Update first
 * runs a revive sub-machine and then the main machine INIT → START_GAME → IDLE, with MANAGE for
 * pauses and DEAD or a try-new-ball wait after game over. In IDLE it ticks maestro, jumper, enemy
 * factory and dispenser in that order, and it treats the maestro reaching its game-over state as
 * the end of the run. The static scrollFactor is the shared speed multiplier that other objects,
 * such as clEnemy_A, scale their motion by.
 */
using UnityEngine;

public class clEngine : MonoBehaviour {

	/// <summary>
	/// Gates all of Update. Start sets it to true, and mEnabled can change it.
	/// </summary>
	private bool pEnabled=false;


	[Header("Managers")]
	public clEnemyFactory enemyFactory;
	public clJumper jumper;
	public clMaestro maestro;
	public clEnemyDispenser enemyDispenser;




	public const int STATE_DEAD = -1;
	public const int STATE_INIT = 0;
	public const int STATE_START_GAME = 1;
	public const int STATE_IDLE = 2;

	public const int STATE_MANAGE = 3;
	/// <summary>
	/// Game over in try-new-ball mode parks here until TryNewBallPopUpClosed clears
	/// tryNewBallModeActive.
	/// </summary>
	public const int STATE_WAIT_TRY_NEW_BALL_KEEP_RESULT = 4;

	public const int MANAGE_ACTION_NONE = -1;
	public const int MANAGE_ACTION_MENU = 0;
	public const int MANAGE_ACTION_EVENT = 1;


	[Header("State")]
	public int currentState;



	[Header("Scroll factor")]
	public const float DEFAULT_SCROLL_FACTOR = 1.0f;
	/// <summary>
	/// Static, so it outlives the scene; Start resets it every session.
	/// </summary>
	public static float scrollFactor = 1.0f;

	public float elapsedTime;



	/// <summary>
	/// Value restored when slow motion or turbo ends.
	/// </summary>
	public float scrollFactorBackup;
	/// <summary>
	/// -1 means inactive, 0 means slowing down, and 1 means returning to scrollFactorBackup.
	/// </summary>
	public int slowMotionState;
	public float slowMotionElapsedTime;



	/// <summary>
	/// When set, Update overwrites scrollFactor every frame, overriding turbo, slow motion and ball
	/// speed powers.
	/// </summary>
	public bool allowScrollFactorManipulator;
	public float scrollFactorManipulator;


	[Header("Manage control")]
	public bool requestStateManageFlag;
	public int lauchManageStateAction;


	[Header("Tutorial")]
	public static bool tutorialModeActive;
	public GameObject tutorialPivot;
	public TextMesh tutorialText;	




	[Header("Special Power")]
	public GameObject powerPivot;
	public clTextParticle textParticleSpecialPower;



	//modifiers
	public  static bool MOD_CoinsX2 = false;

	public  static bool MOD_JumpPointsX2 = false;
	public  static bool MOD_JumpPointsX3 = false;
	public  static int  MOD_HeadStart = 0;

	public  static bool MOD_DoubleSpeedBurst = false;
	public  static bool MOD_FastColorCycle = false;

	public  static bool MOD_Sky_Red = false;
	public  static bool MOD_Sky_Purple = false;
	public  static bool MOD_Sky_Green = false;
	public  static bool MOD_Sky_Blue = false;
	public  static bool MOD_Sky_Yellow = false;
	public  static bool MOD_Sky_Pink = false;

	private int videoRewardWaitPopup_ID;

	public static int tryNewBallModeProductID = -1;
	/// <summary>
	/// When true, Start applies no ball power, and game over waits for the keep-ball popup instead
	/// of ending immediately.
	/// </summary>
	public static bool tryNewBallModeActive;

	[Header("Revive")]
	public int reviveProcessState;
	public float reviveElapsedTime;
	public int reviveResult;

	public const int REVIVE_STATE_INACTIVE = -1;
	public const int REVIVE_STATE_WAIT_ENTER = 0;
	public const int REVIVE_STATE_WAIT_INPUT = 1;
	public const int REVIVE_STATE_WAIT_VIDEO_OUTCOME = 2;
	public const int REVIVE_STATE_FINAL_WAIT = 3;

	public const int REVIVE_RESULT_SUCESS = 0;
	public const int REVIVE_RESULT_FAIL = 1;

	public clMenuPositionComponent revivePivot;
	public TextMesh txtBtnGameOver;
	public TextMesh txtBtnKeepGoing;
	public clMenuFuse fuseKeepGoing;
	public clMenuTouchComponent tcBtnGameOver;
	public clMenuTouchComponent tcBtnKeepGoing;
	public clMenuGauge reviveGauge;

	/// <summary>
	/// Starts at 1 and drains by 0.33 per second, giving roughly 3 s to choose before revive fails.
	/// </summary>
	public float reviveTimeOut;

	/// <summary>
	/// When true, the engine writes the debug log lines below.
	/// </summary>
	private bool dumData;




	public void mEnabled (bool aEnabled) {

        this.pEnabled = aEnabled;


    }

	public void mChangeCharacter() {
	}

	

	// Use this for initialization
	void Awake () {

		currentState = STATE_INIT;
		clGameRefs.pMainCamera.pScript.SetNightMode(clGameRefs.pProfileManager.mGetNightMode());


		// The localized arrays are indexed by the current language index from clGameData.
		tutorialText.text = clLocStrings.cLST_TUTORIAL_TAP_TO_JUMP[clGameData.pLocalization.pLanguageIdx];
		tutorialText.transform.localScale = clLocStrings.cLVEC_LST_TUTORIAL_TAP_TO_JUMP[clGameData.pLocalization.pLanguageIdx];

		txtBtnGameOver.text = clLocStrings.cLST_REVIVE_GAME_OVER[clGameData.pLocalization.pLanguageIdx];
		txtBtnKeepGoing.text = clLocStrings.cLST_KEEP_GOING[clGameData.pLocalization.pLanguageIdx];

	}

	/// <summary>
	/// From 1.0 the factor drops to 0.75, then falls by 1 per second to the 0.2 floor, which it
	/// reaches after 0.55 s. After 1 s it climbs back by 1 per second to the saved value, taking
	/// 0.8 s. Jumper auto-step stays on until then.
	/// </summary>
	public void DoSlowMotion() {
		scrollFactorBackup = scrollFactor;
		scrollFactor       *= 0.75f;
		slowMotionState    = 0;
		slowMotionElapsedTime = 0.0f;

		jumper.debugAutoStep = true;
	}

	public void DoTurbo() {
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_HEADSTART);
		// EndTurbo restores this saved value.
		scrollFactorBackup = scrollFactor;
		scrollFactor = 2.5f;
	}

	public void EndTurbo() {
		scrollFactor = scrollFactorBackup;
	}
	
	void Start () {

		pEnabled = true;
		requestStateManageFlag = false;
		lauchManageStateAction = MANAGE_ACTION_NONE;
		slowMotionState = -1;

		// Reset before the power switch, because SPEED_FAST and SPEED_SLOW overwrite it there.
		scrollFactor = DEFAULT_SCROLL_FACTOR;

		clSubGameOver.PlayMusicGame();


		if(tutorialModeActive) {
			tutorialPivot.SetActive(true);
			tutorialModeActive = true;
		} else {
			tutorialPivot.SetActive(false);
		}


		// These flags are static and survive across sessions, so they are all cleared before the
		// new ball's power is applied.
		MOD_CoinsX2 = false;

		MOD_JumpPointsX2 = false;
		MOD_JumpPointsX3 = false;
		MOD_HeadStart    = 0;

		MOD_DoubleSpeedBurst = false;
		MOD_FastColorCycle = false;

		MOD_Sky_Red    = false;
		MOD_Sky_Purple = false;
		MOD_Sky_Green  = false;
		MOD_Sky_Blue   = false;
		MOD_Sky_Yellow = false;
		MOD_Sky_Pink   = false;

		// Coin doubling can come from the profile or from the GEMS_X2 power; either one sets it.
		MOD_CoinsX2 = clGameRefs.pProfileManager.mGetCoinsX2();

		bool abilityFound = false;
		int productIndex = clGameRefs.pProfileManager.mGetShopIndex();
		if(!tryNewBallModeActive) {
			switch(clSubShop.cProductMetaData[productIndex].power) {

				case eBallPower.HOPS_X2:
					MOD_JumpPointsX2 = true;
					abilityFound = true;
					break;

				case eBallPower.HOPS_X3:
					MOD_JumpPointsX3 = true;
					abilityFound = true;
					break;

				// All three head-start cases take the amount from the product's paramInt rather
				// than from the case itself.
				case eBallPower.HEADSTART_1000:
					MOD_HeadStart = clSubShop.cProductMetaData[productIndex].paramInt;
					abilityFound = true;
					break;
				
				
				case eBallPower.HEADSTART_2000:
					MOD_HeadStart = clSubShop.cProductMetaData[productIndex].paramInt;
					abilityFound = true;
					break;

				case eBallPower.HEADSTART_3000:
					MOD_HeadStart = clSubShop.cProductMetaData[productIndex].paramInt;
					abilityFound = true;
					break;


				case eBallPower.CAM_COLOR_RED:
					MOD_Sky_Red = true;
					clGameRefs.pMainCamera.pScript.SetCustomColor(clMainCamera.cCUSTOM_COLOR_RED);
					abilityFound = true;
					break;

				case eBallPower.CAM_COLOR_PURPLE:
					MOD_Sky_Purple = true;
					clGameRefs.pMainCamera.pScript.SetCustomColor(clMainCamera.cCUSTOM_COLOR_PURPLE);
					abilityFound = true;
					break;

				case eBallPower.CAM_COLOR_GREEN:
					MOD_Sky_Green = true;
					clGameRefs.pMainCamera.pScript.SetCustomColor(clMainCamera.cCUSTOM_COLOR_GREEN);
					abilityFound = true;
					break;

				case eBallPower.CAM_COLOR_BLUE:
					MOD_Sky_Blue = true;
					clGameRefs.pMainCamera.pScript.SetCustomColor(clMainCamera.cCUSTOM_COLOR_BLUE);
					abilityFound = true;
					break;

				case eBallPower.CAM_COLOR_YELLOW:
					MOD_Sky_Yellow = true;
					clGameRefs.pMainCamera.pScript.SetCustomColor(clMainCamera.cCUSTOM_COLOR_YELLOW);
					abilityFound = true;
					break;

				case eBallPower.CAM_COLOR_PINK:
					MOD_Sky_Pink = true;
					clGameRefs.pMainCamera.pScript.SetCustomColor(clMainCamera.cCUSTOM_COLOR_PINK);
					abilityFound = true;
					break;


				case eBallPower.COLOR_CYCLE:
					MOD_FastColorCycle = true;
					abilityFound = true;
					break;

				case eBallPower.DOUBLE_SPEED_BURST:
					MOD_DoubleSpeedBurst = true;
					abilityFound = true;
					break;

				case eBallPower.SPEED_FAST:
					scrollFactor = 1.25f;
					abilityFound = true;
					break;

				case eBallPower.SPEED_SLOW:
					scrollFactor = 0.85f;
					abilityFound = true;
					break;

				case eBallPower.GEMS_X2:
					MOD_CoinsX2 = true;
					abilityFound = true;
					break;


			}
		}


		// The power banner and the special-ball mission event appear only when a power was applied
		// outside tutorial mode.
		if(abilityFound && !tutorialModeActive) {
			powerPivot.SetActive(true);
			clSWBStoreProduct.SetLocalizedBallPowerString(textParticleSpecialPower.txtText, productIndex);
			textParticleSpecialPower.Activate();
			clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_PLAY_SPECIAL_BALL, 1, null);
		}
		else {
			powerPivot.SetActive(false);
		}

		if(clShareBuffer.GifSupported()) {
        	clShareBuffer.instance.StartGifRecording();
        }


        // Each notification name matches a public method of the same name below. FinishObjects
        // removes all six.
        clNotificationCenter.AddObserver(this, "NTF_BTN_REVIVE");
        clNotificationCenter.AddObserver(this, "NTF_BTN_GAMEOVER");

        clNotificationCenter.AddObserver(this, "NTF_ENGINE_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.AddObserver(this, "NTF_ENGINE_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.AddObserver(this, "NTF_ENGINE_INCENTIVISED_VIDEO_FAILED");
		clNotificationCenter.AddObserver(this, "NTF_ENGINE_REVIVE_FAIL_WAIT_POPUP_CLOSES");


		reviveProcessState = REVIVE_STATE_INACTIVE;
		reviveElapsedTime = 0.0f;

		tcBtnGameOver.SetInputEnabled(false);
		tcBtnKeepGoing.SetInputEnabled(false);


	}

	void OnDestroy () {
		if(clShareBuffer.instance.hasRecordedGif) {
        	clShareBuffer.instance.KillGifRecording();
        }
	}


	public void ClearTutorial() {
		tutorialPivot.SetActive(false);
	}

	/// <summary>
	/// Ignored unless the game is in IDLE.
	/// </summary>
	public void RequestManageState(int requestedAction) {
		if(currentState == STATE_IDLE) {
			requestStateManageFlag = true;
			lauchManageStateAction = requestedAction;
		}
	}

	/// <summary>
	/// Posts the global pause and, for the menu action, opens the pause menu. While in
	/// STATE_MANAGE, Update ticks none of the game objects, so play stays frozen until
	/// ReturnFromManageState.
	/// </summary>
	void EnterManageState() {

		requestStateManageFlag = false;

		clNotificationCenter.PostNotification(this, "NTF_GLB_PAUSE_ANIMATIONS");

		switch(lauchManageStateAction) {
			case MANAGE_ACTION_NONE:
				break;

			case MANAGE_ACTION_MENU:
                    clGameRefs.pMenuManager.pScript.RequestMenuIndex(clMenuManager.SUB_IDX_PAUSE);
				
				break;


			case MANAGE_ACTION_EVENT:

				if(dumData) Debug.Log("ENGINE: entered MANAGE_ACTION_EVENT");

				break;
			
			}

		currentState = STATE_MANAGE;	
	}

	public void ReturnFromManageState() {
		// lauchManageStateAction is not reset here, so it still holds the last action.
		switch(lauchManageStateAction) {
			case MANAGE_ACTION_NONE:
				break;

			case MANAGE_ACTION_MENU:
                    clGameRefs.pMenuManager.pScript.RequestClearMenu();
				
				break;


			case MANAGE_ACTION_EVENT:

				if(dumData) Debug.Log("ENGINE: exited MANAGE_ACTION_EVENT");

				break;
			}

		clNotificationCenter.PostNotification(this, "NTF_GLB_UNPAUSE_ANIMATIONS");

		currentState = STATE_IDLE;
	}

	/// <summary>
	/// Finishes jumper, factory, maestro and dispenser in that order, then unregisters every
	/// notification that Start registered.
	/// </summary>
	void FinishObjects () {
		
		
		jumper.Finish();
		enemyFactory.Finish();
		maestro.Finish();
		enemyDispenser.Finish();

		clNotificationCenter.RemoveObserver(this, "NTF_BTN_REVIVE");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_GAMEOVER");

		clNotificationCenter.RemoveObserver(this, "NTF_ENGINE_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.RemoveObserver(this, "NTF_ENGINE_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.RemoveObserver(this, "NTF_ENGINE_INCENTIVISED_VIDEO_FAILED");
		clNotificationCenter.RemoveObserver(this, "NTF_ENGINE_REVIVE_FAIL_WAIT_POPUP_CLOSES");

	}


	void Update () {

		// Applied before the pEnabled and pause check, so it takes effect even while the engine is
		// disabled or paused.
		if(allowScrollFactorManipulator) {
			scrollFactor = scrollFactorManipulator;
		}

		if (this.pEnabled && !clGameData.pPaused) {

			// The revive sub-machine runs every frame before, and independently of, the main
			// state.
			switch(reviveProcessState) {

				case REVIVE_STATE_WAIT_ENTER:
					reviveElapsedTime += Time.deltaTime;
					// The buttons accept taps only after 0.3 s in this state.
					if(reviveElapsedTime > 0.3f) {
						tcBtnKeepGoing.SetInputEnabled(true);
						tcBtnGameOver.SetInputEnabled(true);
						reviveElapsedTime = 0.0f;
						reviveProcessState = REVIVE_STATE_WAIT_INPUT;
					}
					break;

				case REVIVE_STATE_WAIT_INPUT:
					// 1 / 0.33 ≈ 3.03 s until timeout, which is then treated like pressing Game
					// Over.
					reviveTimeOut -= 0.33f * Time.deltaTime;
					if(reviveTimeOut <= 0.0f) {
						reviveTimeOut = 0.0f;
						tcBtnGameOver.SetInputEnabled(false);
						tcBtnKeepGoing.SetInputEnabled(false);
						revivePivot.SpringToHiddenPosition(0.0f);
						reviveResult      = REVIVE_RESULT_FAIL;
						reviveElapsedTime = 0.0f;
						reviveProcessState = REVIVE_STATE_FINAL_WAIT;
					}

					reviveGauge.SetValue(reviveTimeOut);
					break;

				case REVIVE_STATE_WAIT_VIDEO_OUTCOME:

					break;

				case REVIVE_STATE_FINAL_WAIT:
					reviveElapsedTime += Time.deltaTime;
					// A success waits 1 s before reviving the jumper, and a failure waits 0.2 s.
					float extraDelay = (reviveResult == REVIVE_RESULT_SUCESS) ? 1.0f : 0.2f;
					if(reviveElapsedTime > extraDelay) {
						if(reviveResult == REVIVE_RESULT_SUCESS) {
							jumper.ReviveSuccess();
						}
						else {
							jumper.ReviveFailed();
						}
						reviveProcessState = REVIVE_STATE_INACTIVE;

						revivePivot.gameObject.SetActive(false);
					}
					break;


			}


			switch(currentState) {

			// Runs once: it initialises the four managers and moves on to START_GAME.
			case STATE_INIT:
					revivePivot.gameObject.SetActive(false);
					enemyFactory.Init();
					jumper.Init();
					maestro.Init();
					enemyDispenser.Init();
					elapsedTime = 0.0f;
					currentState = STATE_START_GAME;

				break;

			case STATE_START_GAME:
				elapsedTime += Time.deltaTime;
				maestro.Process();
				// Leaves START_GAME only after at least 0.25 s and once the maestro reports idle.
				if((elapsedTime >= 0.25f) && (maestro.currentState == clMaestro.STATE_IDLE)) {
					elapsedTime = 0.0f;
					currentState = STATE_IDLE;
				}
				break;

			case STATE_IDLE:
				maestro.Process();
				jumper.Process();
				enemyFactory.Process();
				enemyDispenser.Process();

				// Game over finishes the objects, hides the HUD and sends enemies under. A normal
				// run then plays the sound and tells the game manager. In try-new-ball mode the
				// engine waits for the keep-ball popup instead.
				if(maestro.currentState == clMaestro.STATE_GAME_OVER) {
					if(dumData) Debug.Log("ENGINE: GAME OVER!");
					FinishObjects();
					currentState = STATE_DEAD;
					clGameRefs.pHUD.pObject.SetActive(false);
					enemyDispenser.SendEnemiesUnder();
					if(!tryNewBallModeActive) {						
						clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_GAME_OVER);
						clGameRefs.pGameManager.mEventPlayerGameOver();
					}
					else {
						currentState = STATE_WAIT_TRY_NEW_BALL_KEEP_RESULT;						
						PromptTryNewBallKeep();
					}

				} else {

					if(requestStateManageFlag) {
						EnterManageState();
					}

					// Slow motion is advanced only while IDLE, so it pauses while a manage state
					// is active.
					switch(slowMotionState) {
						case 0:
							scrollFactor -= 1.0f * Time.deltaTime;
							if(scrollFactor < 0.2f) {
								scrollFactor = 0.2f;
							}
							slowMotionElapsedTime += Time.deltaTime;
							if(slowMotionElapsedTime >= 1.0f) {
								slowMotionState++;
							}
							break;

						case 1:
							scrollFactor += 1.0f * Time.deltaTime;
							if(scrollFactor >= scrollFactorBackup) {
								scrollFactor = scrollFactorBackup;
								slowMotionState = -1;
								jumper.debugAutoStep = false;
							}

							break;
					}

				}
				
				break;
			
			case STATE_MANAGE:

				switch(lauchManageStateAction) {
					case MANAGE_ACTION_NONE:
						break;

					case MANAGE_ACTION_MENU:
						break;

					case MANAGE_ACTION_EVENT:
						break;
				}

				break;

			case STATE_WAIT_TRY_NEW_BALL_KEEP_RESULT:
				if(!tryNewBallModeActive) {
					currentState = STATE_DEAD;	
					clGameRefs.pGameManager.mEventPlayerGameOver();			
				}
				break;

			case STATE_DEAD:
				// After game over the maestro, jumper and factory keep running, but the dispenser
				// does not.
				maestro.Process();
				jumper.Process();
				enemyFactory.Process();
				break;
			}



		}
	}

	/// <summary>
	/// Returns false, without changing anything, if a revive is already in progress. Otherwise it
	/// shows the panel with a full gauge and starts the 0.3 s input delay.
	/// </summary>
	public bool StartReviveProcess() {


		if(reviveProcessState == REVIVE_STATE_INACTIVE) {
					revivePivot.gameObject.SetActive(true);
					revivePivot.SpringToShowingPosition(0.0f);
					reviveTimeOut = 1.0f;
					reviveGauge.SetValue(reviveTimeOut);
					reviveElapsedTime = 0.0f;
					reviveProcessState = REVIVE_STATE_WAIT_ENTER;
					return true;
		}
		else {
			Debug.Log("Can't start revive process??!?");
			return false;
		}

	}


	/// <summary>
	/// Game Over button: hides the panel and ends the revive as a failure after 0.2 s.
	/// </summary>
	public void NTF_BTN_GAMEOVER() {
		tcBtnGameOver.SetInputEnabled(false);
		tcBtnKeepGoing.SetInputEnabled(false);
		revivePivot.SpringToHiddenPosition(0.0f);
		reviveElapsedTime = 0.0f;
		reviveResult = REVIVE_RESULT_FAIL;
		reviveProcessState = REVIVE_STATE_FINAL_WAIT;
	}	


	public void KillVideoRewardPopup() {
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(videoRewardWaitPopup_ID, false);
    }

	/// <summary>
	/// Without internet it returns early, and the state stays WAIT_INPUT, so the timeout keeps
	/// running. Otherwise it shows a spinner, locks the buttons, pauses the fuse and waits, with no
	/// timeout, for one of the three ad notifications passed below.
	/// </summary>
	public void NTF_BTN_REVIVE() {
		if(!clSubMain.VerifyInternetWithFeedbackPopup()) {
            return;
        }
		videoRewardWaitPopup_ID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_NO_BUTTONS_SPINNER, 
																											  clLocStrings.cLST_POPUP_TITLE_FREE_STARS[clGameData.pLocalization.pLanguageIdx],
																											  clLocStrings.cLST_POPUP_MSG_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx],
																											  string.Empty, false, 0.0f, true);
		tcBtnGameOver.SetInputEnabled(false);
		tcBtnKeepGoing.SetInputEnabled(false);
		fuseKeepGoing.SetPause(true);
		reviveProcessState = REVIVE_STATE_WAIT_VIDEO_OUTCOME;
		clGameRefs.pAdManager.mRequestVideo("NTF_ENGINE_INCENTIVISED_VIDEO_AVAILABLE", 
											"NTF_ENGINE_INCENTIVISED_REWARD_COMPLETE", 
											"NTF_ENGINE_INCENTIVISED_VIDEO_FAILED");

	}

	/// <summary>
	/// Removes the spinner. If the video is loaded it is shown; otherwise an OK popup appears whose
	/// closing posts the revive-fail notification.
	/// </summary>
	public void NTF_ENGINE_INCENTIVISED_VIDEO_AVAILABLE() {
		KillVideoRewardPopup();
		if (clGameRefs.pAdManager.mIsVideoLoaded())
		{
			clGameRefs.pAdManager.mShowVideo();
		}
		else
		{
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, 
                                                  clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx],
                                                  clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx],
                                                  clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], "NTF_ENGINE_REVIVE_FAIL_WAIT_POPUP_CLOSES", true);
		}
	}

	public void NTF_ENGINE_INCENTIVISED_VIDEO_FAILED() {
		KillVideoRewardPopup();
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, 
                                                  clLocStrings.cLST_POPUP_TITLE_OOPS[clGameData.pLocalization.pLanguageIdx],
                                                  clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx],
                                                  clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], "NTF_ENGINE_REVIVE_FAIL_WAIT_POPUP_CLOSES", true);
	}

	/// <summary>
	/// Reached when the error popup closes, and ends the revive as a failure.
	/// </summary>
	public void NTF_ENGINE_REVIVE_FAIL_WAIT_POPUP_CLOSES() {
		revivePivot.SpringToHiddenPosition(0.0f);
		reviveResult = REVIVE_RESULT_FAIL;
		reviveElapsedTime = 0.0f;
		reviveProcessState = REVIVE_STATE_FINAL_WAIT;
	}

	/// <summary>
	/// Ad reward granted: the revive succeeds after the 1 s final wait.
	/// </summary>
	public void NTF_ENGINE_INCENTIVISED_REWARD_COMPLETE() {
		revivePivot.SpringToHiddenPosition(0.0f);
		reviveResult = REVIVE_RESULT_SUCESS;
		reviveElapsedTime = 0.0f;
		reviveProcessState = REVIVE_STATE_FINAL_WAIT;
	}

	void PromptTryNewBallKeep() {
		// The product to show is handed to the popup through a static field.
		clPopupTryNewBallKeep.BallToBeShowcasedIndex = tryNewBallModeProductID;
		clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_TRY_NEW_BALL_KEEP, 
												string.Empty,
												string.Empty,
												string.Empty, false, 0.0f, false);
	}

	/// <summary>
	/// Clearing the flag lets the next Update leave STATE_WAIT_TRY_NEW_BALL_KEEP_RESULT and report
	/// game over.
	/// </summary>
	public void TryNewBallPopUpClosed() {
		tryNewBallModeActive = false;
		tryNewBallModeProductID = -1;
	}

}
