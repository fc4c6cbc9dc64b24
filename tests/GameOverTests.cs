/*
 * Ends a run directly at a given score and token count, then taps each game-over button or card
 * and checks the profile, log, popups and menus. Setup callbacks change the profile or the static
 * counters that decide whether each card shows. Tests reload the profile to prove a value reached
 * the save file.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Reaches the game-over screen (menu index 2) after a run.</summary>
public abstract class GameOverTest : GameTest
{
	/// <summary>
	/// The cast throws unless the game-over screen is the one shown, so use it only after GameOver.
	/// </summary>
	protected static clSubGameOver Sub { get { return (clSubGameOver)Menu; } }

	/// <summary>Boots, plays a run from the main menu's Play button and ends it as the engine does, with the
	/// given score and tokens picked up; then waits until the game-over screen is idle and its buttons are on.
	/// The gift card's counter is set so that the card stays hidden unless a test asks for it.</summary>
	protected static void GameOver(int score, int runTokens = 0, Action setup = null)
	{
		// Runs before BootAndPlay, and the setup callback runs after Boot, so a test's own counter
		// value wins over this one.
		Static<clMenuCardGift>("giftShowFrequencyCounter", 1);
		BootAndPlay(false, setup);
		Until(() => clGameRefs.pEngine != null, 600);
		Frames(5);
		// The run ends without real play: score and tokens are written straight into the
		// properties before the game-over event fires.
		clGameData.pProperties.pScore = score;
		clGameData.pProperties.pTokens = runTokens;
		clGameRefs.pGameManager.mEventPlayerGameOver();
		// Waits for the menu to be idle and for the Menu button to accept input, with a cap of
		// 1200 frames (20 s).
		for (int i = 0; i < 1200 && !(MenuIdle(clMenuManager.SUB_IDX_GAME_OVER) && Sub.tcBtnMenu.isInputEnabled); i++) Frames(1);
		Seconds(2.5f);
		Assert.True(Sub.tcBtnMenu.isInputEnabled);
	}
}

/// <summary>The game-over screen's buttons and cards, each from a tap.</summary>
public class GameOverTests : GameOverTest
{
	[Fact]
	public void RunEndCountsUpScoreBestAndCurrencyShowsNewBestAndEnablesButtons()
	{
		// 20 saved tokens plus 30 from the run make the 50 shown as currency. A fresh profile
		// makes 150 a new best, so the best-score value is hidden.
		GameOver(150, 30, () => Profile.mSetShopTokens(20));
		clSubGameOver s = Sub;
		Assert.Equal(clAuxFunctions.mFormatValue(150), s.pDataValues[clSubGameOver.DV_LEVEL_SCORE].text);
		Assert.Equal(clAuxFunctions.mFormatValue(50), s.pDataValues[clSubGameOver.DV_CURRENCY].text);
		Assert.True(s.txtNewBestInfo.gameObject.activeSelf);
		Assert.False(s.pDataValues[clSubGameOver.DV_BEST_SCORE].gameObject.activeSelf);
		Assert.True(s.tcBtnShop.isInputEnabled && s.tcBtnRate.isInputEnabled && s.tcBtnFacebook.isInputEnabled && s.tcBtnGameCenter.isInputEnabled);
		Assert.True(s.cardShare.rootPivot.activeSelf && s.cardUnlockBall.rootPivot.activeSelf);
		Assert.False(s.cardGetGems.rootPivot.activeSelf || s.cardGift.rootPivot.activeSelf || s.cardRate.rootPivot.activeSelf || s.cardNightMode.rootPivot.activeSelf);
	}

	[Fact]
	public void MenuGoesBackToTheMainMenuAndNoCardObservesAnyMore()
	{
		GameOver(10);
		Tap(Sub.tcBtnMenu.gameObject);
		for (int i = 0; i < 600 && !MenuIdle(clMenuManager.SUB_IDX_MAIN_MENU); i++) Frames(1);
		Seconds(1);
		Assert.IsType<clSubMain>(Menu);
		Assert.Null(clGameRefs.pEngine);
		// Reads the private static observer table through reflection. No live card may still be
		// registered after leaving the screen, while entries that compare equal to null do not
		// count.
		var observers = (Dictionary<string, List<Component>>)typeof(clNotificationCenter).GetField("pObservers", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		foreach (var list in observers.Values) Assert.DoesNotContain(list, o => o is clMenuCard && o != null);
	}

	[Fact]
	public void ShopOpensTheShop()
	{
		GameOver(10);
		Tap(Sub.tcBtnShop.gameObject);
		for (int i = 0; i < 600 && !MenuIdle(clMenuManager.SUB_IDX_SHOP); i++) Frames(1);
		Assert.IsType<clSubShop>(Menu);
	}

	[Fact]
	public void LeaderboardLikeAndRateButtons()
	{
		GameOver(70);
		Tap(Sub.tcBtnGameCenter.gameObject);
		Assert.Matches("Play Games leaderboard .*: local player 70", Log);
		// The Facebook tap must mark the shop item with this social product ID as purchased.
		int social = clSubShop.GetSocialProductID(0);
		Tap(Sub.tcBtnFacebook.gameObject);
		Assert.True(Profile.mGetShopPurchaseState(social));
		Assert.Contains("Facebook", Log);
		Tap(Sub.tcBtnRate.gameObject);
		Assert.Contains("OpenURL: market://details?id=", Log);
		Assert.True(Profile.mGetRateReview());
	}

	[Fact]
	public void GiftCardWhileItsTimerRunsShowsTheCountdownAndIsLocked()
	{
		// A target 10 minutes ahead keeps the card locked. The pattern allows 09:5x because frames
		// pass before the check.
		GameOver(10, 0, () => { Profile.mSetGiftTargetTime(DateTime.Now.AddMinutes(10)); Static<clMenuCardGift>("giftShowFrequencyCounter", 0); });
		clMenuCardGift card = Sub.cardGift;
		Assert.True(card.rootPivot.activeSelf);
		Assert.Matches("^(09:5\\d|10:00)$", card.txtGiftTimer.text);
		Tap(card.tcBtnGift.gameObject);
		// The tokens stay at 0 because the profile is fresh and the run picked up none.
		Assert.Equal(0, Profile.mGetShopTokens());
		Assert.Null(Popup<clPopupEarnedStars>());
	}

	[Fact]
	public void GiftCardWhenReadyPaysOpensTheRewardPopupAndSavesTheNextTime()
	{
		// Counter 0 shows the card, and since no target time is set it is ready. The tap then pays
		// 100.
		GameOver(10, 0, () => { Profile.mSetShopTokens(0); Static<clMenuCardGift>("giftShowFrequencyCounter", 0); });
		clMenuCardGift card = Sub.cardGift;
		Assert.True(card.rootPivot.activeSelf && card.btnGiftPivotReady.activeSelf);
		Tap(card.tcBtnGift.gameObject);
		Assert.Equal(100, Profile.mGetShopTokens());
		Assert.NotNull(Popup<clPopupEarnedStars>());
		// Reloading from the file proves the next time, about 5 minutes ahead, was saved.
		Profile.mLoadData();
		Assert.InRange(Profile.mGetGiftTargetTime(), DateTime.Now.AddMinutes(4.9), DateTime.Now.AddMinutes(5));
		Assert.True(card.btnGiftPivotTimerLock.activeSelf);
	}

	[Fact]
	public void GetGemsCardPlaysARewardedVideoThenThePrizeSpinnerAndRefreshesTheCurrency()
	{
		GameOver(10, 0, () => Static<clMenuCardGetGems>("showCount", 1));
		clMenuCardGetGems card = Sub.cardGetGems;
		Assert.True(card.rootPivot.activeSelf);
		Tap(card.tcBtnGetGems.gameObject);
		// Tokens started at 0, so the balance equals the amount the spinner stopped on.
		int tokens = SpinVideoReward();
		Assert.Equal(tokens, Profile.mGetShopTokens());
		Seconds(1);
		Assert.Equal(clAuxFunctions.mGetNumberInKiloFormat(tokens), Sub.pDataValues[clSubGameOver.DV_CURRENCY].text);
		Profile.mLoadData();
		Assert.True(Profile.mGetVideoRewardTargetTime() > DateTime.Now);
	}

	[Fact]
	public void UnlockBallCardBuysTheCheapestBallSelectsItAndOpensTheUnlockPopup()
	{
		// Buying with 120 tokens leaves 20, so the expected ball at shop index 4 costs 100.
		GameOver(10, 0, () => Profile.mSetShopTokens(120));
		clMenuCardUnlockBall card = Sub.cardUnlockBall;
		Assert.True(card.rootPivot.activeSelf && card.IsReadyToUnlockBall());
		// Sets the unlock mission active before the tap so that the purchase counts toward it.
		Mission(clMissionDefs.MISSION_EVENT_CHAR_UNLOCK);
		Tap(card.tcBtnUnlockBall.gameObject);
		Profile.mLoadData();
		Assert.Equal(20, Profile.mGetShopTokens());
		Assert.True(Profile.mGetShopPurchaseState(4));
		Assert.Equal(4, Profile.mGetShopIndex());
		Assert.Equal(1, clMissionSystem.missionSlot.missionDone);
		clPopupFunnyUnlock popup = Popup<clPopupFunnyUnlock>();
		Assert.NotNull(popup);
		Seconds(1.5f);
		Tap(popup.buttonA.gameObject);
		Frames(2);
		Assert.Null(Popup<clPopupFunnyUnlock>());
	}

	[Fact]
	public void RateCardOpensTheStoreRecordsTheRatingAndHidesFromThenOn()
	{
		GameOver(10, 0, () => Static<clMenuCardRate>("enableRunCounter", 5));
		clMenuCardRate card = Sub.cardRate;
		Assert.True(card.rootPivot.activeSelf);
		Tap(card.tcBtnRate.gameObject);
		Assert.Contains("OpenURL: market://details?id=", Log);
		Assert.True(Profile.mGetRateReview());
		Assert.False(card.rootPivot.activeSelf);
		// Even with the counter set back to 5, Setup must keep the card hidden once a rating is
		// recorded.
		Static<clMenuCardRate>("enableRunCounter", 5);
		card.Setup();
		Assert.False(card.IsReadyToShowOnGameOver());
	}

	[Fact]
	public void NightModeCardTogglesNightModeAndSavesIt()
	{
		GameOver(0, 0, () => Static<clMenuCardNightMode>("enableRunCounter", 4));
		clMenuCardNightMode card = Sub.cardNightMode;
		Assert.True(card.rootPivot.activeSelf);
		Tap(card.tcBtnSwitchMode.gameObject);
		Profile.mLoadData();
		Assert.True(Profile.mGetNightMode());
		// In night mode the icon shows the bright-mode sprite.
		Assert.Same(card.sprBrightMode, card.icoNightMode.sprite);
	}
}
