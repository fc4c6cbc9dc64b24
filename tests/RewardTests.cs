using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
	static clPopupManager Popups { get { return clGameRefs.pMenuManager.pScript.pPopupManager; } }
	static clProfileManager Profile { get { return clGameRefs.pProfileManager; } }

	/// <summary>A profile saved before the game starts, as a previous session would have left it.</summary>
	static void SavedProfile(Action<clProfileManager> set)
	{
		clProfileManager p = new GameObject("Before").AddComponent<clProfileManager>();
		set(p);
		p.mSaveData();
		PlayerLoop.Reset();
	}

	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>The profile as the file holds it (a second manager loads it).</summary>
	static clProfileManager Reloaded() { return new GameObject("Reloaded").AddComponent<clProfileManager>(); }

	[Fact]
	public void FirstRunDailyRewardPaysDayOneAndMakesDayTwoDueInADay()
	{
		Boot();
		clPopupDailyReward dr = Find<clPopupDailyReward>();
		Assert.False(dr.tcCloseButton.gameObject.activeSelf);

		Tap(dr.slots[0].tcBtnDay.gameObject);
		clPopupEarnedStars earned = Find<clPopupEarnedStars>();
		Assert.Equal("100", earned.amountText.text);
		clProfileManager saved = Reloaded();
		Assert.Equal(100, saved.mGetShopTokens());
		Assert.Equal(1, saved.mGetDailyRewardCurrentDayIndex());
		Assert.True(saved.mGetDailyRewardSlotCollected(0));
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
		SavedProfile(p =>
		{
			p.mSetDailyRewardCurrentDayIndex(2);
			for (int i = 0; i < 5; i++)
			{
				p.mSetDailyRewardSlotCollected(i, i < 2);
				p.mSetDailyRewardTargetTime(i, DateTime.Now.AddHours(24 * (i - 2) - 25));
			}
		});
		Boot();

		clPopupDailyReward dr = Find<clPopupDailyReward>();
		Assert.True(dr.slots[0].tcBtnDay.isInputEnabled);
		Assert.False(dr.slots[2].tcBtnDay.isInputEnabled);
		clProfileManager saved = Reloaded();
		Assert.Equal(0, saved.mGetDailyRewardCurrentDayIndex());
		Assert.False(saved.mGetDailyRewardSlotCollected(0));
		Assert.InRange((saved.mGetDailyRewardTargetTime(2) - DateTime.Now).TotalHours, 47.9, 48);
	}

	[Fact]
	public void DayFivePaysJumpPointsAndStartsOverTomorrow()
	{
		SavedProfile(p =>
		{
			p.mSetDailyRewardCurrentDayIndex(4);
			for (int i = 0; i < 5; i++)
			{
				p.mSetDailyRewardSlotCollected(i, i < 4);
				p.mSetDailyRewardTargetTime(i, DateTime.Now.AddHours(24 * (i - 4) - 1));
			}
		});
		Boot();
		Tap(Find<clPopupDailyReward>().slots[4].tcBtnDay.gameObject);

		Assert.True(Find<clPopupEarnedStars>().icoCurrencyJumpPoints.activeSelf);
		clProfileManager saved = Reloaded();
		Assert.Equal(800, saved.mGetShopJumpPoints());
		Assert.Equal(0, saved.mGetDailyRewardCurrentDayIndex());
		Assert.False(saved.mGetDailyRewardSlotCollected(4));
		Assert.InRange((saved.mGetDailyRewardTargetTime(0) - DateTime.Now).TotalHours, 23.9, 24);
	}

	[Fact]
	public void OneMoreGiftByVideoPaysTheRewardAgainThenClosesWithTheCallersResult()
	{
		SavedProfile(p => { p.mSetDailyRewardCurrentDayIndex(0); p.mSetDailyRewardTargetTime(0, DateTime.Now.AddHours(1)); });
		Boot();
		ResultCatcher caller = new GameObject("Caller").AddComponent<ResultCatcher>();
		clNotificationCenter.AddObserver(caller, "NTF_TEST_GIFT_DONE");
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
		Assert.Equal(100, Reloaded().mGetShopTokens());

		Tap(earned.buttonPopGift.gameObject);
		Seconds(6);
		Tap(earned.buttonA.gameObject);
		Assert.Equal(clPopupManager.RESULT_BTN_A, caller.result[clPopupManager.HASH_RESULT]);
		Assert.Null(Find<clPopupEarnedStars>());
	}

	public class ResultCatcher : MonoBehaviour
	{
		public Hashtable result;
		public void NTF_TEST_GIFT_DONE(clNotification n) { result = n.pData; }
	}
}
