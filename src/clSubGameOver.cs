/*
 * Runs the game-over menu. On Start it reads the score and currency from the profile manager into
 * three data fields and picks which cards fill the three card slots. Update then drives a small
 * state machine. It waits until the main pivot stops moving, counts each non-zero field up from
 * its start value to its target in steps, and then goes idle. Buttons and shown cards stay
 * input-disabled until the menu manager is idle and no press is held. Notifications route button
 * presses and card rewards back here, where rewards animate the currency field and refresh the
 * shown cards.
 */
using UnityEngine;
using System.Collections.Generic;

public class clSubGameOver : clSubMenu
{
    /* -------------------------------------------
		Inspector
	------------------------------------------- */
    [Header("Pivots")]
    
    public clMenuPositionComponent  pMainPivot;
    /// <summary>
    /// Springs in last, with a 0.6 delay, and hides with the other pivots in SpringOutComponents.
    /// </summary>
    public clMenuPositionComponent  pMenuBtnPivot;


    /// <summary>
    /// The top pivots spring in with no delay, ahead of the slot pivots and the main pivot.
    /// </summary>
    public clMenuPositionComponent  pTopPivot;
    public clMenuPositionComponent  pTopLeftPivot;
    public clMenuPositionComponent  pTopRightPivot;
    /// <summary>
    /// One pivot per card slot. Every loop over it uses Length, so its size need not match the
    /// three slot evaluations.
    /// </summary>
    public clMenuPositionComponent[] pSlotPivots;
    
    [Header("Background Base")]
    public clMenuColorFader         baseColorFader;

    [Header("Telbetor Square")]
    public Transform                telbetorSquarePivot;

    /// <summary>
    /// Deactivated in EvaluateTelbetorSquare during Start.
    /// </summary>
    public GameObject editorTelbetorDummy;

    [Header("Score Data")]
    public TextMesh[]               pDataDesc;                          // Data Description...
    /// <summary>
    /// Indexed by the DV_ constants, like pDataDesc, so both arrays need at least DATA_FIELD_COUNT
    /// entries.
    /// </summary>
    public TextMesh[]               pDataValues;                        // Data Values...    
    /// <summary>
    /// Shown only on a new best score, where it takes the place of the best-score description and
    /// value.
    /// </summary>
    public TextMesh                 txtNewBestInfo;                     // Not txtScoreNewBest :( that was to much HUED!

    [Header("Button Components")]
    public clMenuTouchComponent     tcBtnMenu;
    public clMenuTouchComponent     tcBtnShop;
    public clMenuTouchComponent     tcBtnRate;
    public clMenuTouchComponent     tcBtnFacebook;
    public clMenuTouchComponent     tcBtnGameCenter;

    [Header("Cards")]
    public clMenuCardGetGems        cardGetGems;
    public clMenuCardGift           cardGift;
    public clMenuCardUnlockBall     cardUnlockBall;
    public clMenuCardNightMode      cardNightMode;
    public clMenuCardRate           cardRate;
    public clMenuCardShare          cardShare;

    [Header("Sprites")]
    public Sprite                   sprGreyButton;                          // Button text normal...
    public Sprite                   sprOrangeButton;                       // Button text selected...
    public Sprite                   sprBlueButton;

    /* -------------------------------------------
		Private
	------------------------------------------- */
    private const int cCARD_ID_NONE = -1;
    /// <summary>
    /// Card ids are used only to choose between cards inside the slot evaluations. cCARD_ID_NONE
    /// leaves slot 2 empty.
    /// </summary>
    private const int cCARD_ID_GET_GEMS = 0;
    private const int cCARD_ID_GIFT = 1;
    private const int cCARD_ID_UNLOCK_BALL = 2;
    private const int cCARD_ID_NIGHT_MODE = 3;
    private const int cCARD_ID_RATE = 4;
    private const int cCARD_ID_SHARE = 5;


    /// <summary>
    /// States of Update. The values only need to differ from each other.
    /// </summary>
    private const int STATE_WAIT_STOP_MOVING = 0;
    private const int STATE_BANGING_VALUES = 1;
    private const int STATE_IDLE = 40;


    private int currentState;
    /// <summary>
    /// One-shot latch: once CheckDelayedButtonActivation enables input, it stops checking.
    /// DisableButtons does not reset it.
    /// </summary>
    private bool hasEnabledButtons;

    /// <summary>
    /// Buttons that start disabled and are enabled together once the menu has settled.
    /// </summary>
    private List<clMenuTouchComponent>  delayedActivationButtons;
    /// <summary>
    /// Only the cards actually shown. These are the cards that get Refresh, input enabling and
    /// CleanUp.
    /// </summary>
    private List<clMenuCard> cardList;

    /// <summary>
    /// BANG_STATE_BANG_DEAD has no case in ProcessMenuValuesBang, so once it is reached further
    /// calls do nothing.
    /// </summary>
    private const int BANG_STATE_SETUP_NEXT_BANG_FIELD = 1;
    private const int BANG_STATE_BANG_FIELD = 2;
    private const int BANG_STATE_BANG_OVER = 30;
    private const int BANG_STATE_BANG_DEAD = 60;
    /// <summary>
    /// Each field's step size is target / 5 with integer division. For example, a target of 1234
    /// gives steps of 246: five steps reach 1230 and the sixth clamps to 1234.
    /// </summary>
    private const int INCREMENT_STEPS_PER_FIELD = 5;
    /// <summary>
    /// A step fires when the accumulated time exceeds 0.016 s, which is about one step per frame at
    /// 60 frames per second.
    /// </summary>
    private const float INCREMENT_DELAY_PER_STEP = 0.016f;


