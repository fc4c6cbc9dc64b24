/*
 * Shows one day of the daily reward popup in one of three states: done, collect or locked.
 * clPopupDailyReward calls SetSlotID first and then one of SetDone, SetCollect or SetLocked. Each
 * state setter sets colors, sprites, the status text, button input and fuse pause, and fills the
 * reward icon and amount from the shared reward table by slot ID. While the slot is locked, Update
 * refreshes its countdown to the unlock date every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class clPopupDailyRewardSlot : MonoBehaviour
{

    public const int STATE_DONE = 0;
    public const int STATE_COLLECT = 1;
    public const int STATE_LOCKED = 2;


    [Header("Pivots")]

    public GameObject pivotTimer;


    [Header("Texts")]

    public TextMesh txtSlotID;
    public TextMesh txtStatus;
    public TextMesh txtLockTimer;
    public TextMesh txtRewardAmount;



    [Header("Sprite Renderers")]
    public SpriteRenderer srIcoJumpPoints;
    public SpriteRenderer srIcoCurrency;
    public SpriteRenderer srIcoSun;

    public SpriteRenderer srBtn;
    public SpriteRenderer srCheckMark;




    [Header("Button Components")]
    public clMenuTouchComponent tcBtnDay;


    [Header("Fuse")]

    public clMenuFuse fuseBtn;




    [Header("Sprites")]

    public Sprite sprGreyButton;
    public Sprite sprGreenButton;
    public Sprite sprOrangeButton;


    [Header("Colors")]
    public Color colorGrey;
    public Color colorGreen;
    public Color colorOrange;




    /// <summary>
    /// Index into clPopupDailyReward.cDAILY_REWARD_META_DATA. SetSlotID must set it before any
    /// state setter reads the table.
    /// </summary>
    private int slotID;

    private int currentState;

    private DateTime unlockDate;




    /// <summary>
    /// Only the locked state needs per-frame work, to keep its countdown text current.
    /// </summary>
    void Update()
    {
        switch (currentState)
        {
            case STATE_DONE:
                break;

            case STATE_COLLECT:
                break;

            case STATE_LOCKED:

                ProcessUnlockRewardTimer();
                
                break;


            default:
                break;
        }
    }



    public void SetSlotID(int i)
    {
        slotID = i;
        // The label is 1-based, so slot 0 shows 1.
        txtSlotID.text = (slotID + 1).ToString();
    }




    /// <summary>
    /// Final state for a collected day: green, checked, with input off and the fuse paused.
    /// </summary>
    public void SetDone()
    {
        srIcoSun.color = colorGreen;
        srBtn.sprite = sprGreenButton;

        srCheckMark.gameObject.SetActive(true);


        pivotTimer.SetActive(false);

        SetupRewardTypeIconAndAmount();

        txtStatus.gameObject.SetActive(true);
        txtStatus.text = clLocStrings.cLST_DR_STATUS_DONE[clGameData.pLocalization.pLanguageIdx];

        tcBtnDay.SetInputEnabled(false);
        fuseBtn.SetPause(true);

        currentState = STATE_DONE;
    }





    /// <summary>
    /// The only state that enables the day button and runs its fuse.
    /// </summary>
    public void SetCollect()
    {
        srIcoSun.color = colorOrange;
        srBtn.sprite = sprOrangeButton;

        srCheckMark.gameObject.SetActive(false);


        pivotTimer.SetActive(false);

        SetupRewardTypeIconAndAmount();


        txtStatus.gameObject.SetActive(true);
        txtStatus.text = clLocStrings.cLST_DR_STATUS_COLLECT[clGameData.pLocalization.pLanguageIdx];

        tcBtnDay.SetInputEnabled(true);
        fuseBtn.SetPause(false);

        currentState = STATE_COLLECT;
    }




    public void SetLocked(DateTime lockReleaseDate, bool isNext)
    {
        // Stored first because the ProcessUnlockRewardTimer call below reads it, so the timer text
        // is right from the first frame.
        unlockDate = lockReleaseDate;

        srIcoSun.color = colorGrey;
        srBtn.sprite = sprGreyButton;

        srCheckMark.gameObject.SetActive(false);


        pivotTimer.SetActive(true);


        ProcessUnlockRewardTimer();


        SetupRewardTypeIconAndAmount();


        txtStatus.gameObject.SetActive(false);

        tcBtnDay.SetInputEnabled(false);
        fuseBtn.SetPause(true);

        currentState = STATE_LOCKED;
    }





    /// <summary>
    /// Picks the currency or jump points icon by reward type and shows the amount. An unknown type
    /// hides both icons and the amount text.
    /// </summary>
    void SetupRewardTypeIconAndAmount()
    {


        switch (clPopupDailyReward.cDAILY_REWARD_META_DATA[slotID].rewardType)
        {
            case clPopupDailyReward.cDR_TYPE_TOKENS: // Tokens

                srIcoCurrency.gameObject.SetActive(true);
                srIcoJumpPoints.gameObject.SetActive(false);

                txtRewardAmount.text = clPopupDailyReward.cDAILY_REWARD_META_DATA[slotID].rewardAmount.ToString();

                break;


            case clPopupDailyReward.cDR_TYPE_JUMP_POINTS: // Jump Points

                srIcoCurrency.gameObject.SetActive(false);
                srIcoJumpPoints.gameObject.SetActive(true);

                txtRewardAmount.text = clPopupDailyReward.cDAILY_REWARD_META_DATA[slotID].rewardAmount.ToString();

                break;


            default:
                Debug.Log("DR: Reward type not implemented...");

                srIcoCurrency.gameObject.SetActive(false);
                srIcoJumpPoints.gameObject.SetActive(false);

                txtRewardAmount.gameObject.SetActive(false);
                break;
        }
    }



    /// <summary>
    /// Writes the time left until unlockDate, and shows zeros once that date has passed. Under one
    /// day it uses the hours component. From one day on it uses whole total hours, so the days are
    /// kept; for example, 1 day 6 h 5 m 2 s reads 30:05:02.
    /// </summary>
    public void ProcessUnlockRewardTimer()
    {
        TimeSpan timeSpan = unlockDate.Subtract(DateTime.Now);



        if (timeSpan.TotalSeconds < 0)
        {
            txtLockTimer.text = "00:00:00";
        }
        else
        {
            if (timeSpan.Days <= 0)
            {
                txtLockTimer.text = timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
            }
            else
            {
                txtLockTimer.text = ((int)timeSpan.TotalHours).ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
            }
            
        }

    }


}
