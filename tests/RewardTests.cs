/*
 * Drives the daily reward and earned-gift popups from staged saves and checks what ends up saved.
 * BootStreak writes a streak into the profile before boot: the current day index, which slots are
 * collected, and each slot's due time. The tests then tap slots and buttons and read back tokens,
 * jump points, the day index and next due times from the saved profile. The last test listens for
 * a named notification to catch the result the gift popup returns to its caller.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
	/// <summary>
	/// Reaches the popup manager through the game refs' menu manager script, not through the
	/// singleton.
	/// </summary>
	static clPopupManager Popups { get { return clGameRefs.pMenuManager.pScript.pPopupManager; } }

	/// <summary>Boots over a saved streak standing at this day, the days before it collected; day i falls due
	/// (i - day) days from now, less lateHours.</summary>
	static void BootStreak(int day, int lateHours)
	{
		BootSaved(p =>
		{
			p.mSetDailyRewardCurrentDayIndex(day);
			for (int i = 0; i < 5; i++)
			{
				p.mSetDailyRewardSlotCollected(i, i < day);
				// For example, BootStreak(2, 25) makes slot 2 due 25 hours ago, slot 0 due 73
				// hours ago and slot 4 due in 23 hours.
				p.mSetDailyRewardTargetTime(i, DateTime.Now.AddHours(24 * (i - day) - lateHours));
			}
		});
	}

	[Fact]
	public void FirstRunDailyRewardPaysDayOneAndMakesDayTwoDueInADay()
	{
		Boot();
		clPopupDailyReward dr = Find<clPopupDailyReward>();
		Assert.False(dr.tcCloseButton.gameObject.activeSelf);

		Tap(dr.slots[0].tcBtnDay.gameObject);
		clPopupEarnedStars earned = Find<clPopupEarnedStars>();
		Assert.Equal("100", earned.amountText.text);
		clProfileManager saved = Saved();
		Assert.Equal(100, saved.mGetShopTokens());
		Assert.Equal(1, saved.mGetDailyRewardCurrentDayIndex());
		Assert.True(saved.mGetDailyRewardSlotCollected(0));
		// The range allows for the time elapsed since the collect set the target 24 hours ahead.
		Assert.InRange((saved.mGetDailyRewardTargetTime(1) - DateTime.Now).TotalHours, 23.9, 24);
		Assert.False(clPopupDailyReward.ShouldFireDailyRewardPopup());

		Tap(earned.buttonPopGift.gameObject);
		Seconds(5);
		Tap(earned.buttonA.gameObject);
		Seconds(1);
		Tap(dr.tcCloseButton.gameObject);
		Assert.Null(Find<clPopupDailyReward>());
		Assert.Equal(100, Profile.mGetShopTokens());
	}

	[Fact]
	public void AMissedDayRestartsTheStreak()
	{
		// Day 2 is more than a day overdue, so the boot resets the streak to day 0, and slot 2
		// comes due 48 hours out.
		BootStreak(2, 25);

		clPopupDailyReward dr = Find<clPopupDailyReward>();
		Assert.True(dr.slots[0].tcBtnDay.isInputEnabled);
		Assert.False(dr.slots[2].tcBtnDay.isInputEnabled);
		Assert.StartsWith("47:59:", dr.slots[2].txtLockTimer.text);
		clProfileManager saved = Saved();
		Assert.Equal(0, saved.mGetDailyRewardCurrentDayIndex());
		Assert.False(saved.mGetDailyRewardSlotCollected(0));
		Assert.InRange((saved.mGetDailyRewardTargetTime(2) - DateTime.Now).TotalHours, 47.9, 48);
	}

	[Fact]
	public void DayFivePaysJumpPointsAndStartsOverTomorrow()
	{
		// Day 4 came due an hour ago, so its slot can be collected at once.
		BootStreak(4, 1);
		Tap(Find<clPopupDailyReward>().slots[4].tcBtnDay.gameObject);

		Assert.True(Find<clPopupEarnedStars>().icoCurrencyJumpPoints.activeSelf);
		clProfileManager saved = Saved();
		Assert.Equal(800, saved.mGetShopJumpPoints());
		Assert.Equal(0, saved.mGetDailyRewardCurrentDayIndex());
		Assert.False(saved.mGetDailyRewardSlotCollected(4));
		// After day five the index wraps to 0 and slot 4 is cleared, so a new streak begins a day
		// later.
		Assert.InRange((saved.mGetDailyRewardTargetTime(0) - DateTime.Now).TotalHours, 23.9, 24);
	}

	[Fact]
	public void OneMoreGiftByVideoPaysTheRewardAgainThenClosesWithTheCallersResult()
	{
		BootReturning();
		ResultCatcher caller = new GameObject("Caller").AddComponent<ResultCatcher>();
		clNotificationCenter.AddObserver(caller, "NTF_TEST_GIFT_DONE");
		// These statics set the gift's amount, its currency and the video-for-one-more option
		// before popup 7 is requested, since the popup reads them.
		clPopupEarnedStars.rewardAmount = 100;
		clPopupEarnedStars.rewardType = 0;
		clPopupEarnedStars.allowOneMoreWithVideoReward = true;
		Popups.RequestPopupOK(7, "", "", "", "NTF_TEST_GIFT_DONE", true);
		Frames(2);
		Assert.Null(Find<clPopupDailyReward>());
		clPopupEarnedStars earned = Find<clPopupEarnedStars>();

		Tap(earned.buttonPopGift.gameObject);
		Seconds(6);
		Tap(earned.buttonOneMoreGift.gameObject);
		Seconds(1);
		// After the video gift, the saved tokens hold a single 100 payment.
		Assert.Equal(100, Saved().mGetShopTokens());

		Tap(earned.buttonPopGift.gameObject);
		Seconds(6);
		Tap(earned.buttonA.gameObject);
		// The caller gets the popup's result in the hashtable under HASH_RESULT, through the
		// observer registered for NTF_TEST_GIFT_DONE.
		Assert.Equal(clPopupManager.RESULT_BTN_A, caller.result[clPopupManager.HASH_RESULT]);
		Assert.Null(Find<clPopupEarnedStars>());
	}

	public class ResultCatcher : MonoBehaviour
	{
		public Hashtable result;
		/// <summary>
		/// The method name matches the posted notification name, and it keeps the notification's
		/// data for the assertion.
		/// </summary>
		public void NTF_TEST_GIFT_DONE(clNotification n) { result = n.pData; }
	}
}