    /// <summary>
    /// Shared indices into pDataDesc, pDataValues, dataTargetValues and dataBufferValues.
    /// </summary>
    public const int DV_LEVEL_SCORE = 0;
    public const int DV_BEST_SCORE = 1;
    public const int DV_CURRENCY = 2;
    public const int DATA_FIELD_COUNT = 3;

    /// <summary>
    /// Filled through ref parameters by the profile manager's mGetScore.
    /// </summary>
    private struct  stScore
    {
        public int pPrevious;
        public int pCurrent;
        public int pBest;
        public bool pNewBest;
    }
    private stScore pScore;

    /// <summary>
    /// Static currency value that the currency field counts up from. It is read in
    /// SetupMenuDataValuesBang and is not assigned in this class.
    /// </summary>
    public static int oldStarCount;

    private int bangState;
    private int currentFieldIndex;
    /// <summary>
    /// Final value each field counts to.
    /// </summary>
    private int[] dataTargetValues;
    /// <summary>
    /// Value each field currently shows while counting.
    /// </summary>
    private int[] dataBufferValues;
    private int currentFieldIncrementAmmount;
    private float incrementElapsedTime;

    /// <summary>
    /// Toggles every step so the point sound plays on every other step.
    /// </summary>
    private bool soundCounterFlipState;


    /// <summary>
    /// Currency reward animation: ExecuteProcessCurrencyUpdate steps processCurrencyStartValue
    /// toward processCurrencyEndValue by processCurrencyIncrement each frame while
    /// processCurrencyUpdate is set.
    /// </summary>
    private bool processCurrencyUpdate;
    private int processCurrencyStartValue;
    private int processCurrencyEndValue;
    private int processCurrencyIncrement;

    /// <summary>
    /// When true, slot 2 is left empty, the square is activated once the main pivot is idle and
    /// after a card ends, and it is removed on spring-out and when a card starts.
    /// EvaluateTelbetorSquare sets it to false.
    /// </summary>
    private bool telbetorSquareIsActiveThisFrame;
    
    /* -------------------------------------------
		Start/Clean
	------------------------------------------- */
    void Start()
	{
        // Both lists must exist before AddDefaultButtonsToDelayedActivation and the slot
        // evaluations add to them.
        delayedActivationButtons = new List<clMenuTouchComponent>();
        cardList = new List<clMenuCard>();
        AddDefaultButtonsToDelayedActivation();

        // 1- Play menu music, with proper reset...
        PlayMusicMenu();

        // Sets up the field texts and targets before the first Update, so the first frame already
        // shows the starting values.
        SetupMenuDataValuesBang();

        // 2 - Update general menu language...
        UpdateMenuLanguage();


        // Must run before EvaluateSlot_2, which reads telbetorSquareIsActiveThisFrame.
        EvaluateTelbetorSquare();

        // Card objects are activated before the slot evaluations call Setup and the readiness
        // checks on them.
        EnableAllCardGameObjects();

        EvaluateSlot_0();
        EvaluateSlot_1();
        EvaluateSlot_2();
            
        // Counting starts only after Update sees pMainPivot idle.
        currentState = STATE_WAIT_STOP_MOVING;
	}
    /// <summary>
    /// Called from UnRegisterObservers. Afterwards both lists are null, so Update, DisableButtons
    /// and RefreshSlots must not run on this instance again.
    /// </summary>
    private void CleanUp()
    {
        delayedActivationButtons.Clear();
        delayedActivationButtons = null;


        foreach (clMenuCard card in cardList)
        {
            card.CleanUp();
        }

        cardList.Clear();
        cardList = null;
    }
   
