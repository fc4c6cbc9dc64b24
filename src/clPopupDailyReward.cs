/*
 * Runs a daily reward cycle over the slots array, with rewards taken from a five-entry table and
 * all state kept in the profile manager: a current day index, a collected flag per slot and a
 * target time per slot. The static ShouldFireDailyRewardPopup decides whether to open the popup.
 * Start resets the schedule when there is no stored index or the current slot's window has ended,
 * then paints the slots and registers notification observers. Collecting a slot delivers its
 * reward, marks it collected, advances the index (resetting after the last slot) and repaints.
 * Update drives the countdown to rewardTargetTime and carries out close requests, and in debug
 * mode each 24-hour span becomes one minute.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class clPopupDailyReward : clPopup
{

    /// <summary>
    /// Reward table entry: rewardType holds one of the cDR_TYPE constants and rewardAmount the
    /// quantity granted. rewardParam is 0 in every entry.
    /// </summary>
    public struct stDailyRewardMetaData
    {
        public int rewardType;
        public int rewardAmount;
        public int rewardParam;


        public stDailyRewardMetaData(int rewardType, int rewardAmount, int rewardParam)
        {
            this.rewardType = rewardType;
            this.rewardAmount = rewardAmount;
            this.rewardParam = rewardParam;
        }
    }

    public const int cDR_TYPE_TOKENS = 0;
    public const int cDR_TYPE_JUMP_POINTS = 1;

    /// <summary>
    /// Length of each slot's window. After a reset, slot i is due i windows later, and a slot
    /// counts as expired once now passes its target plus one window.
    /// </summary>
    private const int cREWARD_TIME_FRAME_HOURS = 24;
    /// <summary>
    /// Replaces the 24-hour window when debugMode is set, so a whole cycle can be run through in
    /// minutes.
    /// </summary>
    private const float cDEBUG_TIME_FRAME_MINUTES = 1f;



    public static clPopupDailyReward.stDailyRewardMetaData cRewardSlot_0 = new clPopupDailyReward.stDailyRewardMetaData(cDR_TYPE_TOKENS, 100, 0);
    public static clPopupDailyReward.stDailyRewardMetaData cRewardSlot_1 = new clPopupDailyReward.stDailyRewardMetaData(cDR_TYPE_TOKENS, 200, 0);
    public static clPopupDailyReward.stDailyRewardMetaData cRewardSlot_2 = new clPopupDailyReward.stDailyRewardMetaData(cDR_TYPE_JUMP_POINTS, 300, 0);
    public static clPopupDailyReward.stDailyRewardMetaData cRewardSlot_3 = new clPopupDailyReward.stDailyRewardMetaData(cDR_TYPE_JUMP_POINTS, 400, 0);
    public static clPopupDailyReward.stDailyRewardMetaData cRewardSlot_4 = new clPopupDailyReward.stDailyRewardMetaData(cDR_TYPE_JUMP_POINTS, 800, 0);

    /// <summary>
    /// DeliverReward indexes this table by day index and clPopupDailyRewardSlot indexes it by
    /// slotID, so the slots array must not hold more than these five entries.
    /// </summary>
    public static clPopupDailyReward.stDailyRewardMetaData[] cDAILY_REWARD_META_DATA = new clPopupDailyReward.stDailyRewardMetaData[] { cRewardSlot_0, cRewardSlot_1, cRewardSlot_2, cRewardSlot_3, cRewardSlot_4 };



    [Header("Texts")]
    public TextMesh txtTitle;
    public TextMesh txtDesc;
    public TextMesh txtNextRewardTimerDesc;
    public TextMesh txtNextRewardTimer;



    [Header("Slots")]

    public clPopupDailyRewardSlot[] slots;


    [Header("Other Pivots")]
    public GameObject pivotNextRewardTimer;



    [Header("Buttons")]
    public clMenuTouchComponent tcCloseButton;



    /// <summary>
    /// Time the popup's countdown runs to. Start, SystemReset and ProfileAdvanceToNextSlot each set
    /// it from the profile.
    /// </summary>
    private DateTime rewardTargetTime;

    /// <summary>
    /// Set by the close notification and consumed in Update, so the dismissal happens on the next
    /// frame rather than inside the notification call.
    /// </summary>
    private bool requestClose;

    /// <summary>
    /// Cleared once the countdown passes zero, so the slots are repainted only once. It is set
    /// again after a collection.
    /// </summary>
    private bool doProcessRewardTimer = true;

    private static bool debugMode = false;


    /// <summary>
    /// Returns true on first run (index -1) or once the current slot's target has passed. Between
    /// them the two checks cover both the open window and the expired one, so the collected flag is
    /// only logged. Example: with a target of 10:00 and now 25 hours later, the second branch
    /// returns true and Start will reset. It returns false only before the target, or at exactly
    /// the target or target plus one window.
    /// </summary>
    public static bool ShouldFireDailyRewardPopup()
    {

        DateTime currentDateTime = DateTime.Now;


        int currentDayIndex = clGameRefs.pProfileManager.mGetDailyRewardCurrentDayIndex();





        if (debugMode)
        {
            Debug.Log("DR: Current Day Index : " + currentDayIndex);
        }



        // -1 means no cycle has been stored yet. Start resets the schedule when this popup opens.
        if (currentDayIndex == -1)
        {
            if (debugMode)
            {
                Debug.Log("DR: Pool - Should show first run");
            }

            return true;
        }


        DateTime slotDate = clGameRefs.pProfileManager.mGetDailyRewardTargetTime(currentDayIndex);
        bool collectedStatus = clGameRefs.pProfileManager.mGetDailyRewardSlotCollected(currentDayIndex);







        if (!debugMode)
        {

            if (DateTime.Compare(currentDateTime, slotDate) > 0 &&
                DateTime.Compare(currentDateTime, slotDate.AddHours(cREWARD_TIME_FRAME_HOURS)) < 0)
            {
                return true;
            }



            if (DateTime.Compare(currentDateTime, slotDate.AddHours(cREWARD_TIME_FRAME_HOURS)) > 0)
            {
                return true;
            }


        }
        else
        {
            Debug.Log("DR: collected : " + collectedStatus);
            Debug.Log("DR: target time : " + slotDate);


            if (DateTime.Compare(currentDateTime, slotDate) > 0 &&
                DateTime.Compare(currentDateTime, slotDate.AddMinutes(cDEBUG_TIME_FRAME_MINUTES)) < 0)
            {
                Debug.Log("DR: Should show, within time frame");
                return true;
            }


            if (DateTime.Compare(currentDateTime, slotDate.AddMinutes(cDEBUG_TIME_FRAME_MINUTES)) > 0)
            {
                Debug.Log("DR: Should show, time frame expired, needs system reset");
                return true;
            }



        }


        if (debugMode)
        {
            Debug.Log("DR: Won't show");
        }



        return false;
    }




    /// <summary>
    /// Order matters here. The reset must run before RefreshSlots so the slots are painted from the
    /// fresh schedule. The close button is enabled before RefreshSlots, which may hide it again
    /// while a reward is waiting.
    /// </summary>
    void Start()
    {


        doProcessRewardTimer = true;

        if (debugMode)
        {
            Debug.Log("WARNING: Daily reward is in debug mode 24h == 1 min.");
        }


        if (pivot == null)
        {
            Debug.Log("ERROR: Null components found on popup: " + gameObject.name);
        }

        txtTitle.text = clLocStrings.cLST_DR_TITLE[clGameData.pLocalization.pLanguageIdx];
        txtTitle.transform.localScale = clLocStrings.cLVEC_LST_DR_TITLE[clGameData.pLocalization.pLanguageIdx];
        txtTitle.transform.Translate(clLocStrings.cLVEC_LST_DR_TITLE_OFFSET[clGameData.pLocalization.pLanguageIdx]);


        txtDesc.text = clLocStrings.cLST_DR_DESC[clGameData.pLocalization.pLanguageIdx];
        txtDesc.transform.localScale = clLocStrings.cLVEC_LST_DR_DESC[clGameData.pLocalization.pLanguageIdx];


        txtNextRewardTimerDesc.text = clLocStrings.cLST_DR_NEXT_REWARD_IN[clGameData.pLocalization.pLanguageIdx];
        txtNextRewardTimerDesc.transform.localScale = clLocStrings.cLVEC_LST_DR_NEXT_REWARD_IN[clGameData.pLocalization.pLanguageIdx];








        int currentDayIndex = clGameRefs.pProfileManager.mGetDailyRewardCurrentDayIndex();





        // A reset is needed when there is no stored cycle or when the current slot's window has
        // ended. Example in normal mode: target Monday 10:00 and now Tuesday 10:01.
        bool systemReset = false;

        if (currentDayIndex == -1)
        {
            systemReset = true;
        }
        else
        {

            DateTime currentDateTime = DateTime.Now;
            rewardTargetTime = clGameRefs.pProfileManager.mGetDailyRewardTargetTime(currentDayIndex);

            if (!debugMode)
            {
                if (DateTime.Compare(currentDateTime, rewardTargetTime.AddHours(cREWARD_TIME_FRAME_HOURS)) > 0)
                {
                    systemReset = true;
                }
            }
            else
            {
                if (DateTime.Compare(currentDateTime, rewardTargetTime.AddMinutes(cDEBUG_TIME_FRAME_MINUTES)) > 0)
                {
                    systemReset = true;
                    Debug.Log("DR: Time frame expired, will do system reset");
                }
            }


        }



        if (systemReset)
        {
            // Passing false schedules slot 0 at now, so it can be collected at once and each slot
            // i follows i windows later.
            SystemReset(false);
        }




        tcCloseButton.gameObject.SetActive(true);




        RefreshSlots();

        // Each notification name matches a same-named method below. WillCleanup removes the same
        // three observers.
        clNotificationCenter.AddObserver(this, "NTF_DR_UNLOCK_SLOT");
        clNotificationCenter.AddObserver(this, "NTF_DR_BTN_CLOSE");
        clNotificationCenter.AddObserver(this, "NTF_RESTORE_DR_PIVOT_POSITION");
    }





    /// <summary>
    /// Paints every slot from the profile. Collected slots show done. The current slot shows
    /// collect once its target has passed, which also hides the close button so the reward has to
    /// be taken; before that it shows locked. All other slots stay locked. Rerun this after any
    /// change to the index, the flags or the target times.
    /// </summary>
    private void RefreshSlots()
    {

        int currentDayIndex = clGameRefs.pProfileManager.mGetDailyRewardCurrentDayIndex();

        // Set when the current slot is still waiting, so the slot after it is not also flagged as
        // the next one.
        bool multipleLockedSlotsBugBlocker = false;

        for (int i = 0; i < slots.Length; i++)
        {

            slots[i].SetSlotID(i);





            if (clGameRefs.pProfileManager.mGetDailyRewardSlotCollected(i))
            {
                slots[i].SetDone();
            }
            else if (i == currentDayIndex)
            {
                DateTime slotDate = clGameRefs.pProfileManager.mGetDailyRewardTargetTime(i);

                if (DateTime.Compare(DateTime.Now, slotDate) > 0)
                {
                    slots[i].SetCollect();
                    tcCloseButton.gameObject.SetActive(false);
                }
                else
                {
                    slots[i].SetLocked(slotDate, true);
                    multipleLockedSlotsBugBlocker = true;
                }
            }
            else
            {
                // Example: if current index 1 is not yet due, slot 1 is flagged as next and slot 2
                // gets false because the blocker is set. If slot 1 is collectable instead, slot 2
                // is flagged.
                bool shouldBeIncomingSlot = i == (currentDayIndex + 1) && !multipleLockedSlotsBugBlocker;

                if (!debugMode)
                {
                    slots[i].SetLocked(clGameRefs.pProfileManager.mGetDailyRewardTargetTime(i), shouldBeIncomingSlot);
                }
                else
                {
                    slots[i].SetLocked(clGameRefs.pProfileManager.mGetDailyRewardTargetTime(i), shouldBeIncomingSlot);
                }
            }
        }
    }







    /// <summary>
    /// Starts a fresh cycle: index 0, every collected flag cleared, and slot i due (i + offset)
    /// windows from now. In normal mode with offset true, slot 0 is due in 24 hours and slot 4 in
    /// 120 hours; with false, slot 0 is due now and slot 4 in 96 hours. Then it saves and points
    /// the countdown at slot 0.
    /// </summary>
    public void SystemReset(bool addOneDayLoopOffet)
    {
        if (debugMode)
        {
            Debug.Log("DR: System Reset");
        }




        clGameRefs.pProfileManager.mSetDailyRewardCurrentDayIndex(0);


        int addOneDayLoopOffsetAmount = (addOneDayLoopOffet) ? 1 : 0;


        if (debugMode && addOneDayLoopOffet)
        {
            Debug.Log("DR: Adding offset to target time after reset because of loop");
        }


        for (int i = 0; i < slots.Length; i++)
        {


            clGameRefs.pProfileManager.mSetDailyRewardSlotCollected(i, false);




            if (!debugMode)
            {
                clGameRefs.pProfileManager.mSetDailyRewardTargetTime(i, DateTime.Now.AddHours((i + addOneDayLoopOffsetAmount) * cREWARD_TIME_FRAME_HOURS));
            }
            else
            {
                clGameRefs.pProfileManager.mSetDailyRewardTargetTime(i, DateTime.Now.AddMinutes((i + addOneDayLoopOffsetAmount) * cDEBUG_TIME_FRAME_MINUTES));
            }
        }


        clGameRefs.pProfileManager.mSaveData();




        rewardTargetTime = clGameRefs.pProfileManager.mGetDailyRewardTargetTime(0);
    }



    /// <summary>
    /// Removes the three observers added in Start. The mission interface refresh is posted only
    /// when the main menu is the active sub menu.
    /// </summary>
    public override void WillCleanup()
    {
        base.WillCleanup();

        clNotificationCenter.RemoveObserver(this, "NTF_DR_UNLOCK_SLOT");
        clNotificationCenter.RemoveObserver(this, "NTF_DR_BTN_CLOSE");
        clNotificationCenter.RemoveObserver(this, "NTF_RESTORE_DR_PIVOT_POSITION");




        if (clGameRefs.pMenuManager.pScript.activeSubMenuIndex == clMenuManager.SUB_IDX_MAIN_MENU)
        {
            clNotificationCenter.PostNotification(this, "NTF_MISSION_INTERFACE_REFRESH_STATUS");
        }
    }




    /// <summary>
    /// The countdown runs every frame while enabled, and a pending close is handled after it.
    /// </summary>
    void Update()
    {
        if (doProcessRewardTimer)
        {
            ProcessUnlockRewardTimer();
        }


        if (requestClose)
        {
            requestClose = false;


            clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(popupID, false);
        }
    }



    /// <summary>
    /// Grants the reward for dayIndex, which must be within the five-entry table. It adds tokens or
    /// jump points to the profile and saves, and it sets the static fields on clPopupEarnedStars
    /// before requesting that popup. Tokens are passed as its gems type. An unknown type only logs,
    /// and the popup is still requested.
    /// </summary>
    private void DeliverReward(int dayIndex)
    {

        switch (cDAILY_REWARD_META_DATA[dayIndex].rewardType)
        {
            case cDR_TYPE_TOKENS: // Tokens

                clPopupEarnedStars.rewardAmount = cDAILY_REWARD_META_DATA[dayIndex].rewardAmount;
                clPopupEarnedStars.rewardType = clPopupEarnedStars.cREWARD_TYPE_GEMS;

                clPopupEarnedStars.allowOneMoreWithVideoReward = false;

                clGameRefs.pProfileManager.mAddShopTokens(cDAILY_REWARD_META_DATA[dayIndex].rewardAmount);
                clGameRefs.pProfileManager.mSaveData();

                break;


            case cDR_TYPE_JUMP_POINTS: // Jump Points

                clPopupEarnedStars.rewardAmount = cDAILY_REWARD_META_DATA[dayIndex].rewardAmount;
                clPopupEarnedStars.rewardType = clPopupEarnedStars.cREWARD_TYPE_JUMP_POINTS;

                clPopupEarnedStars.allowOneMoreWithVideoReward = false;

                clGameRefs.pProfileManager.mAddShopJumpPoints(cDAILY_REWARD_META_DATA[dayIndex].rewardAmount);
                clGameRefs.pProfileManager.mSaveData();

                break;


            default:
                Debug.Log("ERROR: DR reward type unknown or misconfigured for day index: " + dayIndex);
                break;
        }





        // Passes NTF_RESTORE_DR_PIVOT_POSITION, the notification observed in Start whose handler
        // springs this popup's pivot back after NTF_DR_UNLOCK_SLOT hid it.
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(
            clPopupManager.POPUP_ID_EARNED_STARS,
            clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx],
            clLocStrings.cLST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx],
            clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx],
            "NTF_RESTORE_DR_PIVOT_POSITION", false);


    }



    public void NTF_RESTORE_DR_PIVOT_POSITION()
    {
        pivot.SpringToShowingPosition(0f);
    }



    /// <summary>
    /// Collects the current slot. The flag is set and saved before advancing, because advancing
    /// past the last slot resets and clears every flag. RefreshSlots then repaints, and the
    /// countdown, the timer pivot and the close button come back.
    /// </summary>
    void NTF_DR_UNLOCK_SLOT()
    {
        // Hides this popup while the earned reward popup is shown.
        pivot.SpringToHiddenPosition(0f);


        int currentDayIndex = clGameRefs.pProfileManager.mGetDailyRewardCurrentDayIndex();


        DeliverReward(currentDayIndex);



        if (debugMode)
        {
            Debug.Log("DR: Slot collected with index : " + currentDayIndex);
        }

        clGameRefs.pProfileManager.mSetDailyRewardSlotCollected(currentDayIndex, true);
        clGameRefs.pProfileManager.mSaveData();


        ProfileAdvanceToNextSlot();


        RefreshSlots();

        doProcessRewardTimer = true;

        pivotNextRewardTimer.SetActive(true);

        tcCloseButton.gameObject.SetActive(true);
    }





    /// <summary>
    /// Counts down to rewardTargetTime. Once the time has passed, it stops the countdown, hides the
    /// timer and repaints once, which turns the due slot into collect. Only the hours component is
    /// shown; for example, 5 h 3 m 9 s left reads 05:03:09.
    /// </summary>
    public void ProcessUnlockRewardTimer()
    {
        TimeSpan timeSpan = rewardTargetTime.Subtract(DateTime.Now);

        if (timeSpan.TotalSeconds < 0)
        {
            if (debugMode)
            {
                Debug.Log("DR: Reward timer reached zero");
            }
            doProcessRewardTimer = false;

            pivotNextRewardTimer.SetActive(false);


            RefreshSlots();
        }
        else
        {

            txtNextRewardTimer.text = timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");

        }
    }



    /// <summary>
    /// Moves to the next slot. Past the last one (index 4 becoming 5 with five slots) it calls
    /// SystemReset(true), so the new cycle's first slot is due one window later rather than at
    /// once. Otherwise it stores and saves the new index.
    /// </summary>
    void ProfileAdvanceToNextSlot()
    {

        if (debugMode)
        {
            Debug.Log("DR: Advancing to next slot...");
        }


        int currentIndex = clGameRefs.pProfileManager.mGetDailyRewardCurrentDayIndex();
        currentIndex++;


        if (currentIndex >= slots.Length)
        {
            if (debugMode)
            {
                Debug.Log("DR: Slot index loop, system reseting");
            }


            SystemReset(true);
            currentIndex = 0;
        }
        else
        {
            if (!debugMode)
            {
                rewardTargetTime = DateTime.Now.AddHours(cREWARD_TIME_FRAME_HOURS);
            }
            else
            {
                Debug.Log("DR: Advanced to slot index: " + currentIndex);

                rewardTargetTime = DateTime.Now.AddMinutes(cDEBUG_TIME_FRAME_MINUTES);
            }

            clGameRefs.pProfileManager.mSetDailyRewardCurrentDayIndex(currentIndex);
            clGameRefs.pProfileManager.mSaveData();
        }



        // The countdown ends up following the target stored for the new index, which was fixed at
        // the last reset. Example: after a reset on Monday at 10:00, slot 2 is due Wednesday at
        // 10:00, whenever slot 1 was collected.
        rewardTargetTime = clGameRefs.pProfileManager.mGetDailyRewardTargetTime(currentIndex);


        pivotNextRewardTimer.SetActive(true);
    }





    /// <summary>
    /// Only sets the flag; Update does the dismissal.
    /// </summary>
    public void NTF_DR_BTN_CLOSE()
    {
        requestClose = true;
    }

}