    /* -------------------------------------------
		Setup Cards
	------------------------------------------- */
    private void EnableAllCardGameObjects()
    {
        // Enable all to get updates, but only some will be showing...
        cardGetGems.gameObject.SetActive(true);
        cardGift.gameObject.SetActive(true);
        cardUnlockBall.gameObject.SetActive(true);
        cardNightMode.gameObject.SetActive(true);
        cardRate.gameObject.SetActive(true);
        cardShare.gameObject.SetActive(true);
    }
    /// <summary>
    /// The gem card is set up and then shown only if it reports ready. Either way it receives Show
    /// or Hide.
    /// </summary>
    private void EvaluateSlot_0()
    {
        cardGetGems.Setup();
        
        if (cardGetGems.IsReadyToShow())
        {
            cardGetGems.Show();
            cardList.Add(cardGetGems);
        }
        else
        {
            cardGetGems.Hide();
        }
    }
    /// <summary>
    /// Static, so the last choice survives the menu being rebuilt.
    /// </summary>
    private static int slot_1_LastActiveCard = cCARD_ID_UNLOCK_BALL; // To show diferent one
    /// <summary>
    /// Chooses one of the gift and unlock-ball cards for slot 1. Traced through all four
    /// combinations, the gift card wins when IsGiftReadyToShow is true and either the gift is
    /// collectable or no ball is ready to unlock. For example, a showable but not collectable gift
    /// with a ball ready gives the unlock card.
    /// </summary>
    private void EvaluateSlot_1()
    {
        cardUnlockBall.Setup();
        cardGift.Setup();

        int activeCardIndex = cCARD_ID_UNLOCK_BALL;
        
        // True when both conditions hold or neither holds. The else-if branch below covers the
        // case where exactly one holds.
        if ((cardUnlockBall.IsReadyToUnlockBall() && cardGift.IsGiftReadyToCollect()) || (!cardUnlockBall.IsReadyToUnlockBall() && !cardGift.IsGiftReadyToCollect()))
        {
            if (cardUnlockBall.IsReadyToUnlockBall() && cardGift.IsGiftReadyToCollect())
            {
                if (cardGift.IsGiftReadyToCollect() && cardGift.IsGiftReadyToShow())
                {
                    activeCardIndex = cCARD_ID_GIFT;
                }
                else
                {
                    activeCardIndex = cCARD_ID_UNLOCK_BALL;
                }
            }
            else if (cardGift.IsGiftReadyToShow())
            {
                activeCardIndex = cCARD_ID_GIFT;
            }
            else
            {
                activeCardIndex = cCARD_ID_UNLOCK_BALL;
            }
        }
        else if (cardGift.IsGiftReadyToCollect() && cardGift.IsGiftReadyToShow())
        {
            activeCardIndex = cCARD_ID_GIFT;
        }
        else
        {
            activeCardIndex = cCARD_ID_UNLOCK_BALL;
        }
        
        // The chosen card is shown and added to cardList, and the other is hidden, so only one
        // slot-1 card ever receives refreshes and input.
        if (activeCardIndex == cCARD_ID_GIFT)
        {   
            cardGift.Show();
            cardList.Add(cardGift);
            
            cardUnlockBall.Hide();

            slot_1_LastActiveCard = cCARD_ID_GIFT;
        }
        else
        {
            cardUnlockBall.Show();
            cardList.Add(cardUnlockBall);

            cardGift.Hide();

            slot_1_LastActiveCard = cCARD_ID_UNLOCK_BALL;
        }
    }
    /// <summary>
    /// Slot 2 priority is rate, then a rewarded share, then night mode, and otherwise the share
    /// card. An active telbetor square overrides all of these and leaves the slot empty.
    /// </summary>
    private void EvaluateSlot_2()
    {
        cardNightMode.Setup();
        cardRate.Setup();
        cardShare.Setup();
        

        // The share card is the fallback when none of the checks below pass.
        int activeCardIndex = cCARD_ID_SHARE;

        // We are going for a persistent driven gameover card... Everything is tweakable and triggered by the cards themselves!
        if (cardRate.IsReadyToShowOnGameOver())
        {
            activeCardIndex = cCARD_ID_RATE;
        }
        else if (cardShare.IsSharingRewarded() == true)
        {
            activeCardIndex = cCARD_ID_SHARE;
        }
        else if (cardNightMode.IsReadyToShowOnGameOver())
        {
            activeCardIndex = cCARD_ID_NIGHT_MODE;
        }

        // Applied after the priority checks so it overrides them.
        if (telbetorSquareIsActiveThisFrame == true)
        {
            activeCardIndex = cCARD_ID_NONE;
        }

        switch (activeCardIndex)
        {
            case cCARD_ID_SHARE:
                
                cardShare.Show();
                cardList.Add(cardShare);

                cardRate.Hide();
                cardNightMode.Hide();
            break;

            case cCARD_ID_RATE:
                
                cardRate.Show();
                cardList.Add(cardRate);
                
                cardShare.Hide();
                cardNightMode.Hide();
            break;

            case cCARD_ID_NIGHT_MODE:
                cardNightMode.Show();
                cardList.Add(cardNightMode);

                cardShare.Hide();
                cardRate.Hide();
            break;

            // Nothing is added to cardList here, so no slot-2 card gets refreshes or input.
            case cCARD_ID_NONE:
                
                cardNightMode.Hide();
                cardShare.Hide();
                cardRate.Hide();
            break;
        }
    }
    /// <summary>
    /// Refreshes only cards in cardList. Hidden cards are skipped.
    /// </summary>
    private void RefreshSlots()
    {
        foreach (clMenuCard card in cardList)
        {
            card.Refresh();
        }
    }

    



    /* -------------------------------------------
		UpdateMenuLanguage
	------------------------------------------- */
    private void UpdateMenuLanguage()
    {        
    }

    
    /* -------------------------------------------
		Score Setup
	------------------------------------------- */
    private void SetupMenuDataValuesBang()
    {
        // The description text and its scale both come from per-language tables indexed by the
        // current language index.
        pDataDesc[DV_BEST_SCORE].text = clLocStrings.cLST_SUB_GAME_OVER_DESC_BEST[clGameData.pLocalization.pLanguageIdx];
        pDataDesc[DV_BEST_SCORE].transform.localScale = clLocStrings.cLVEC_LST_SUB_GAME_OVER_DESC_BEST[clGameData.pLocalization.pLanguageIdx];

        // Allocated here, so this method must run before ResetValueFields or any counting.
        dataTargetValues = new int[DATA_FIELD_COUNT];
        dataBufferValues = new int[DATA_FIELD_COUNT];

        // All four score values come back through ref parameters.
        clGameRefs.pProfileManager.mGetScore(ref pScore.pPrevious, ref pScore.pCurrent, ref pScore.pBest, ref pScore.pNewBest);

        dataTargetValues[DV_LEVEL_SCORE] = pScore.pCurrent; 
        dataTargetValues[DV_BEST_SCORE] = pScore.pBest;
        // The currency target is the token count at the moment the menu starts.
        dataTargetValues[DV_CURRENCY] = clGameRefs.pProfileManager.mGetShopTokens();
        // Baseline for later reward animations: UpdatePlayerCurrency compares new token counts
        // against this value.
        processCurrencyEndValue = dataTargetValues[DV_CURRENCY];

        // Zeroes every buffer and shows "0". The best and currency rows are overwritten below, so
        // only the level score counts up from 0.
        ResetValueFields();

        // Static flag read by the share card.
        clMenuCardShare.playerDidBestScoreThisGameover = pScore.pNewBest;

        // With a new best, the best row is hidden, the new-best text is shown, and the best
        // field's buffer starts at the previous best.
        if (pScore.pNewBest)
        {
            dataBufferValues[DV_BEST_SCORE] =  pScore.pPrevious;

            pDataValues[DV_BEST_SCORE].text = clAuxFunctions.mFormatValue(pScore.pPrevious);

            txtNewBestInfo.gameObject.SetActive(true);
            txtNewBestInfo.text =  clLocStrings.cLST_SUB_GAME_OVER_NEW_BEST[clGameData.pLocalization.pLanguageIdx];

            clMenuScaler bestInfoScaler = txtNewBestInfo.GetComponent<clMenuScaler>();
            bestInfoScaler.scaledInScale = clLocStrings.cLVEC_LST_SUB_GAME_OVER_NEW_BEST[clGameData.pLocalization.pLanguageIdx];
            // The scaled-out scale swaps the x and y of the scaled-in scale. For example, (1.2,
            // 0.9, 1) becomes (0.9, 1.2, 1).
            bestInfoScaler.scaledOutScale = new Vector3(bestInfoScaler.scaledInScale.y, bestInfoScaler.scaledInScale.x, bestInfoScaler.scaledInScale.z);

            pDataDesc[DV_BEST_SCORE].gameObject.SetActive(false);
            pDataValues[DV_BEST_SCORE].gameObject.SetActive(false);
        }
        else
        {
            // The buffer already equals the target, so counting this field finishes on its first
            // step.
            dataBufferValues[DV_BEST_SCORE] = pScore.pBest;

            pDataValues[DV_BEST_SCORE].text = clAuxFunctions.mFormatValue( pScore.pBest);

            txtNewBestInfo.gameObject.SetActive(false);
            
            pDataDesc[DV_BEST_SCORE].gameObject.SetActive(true);
            pDataValues[DV_BEST_SCORE].gameObject.SetActive(true);
        }

        // The currency field counts from oldStarCount up to the current token count.
        dataBufferValues[DV_CURRENCY] = oldStarCount; 
            
        pDataValues[DV_CURRENCY].text = clAuxFunctions.mFormatValue(oldStarCount)  + string.Empty;
    }
    /// <summary>
    /// Resets the counter so the next ProcessMenuValuesBang call picks the first field.
    /// </summary>
    private void StartMenuBangProcess()
    {
        bangState = BANG_STATE_SETUP_NEXT_BANG_FIELD;

        // -1 so that the pre-increment in BANG_STATE_SETUP_NEXT_BANG_FIELD lands on field 0.
        currentFieldIndex = -1; // Won't be the first one, because of calculations, but will. If something happened and we reboot while in the FIRST one, it will be a hit any way...
    }
    /// <summary>
    /// Writes every field's text, so pDataValues must have DATA_FIELD_COUNT non-null entries.
    /// </summary>
    private void ResetValueFields()
    {
       
        for (int index = 0; index < DATA_FIELD_COUNT; index++)
        {           
            dataBufferValues[index] = 0; // Zero it...
            pDataValues[index].text = dataBufferValues[index].ToString();
        }
    }
    /* -------------------------------------------
		ProcessMenuValuesBang
	------------------------------------------- */
    private void ProcessMenuValuesBang()
	{
        // Called once per frame by Update while in STATE_BANGING_VALUES. Each call does at most
        // one state's work.
        switch (bangState)
        {
            case BANG_STATE_SETUP_NEXT_BANG_FIELD:

                // Moves past the field just finished, then the loop skips any field whose target
                // is zero.
                currentFieldIndex++;
                
                // With only three fields, the loop always leaves through the index check long
                // before 500 iterations.
                int protectionCounter = 0; // you know... sometimes things happen, i don't want to test what cannot be tested!
                while (true)
                {
                    protectionCounter++;

                    if (currentFieldIndex >= DATA_FIELD_COUNT)
                    {
                        break;
                    }

                    // A field with a zero target is skipped and keeps whatever text setup gave it.
                    if (dataTargetValues[currentFieldIndex] != 0)
                    {
                        break;
                    }

                    currentFieldIndex++;

                    if(protectionCounter > 500)
                    {
                        Debug.Log("WARNING: Loop prevent trigger! Something is wrong...");
                        break;
                    }
                }

                // Scales in the description and value of the field about to count. The null checks
                // let a missing entry or scaler pass silently.
                if (currentFieldIndex < DATA_FIELD_COUNT)
                {
                    if(pDataDesc[currentFieldIndex] != null )
                    {
                        clMenuScaler scaleComponent = pDataDesc[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
                        if(scaleComponent != null )
                        {
                            scaleComponent.ScaleIn(false);
                        }
                    }
                    if (pDataValues[currentFieldIndex] != null)
                    {
                        clMenuScaler scaleComponent = pDataValues[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
                        if (scaleComponent != null)
                        {
                            scaleComponent.ScaleIn(false);
                        }
                    }

                    // Integer division by INCREMENT_STEPS_PER_FIELD. Targets below 5 give 0, which
                    // is raised to 1, so a target of 3 counts up one per step.
                    currentFieldIncrementAmmount = (dataTargetValues[currentFieldIndex]/INCREMENT_STEPS_PER_FIELD);

                    if (currentFieldIncrementAmmount <= 0)
                    {
                        currentFieldIncrementAmmount = 1;
                    }

                    
                    incrementElapsedTime = 0;
                    bangState = BANG_STATE_BANG_FIELD;
                }
                else
                {
                    // No field left to count, so the next call finishes the process.
                    bangState = BANG_STATE_BANG_OVER;
                }
            break;


            case BANG_STATE_BANG_FIELD:

                // Time accumulates across frames until the step delay is exceeded, then resets to
                // 0 after each step.
                incrementElapsedTime += Time.deltaTime;
	           
                if (incrementElapsedTime > INCREMENT_DELAY_PER_STEP)
                {
                    if (soundCounterFlipState)
                    {
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_GAME_POINT);
                    }

                    soundCounterFlipState = !soundCounterFlipState;

                    incrementElapsedTime = 0;

                    // One step per delay period for the current field.
                    dataBufferValues[currentFieldIndex] += currentFieldIncrementAmmount;

                    // The clamp also covers a buffer that starts above its target, such as
                    // oldStarCount above the current tokens. That field jumps straight to its
                    // target on its first step.
                    if (dataBufferValues[currentFieldIndex] >= dataTargetValues[currentFieldIndex])
                    {
                        dataBufferValues[currentFieldIndex] = dataTargetValues[currentFieldIndex];

                        if (pDataDesc[currentFieldIndex] != null)
                        {
                            clMenuScaler scaleComponent = pDataDesc[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
                            if (scaleComponent != null)
                            {
                                scaleComponent.ScaleOut(false);
                            }
                        }


                        if (pDataValues[currentFieldIndex] != null)
                        {
                            clMenuScaler scaleComponent = pDataValues[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
                            if (scaleComponent != null)
                            {
                                scaleComponent.SetScaledOut();
                            }
                        }

                       
                        // The next field is chosen on the next call, not in this frame.
                        bangState = BANG_STATE_SETUP_NEXT_BANG_FIELD;
                    }
                  
                    if (currentFieldIndex == DV_CURRENCY)
                    {
                        pDataValues[currentFieldIndex].text = clAuxFunctions.mFormatValue(dataBufferValues[currentFieldIndex]) + string.Empty;
                    }
                    else
                    {
                        pDataValues[currentFieldIndex].text = clAuxFunctions.mFormatValue(dataBufferValues[currentFieldIndex]);
                    }
                }
            break;

            // Ends counting: Update stops calling ProcessMenuValuesBang once the state is idle.
            case BANG_STATE_BANG_OVER:

                bangState = BANG_STATE_BANG_DEAD;
                currentState = STATE_IDLE;
                break;
           
        }
	}
    /// <summary>
    /// Skips the rest of the counting. It marks the menu idle, scales every row to its finished
    /// look and writes every target directly. Called before the state is idle, even before counting
    /// has started, it prevents counting from ever starting. bangState is left unchanged.
    /// </summary>
    private void MenuBangCutTheCrap()
    {
        if (currentState != STATE_IDLE)
        {
            currentState = STATE_IDLE;

            for (int index = 0; index < DATA_FIELD_COUNT; index++)
            {           
                
                if (pDataDesc[index] != null)
                {
                    clMenuScaler scaleComponent = pDataDesc[index].gameObject.GetComponent<clMenuScaler>();
                    if (scaleComponent != null)
                    {
                        scaleComponent.ScaleOut(false);
                    }
                }


                if (pDataValues[index] != null)
                {
                    clMenuScaler scaleComponent = pDataValues[index].gameObject.GetComponent<clMenuScaler>();
                    if (scaleComponent != null)
                    {
                        scaleComponent.SetScaledOut();
                    }
                }

                pDataValues[index].text = clAuxFunctions.mFormatValue(dataTargetValues[index]);
            }
        }
    }

    /* -------------------------------------------
		SpringComponents
	------------------------------------------- */
    public override void SpringInComponents()
    {
        
        // Staggered delays: the top pivots at 0, the slot pivots at 0.2, the main pivot at 0.5 and
        // the menu-button pivot at 0.6.
        pTopPivot.SpringToShowingPosition(0f);
        pTopLeftPivot.SpringToShowingPosition(0f);
        pTopRightPivot.SpringToShowingPosition(0f);

        for (int cardSlotIndex = 0; cardSlotIndex < pSlotPivots.Length;cardSlotIndex ++)
        {
            pSlotPivots[cardSlotIndex].SpringToShowingPosition(0.2f);
        }

        pMainPivot.SpringToShowingPosition(0.5f);
        pMenuBtnPivot.SpringToShowingPosition(0.6f);

        baseColorFader.FadeIn(false);
    }
    public override void SpringOutComponents()
    {
        // The square is removed before the pivots start hiding.
        if (telbetorSquareIsActiveThisFrame == true)
        {
            RemoveTelbeTorSquare();
        }

        // Everything hides at once, with no delay.
        pTopPivot.SpringToHiddenPosition(0);
        pTopLeftPivot.SpringToHiddenPosition(0);
        pTopRightPivot.SpringToHiddenPosition(0);

        for (int cardSlotIndex = 0; cardSlotIndex < pSlotPivots.Length; cardSlotIndex++)
        {
            pSlotPivots[cardSlotIndex].SpringToHiddenPosition(0);
        }


        pMainPivot.SpringToHiddenPosition(0);
        pMenuBtnPivot.SpringToHiddenPosition(0);

        baseColorFader.FadeOut(false);
    }

    /* -------------------------------------------
	    SNAP
    ------------------------------------------- */
    public void NTF_GLITCH_SNAP_HIDE_PIVOTS()
    {
        // Moves only the slot pivots, instantly and without springing.
        for (int cardSlotIndex = 0; cardSlotIndex < pSlotPivots.Length; cardSlotIndex++)
        {
            pSlotPivots[cardSlotIndex].SnapToHiddenPosition();
        }
    }
    public void NTF_GLITCH_SNAP_SHOW_PIVOTS()
    {
        for (int cardSlotIndex = 0; cardSlotIndex < pSlotPivots.Length; cardSlotIndex++)
        {
            pSlotPivots[cardSlotIndex].SnapToShowingPosition();
        }
    }

    /* -------------------------------------------
		Observer
	------------------------------------------- */
    public override void RegisterObservers()
    {
        // Each registered name matches a handler method in this class. UnRegisterObservers removes
        // the same set.
        base.RegisterObservers();
        
        clNotificationCenter.AddObserver(this, "NTF_GO_MENU_BTN");
        clNotificationCenter.AddObserver(this, "NTF_BTN_LIKE");
        clNotificationCenter.AddObserver(this, "NTF_BTN_RATE_APP");
        clNotificationCenter.AddObserver(this, "NTF_BTN_GAME_CENTER");
        clNotificationCenter.AddObserver(this, "NTF_BTN_SHOP");

        clNotificationCenter.AddObserver(this, "NTF_GLITCH_SNAP_HIDE_PIVOTS");
        clNotificationCenter.AddObserver(this, "NTF_GLITCH_SNAP_SHOW_PIVOTS");
       
        clNotificationCenter.AddObserver(this, "NTF_GAMEOVER_VIDEO_REWARD_RECIEVED");
        clNotificationCenter.AddObserver(this, "NTF_GAME_OVER_GIFT_RECEIVED");
        clNotificationCenter.AddObserver(this, "NTF_GAME_OVER_UNLOCKED_BALL");
        clNotificationCenter.AddObserver(this, "NTF_GAME_OVER_RATE_PRESSED");
        clNotificationCenter.AddObserver(this, "NTF_GAME_OVER_SHARE_REWARD_RECEIVED");
        
        clNotificationCenter.AddObserver(this, "NTF_GAME_OVER_CARD_START");
        clNotificationCenter.AddObserver(this, "NTF_GAME_OVER_CARD_END");
    }
    public override void UnRegisterObservers()
    {
        // Removes every name added in RegisterObservers, then releases the lists through CleanUp.
        base.UnRegisterObservers();
        clNotificationCenter.RemoveObserver(this, "NTF_GO_MENU_BTN");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_LIKE");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_RATE_APP");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_GAME_CENTER");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_SHOP");
        clNotificationCenter.RemoveObserver(this, "NTF_GLITCH_SNAP_HIDE_PIVOTS");
        clNotificationCenter.RemoveObserver(this, "NTF_GLITCH_SNAP_SHOW_PIVOTS");
       
        clNotificationCenter.RemoveObserver(this, "NTF_GAMEOVER_VIDEO_REWARD_RECIEVED");
        clNotificationCenter.RemoveObserver(this, "NTF_GAME_OVER_GIFT_RECEIVED");
        clNotificationCenter.RemoveObserver(this, "NTF_GAME_OVER_UNLOCKED_BALL");
        clNotificationCenter.RemoveObserver(this, "NTF_GAME_OVER_RATE_PRESSED");
        clNotificationCenter.RemoveObserver(this, "NTF_GAME_OVER_SHARE_REWARD_RECEIVED");

        clNotificationCenter.RemoveObserver(this, "NTF_GAME_OVER_CARD_START");
        clNotificationCenter.RemoveObserver(this, "NTF_GAME_OVER_CARD_END");

        CleanUp();
    }

    /* -------------------------------------------
	    Update
    ------------------------------------------- */
    void Update()
	{

        // Moves from waiting, to counting, to idle. Nothing leaves STATE_IDLE.
        switch (currentState)
        {
            case STATE_WAIT_STOP_MOVING:

                // Counting waits for the main pivot to settle after its delayed spring-in.
                if (pMainPivot.IsIdle())
                {
                    if( telbetorSquareIsActiveThisFrame == true )
                    {
                        ActivateTelbetorSquare();
                    }
                    StartMenuBangProcess();
                    currentState = STATE_BANGING_VALUES;                    
                }

            break;

            case STATE_BANGING_VALUES:

                ProcessMenuValuesBang();
                
            break;

            case STATE_IDLE:
            
            break;
        }


        // Runs every frame in every state, so buttons can enable even while the values are still
        // counting.
        CheckDelayedButtonActivation();


        // LOCAL CURRENCY UPDATE
        if( processCurrencyUpdate == true )
        {
            // One currency step per frame until the end value is reached.
            ExecuteProcessCurrencyUpdate();            
        }
	}

    /* -------------------------------------------
	    CheckActivationButtons
    ------------------------------------------- */
    private void AddDefaultButtonsToDelayedActivation()
    {
        // Resets the latch and disables input on every listed button until
        // CheckDelayedButtonActivation enables them.
        hasEnabledButtons = false;

        // Has activation order
        delayedActivationButtons.Add(tcBtnMenu);

       
        delayedActivationButtons.Add(tcBtnShop);
        delayedActivationButtons.Add(tcBtnRate);
        delayedActivationButtons.Add(tcBtnFacebook);
        delayedActivationButtons.Add(tcBtnGameCenter);
                                      
        foreach ( clMenuTouchComponent button in delayedActivationButtons )
        {
            button.SetInputEnabled(false);
        }
    }
    /// <summary>
    /// Enables all listed buttons and every shown card once the menu manager is idle. On desktop it
    /// waits until Fire1 is not held, and on other devices until no touch is down. A press already
    /// in progress when the menu settles therefore does not reach the buttons.
    /// </summary>
    private void CheckDelayedButtonActivation()
    {
        if (hasEnabledButtons == false)
        {
            if (clGameRefs.pMenuManager.pScript.IsMenuIdle() == true)
            {
               
                bool prevent = false;

                if (SystemInfo.deviceType == DeviceType.Desktop  )
                {
                    if (Input.GetButton("Fire1"))
                    {
                        prevent = true;
                    }
                }
                else if (Input.touchCount > 0)
                {
                    prevent = true;
                }


                if (prevent == false )
                {
                    

                    for (int index = 0; index < delayedActivationButtons.Count; index++)
                    {
                        delayedActivationButtons[index].SetInputEnabled(true);
                    }


                    // Only cards in cardList are enabled, so hidden cards stay without input.
                    for (int index = 0; index < cardList.Count; index++)
                    {
                        cardList[index].SetInputEnable(true);
                    }

                    hasEnabledButtons = true;
                }
            }
        }
    }

    /// <summary>
    /// Disables input on all buttons and shown cards. hasEnabledButtons stays true, so they are not
    /// re-enabled automatically.
    /// </summary>
    public void DisableButtons()
    {
        for (int index = 0; index < delayedActivationButtons.Count; index++)
        {
            delayedActivationButtons[index].SetInputEnabled(false);
        }


        for (int index = 0; index < cardList.Count; index++)
        {
            cardList[index].SetInputEnable(false);
        }
    }
    

    /* -------------------------------------------
	    BUTTONS
    ------------------------------------------- */
    public void NTF_GO_MENU_BTN()
    {
        // Input is disabled first so no further presses arrive while the menu clears. The values
        // are then forced to their final state.
        DisableButtons();

        MenuBangCutTheCrap();

        if (processCurrencyUpdate == true )
        {
            // Stops the looping currency sound if a reward animation is still running.
            clGameRefs.pSoundManager.mStopSound(clGameDefs.cSOUND_CURRENCY_INC_LOOP);
        }
        
        // Hides the ad control, asks the menu manager to clear, and hands control to the game
        // manager.
        clGameRefs.pAdManager.mCtrlShow(false);
        clGameRefs.pMenuManager.pScript.RequestClearMenu();
        clGameRefs.pGameManager.mEventBtMenu();
    }

    public void NTF_BTN_SHOP()
    {
        // Finishes the counting before leaving for the shop. Unlike the menu button, buttons are
        // not disabled here.
        MenuBangCutTheCrap();

        clGameRefs.pAdManager.mCtrlShow(false);
        clGameRefs.pMenuManager.pScript.RequestClearMenu();
        clGameRefs.pGameManager.mEventBtShop();
    }
    /// <summary>
    /// Finishes the counting and then opens the leaderboard. The menu stays in place.
    /// </summary>
    public void NTF_BTN_GAME_CENTER()
    {
        MenuBangCutTheCrap();
        clGameCenterWrapper.pInstance.mShowLeaderboard();
    }

    public void NTF_BTN_RATE_APP()
    {
        // Notification Center callback doesn't handle parameters...
        clSubMain.ExecuteRateApp();
    }
    /// <summary>
    /// Needs internet access, which the check reports with a popup. The social product with index 0
    /// is unlocked without a purchase if it is not already owned, and then the external social call
    /// is made.
    /// </summary>
    public void NTF_BTN_LIKE()
    {
        if( clSubMain.VerifyInternetWithFeedbackPopup() == false )
        {
            return;
        }

        int shopItemID = clSubShop.GetSocialProductID(0);

        // SILENTLY unlocked on game over...
        if (clGameRefs.pProfileManager.mGetShopPurchaseState(shopItemID) == false)
        {          
            clSubShop.SilentUnlockProductByID(shopItemID);
        }

        clAndroidTools.mCallFacebook();
    }
    /* -------------------------------------------
	    mFireParticle -This can happen on each game, but usefull here...
    ------------------------------------------- */
    protected void mFireParticle(string aParticle, Vector3 aPosition, Transform theParent)
    {
        // An empty name loads nothing. Otherwise the prefab path gets a fixed prefix; for example,
        // "Spark" loads "Particles/PAR_Spark".
        if (aParticle.Length > 0)
        {
            string pname = "Particles/PAR_" + aParticle;
            GameObject go = Instantiate(Resources.Load(pname)) as GameObject;
            if (go != null)
            {
                go.name = aParticle;
                // The parent is set before localPosition so that aPosition is relative to
                // theParent.
                go.transform.parent = theParent;
                go.transform.localPosition = aPosition;
            }
        }
    }
    /* -------------------------------------------
		PlayMusic
	------------------------------------------- */
    public static void PlayMusicMenu()
    {
        // Starts menu music only if the track named "00_Menu" is not already playing, so returning
        // to the menu does not restart it.
        if (clGameRefs.pSoundManager.mIsMusicPlaying("00_Menu") == false)
        {
            clGameRefs.pSoundManager.mPlayMusic(clGameDefs.cMUSIC_MENU, true, 0);
        }
    }
    public static void PlayMusicGame()
    {
        // Only stops the current music.
        clGameRefs.pSoundManager.mStopMusic();
    }

    /* -------------------------------------------
	    UpdatePlayerCurrency
    ------------------------------------------- */
    private void UpdatePlayerCurrency()
    {
        // If the new token count is not above the last end value, the text is set at once and the
        // end value is lowered. Otherwise an animation starts from the last end value. For
        // example, going from 100 to 350 gives steps of 250 / 20 = 12, reaching 340 after 20
        // frames and clamping to 350 on the 21st. A second reward during an animation restarts it
        // from the previous end value.
        int currencyAmmount = clGameRefs.pProfileManager.mGetShopTokens();
        
        if (currencyAmmount <= processCurrencyEndValue)
        {
            pDataValues[DV_CURRENCY].text = clAuxFunctions.mGetNumberInKiloFormat(currencyAmmount);

            processCurrencyEndValue = currencyAmmount;
        }
        else
        {
            processCurrencyUpdate = true;
            processCurrencyStartValue = processCurrencyEndValue;
            processCurrencyEndValue = clGameRefs.pProfileManager.mGetShopTokens();
            processCurrencyIncrement = (processCurrencyEndValue - processCurrencyStartValue) / 20;

            // Differences under 20 would give a zero step, so the step is raised to 1.
            if (processCurrencyIncrement < 1)
            {
                processCurrencyIncrement = 1;
            }

            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CURRENCY_INC_LOOP, true);
        }
    }
    /// <summary>
    /// Advances the shown currency by one step. On reaching the end it clamps, swaps the looping
    /// sound for a single coin sound and stops the animation.
    /// </summary>
    private void ExecuteProcessCurrencyUpdate()
    {
        processCurrencyStartValue += processCurrencyIncrement; 
        if (processCurrencyStartValue >= processCurrencyEndValue)
        {
            clGameRefs.pSoundManager.mStopSound(clGameDefs.cSOUND_CURRENCY_INC_LOOP);
            clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_COIN);

            processCurrencyStartValue = processCurrencyEndValue;
            processCurrencyUpdate = false;
        }

        
        // Uses the kilo formatter, while the counting code uses mFormatValue.
        pDataValues[DV_CURRENCY].text = clAuxFunctions.mGetNumberInKiloFormat(processCurrencyStartValue);
    }

    /* -------------------------------------------
			EvaluateTelbetorSquare
		------------------------------------------- */
    private void EvaluateTelbetorSquare()
    {
        // Turns the dummy off and leaves the square inactive for this menu.
        editorTelbetorDummy.SetActive(false);

        telbetorSquareIsActiveThisFrame = false;
    }
    private void ActivateTelbetorSquare()
    {
        // A zero scale factor is replaced with 2.
        float scaleFactor = clIOSTools.mGetDisplayScaleFactor();
        if (scaleFactor == 0)
        {
	     	Debug.Log("ERROR: Scale factor is zero!");
            scaleFactor = 2;
        }

        Debug.Log("Scale factor is  " + scaleFactor);

          Debug.Log("Sub game over is idle... Showing square");

        Vector3 pos =  clGameRefs.pMenuCamera.pObject.GetComponent<Camera>().WorldToScreenPoint(telbetorSquarePivot.position);

        Debug.Log("Screen WIDTH " + Screen.width + " screen HEIGHT " + Screen.height);
    }
    public void RemoveTelbeTorSquare()
    {

    }

   /*----------------------------------
    * CARDS
    ----------------------------------*/
    public void NTF_GAMEOVER_VIDEO_REWARD_RECIEVED()
    {
        // Shows the new currency and lets the shown cards update their state.
        UpdatePlayerCurrency();
        RefreshSlots();
    }

    public void NTF_GAME_OVER_GIFT_RECEIVED()
    {
        // The square is reactivated, as when a card ends, before the currency and cards update.
        NTF_GAME_OVER_CARD_END();

        UpdatePlayerCurrency();
        RefreshSlots();
    }
    /// <summary>
    /// Same as the gift reward, and additionally snaps the slot pivots back to showing.
    /// </summary>
    private void NTF_GAME_OVER_UNLOCKED_BALL()
    {
        NTF_GAME_OVER_CARD_END();

        UpdatePlayerCurrency();
        RefreshSlots();

        NTF_GLITCH_SNAP_SHOW_PIVOTS();
    }
    /// <summary>
    /// The rate card stays in cardList after hiding, so later refreshes still reach it.
    /// </summary>
    public void NTF_GAME_OVER_RATE_PRESSED()
    {
        RefreshSlots();
        cardRate.Hide();
    }
   
    public void NTF_GAME_OVER_SHARE_REWARD_RECEIVED()
    {
        // The reward amount is read before IncrementRewardShareAmountIndex, so the index change
        // affects only the next share. Data is saved before the currency animation starts.
        clGameRefs.pProfileManager.mAddShopTokens(clMenuCardShare.GetCurrentRewardShareAmount());
        clGameRefs.pProfileManager.mSaveData();

        UpdatePlayerCurrency();
        RefreshSlots();

        cardShare.IncrementRewardShareAmountIndex();
        cardShare.Hide();
    }


    /*----------------------------------
     * TELBETOR SQUARE
    ----------------------------------*/
    public void NTF_GAME_OVER_CARD_START()
    {
        // Paired with NTF_GAME_OVER_CARD_END: a card starting removes the square, and a card
        // ending brings it back.
        if (telbetorSquareIsActiveThisFrame == true)
        {
            RemoveTelbeTorSquare();
        }
    }

    public void NTF_GAME_OVER_CARD_END()
    {
        if (telbetorSquareIsActiveThisFrame == true)
        {
            ActivateTelbetorSquare();
        }
    }
}
