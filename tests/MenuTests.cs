/*
 * Drives the booted game by tapping named objects under the shown sub-menu or a popup, then checks
 * the effects. These are the menu state, whether a run started, which popups are open, lines in
 * the log, and the profile as saved to disk, read back through a fresh profile manager. Every test
 * starts from a returning player's saved profile, so the main menu comes up with no tutorial or
 * daily reward in the way; settings tests then move to the options sub-menu. Press waits a second
 * after each tap so transitions end before the next check.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The main menu and settings jobs, each from a tap on the booted game (issue 9).</summary>
public class MenuTests : GameTest
{
	/// <summary>Taps the object at this path under the shown sub-menu (or a popup) and lets transitions settle.</summary>
	static void Press(Component root, string path) { Tap(root.transform.Find(path).gameObject); Seconds(1); }

	/// <summary>A returning player with the tokens saved, on the bare main menu.</summary>
	static void MainMenu(int tokens = 0)
	{
		// The tokens go into the profile saved before the restart, so the booted game reads them
		// from disk.
		BootReturning(p => p.mAddShopTokens(tokens));
		Assert.IsType<clSubMain>(Menu);
	}

	static clSubOptions OpenSettings()
	{
		MainMenu();
		Press(Menu, "TopPivot/BtnSettings");
		Assert.True(MenuIdle(clMenuManager.SUB_IDX_OPTIONS));
		return Assert.IsType<clSubOptions>(Menu);
	}

	// ---------------------------------------------------------------- main menu

	[Fact]
	public void PlayStartsARun()
	{
		MainMenu();
		Press(Menu, "PlayBtnPivot/BtnPlay");
		// A run has started, the menu manager has gone offline, and an ordinary first press offers
		// no new ball.
		Assert.True(clGameData.pGame.pRunning);
		Assert.Null(Find<clPopupTryNewBallAsk>());
		Assert.Equal(clMenuManager.STATE.OFFLINE, clMenuManager.GetInstance().pCurrentState);
	}

	[Theory]
	[InlineData("Left/BtnYes", true)]
	[InlineData("Right/BtnNo", false)]
	public void FourthPlayOffersANewBallWhoseAnswerSetsTryMode(string answer, bool tryMode)
	{
		MainMenu();
		clSubMain main = (clSubMain)Menu;
		// Each direct call counts toward the offer and returns false. The tap that follows is the
		// fourth, which opens the offer popup instead of starting a run.
		for (int i = 0; i < 3; i++) Assert.False(main.EvaluateTryNewBallAsk()); // three earlier presses
		Press(main, "PlayBtnPivot/BtnPlay");
		clPopupTryNewBallAsk ask = Find<clPopupTryNewBallAsk>();
		Assert.NotNull(ask);
		Assert.False(clGameData.pGame.pRunning);
		int ball = clPopupTryNewBallAsk.BallToBeShowcasedIndex;
		// The ball on offer must be one the player does not own.
		Assert.False(Profile.mGetShopPurchaseState(ball));
		Seconds(0.5f); // its buttons come in after a second
		Press(ask, "Pivot/" + answer);
		Assert.Null(Find<clPopupTryNewBallAsk>());
		// Either answer starts the run. Only Yes turns try mode on, with the offered ball as its
		// product.
		Assert.True(clGameData.pGame.pRunning);
		Assert.Equal(tryMode, clEngine.tryNewBallModeActive);
		if (tryMode) Assert.Equal(ball, clEngine.tryNewBallModeProductID);
	}

	[Fact]
	public void ShopOpensTheShop()
	{
		MainMenu();
		Press(Menu, "MainPivot/BtnShop");
		Assert.True(MenuIdle(clMenuManager.SUB_IDX_SHOP));
		Assert.IsType<clSubShop>(Menu);
	}

	[Fact]
	public void RateOpensTheStoreAndRecordsTheRating()
	{
		MainMenu();
		Press(Menu, "TopLeftPivot/BtnRate");
		Assert.True(Logged("OpenURL: market://details?id=com.telbetor.bendyroad"));
		// Both are read from the file: the review is recorded and the rate prompt is turned off.
		Assert.True(Saved().mGetRateReview());
		Assert.False(Saved().mGetRateEnabled());
	}

	[Fact]
	public void LikeUnlocksTheFacebookBallAndOpensThePage()
	{
		MainMenu();
		// The social ball at index 0 is locked before the tap and saved as bought after it, with
		// no unlock popup shown.
		int ball = clSubShop.GetSocialProductID(0);
		Assert.False(Profile.mGetShopPurchaseState(ball));
		Press(Menu, "TopLeftPivot/BtnLike");
		Assert.True(Logged("mCallFacebookTelbetor"));
		Assert.True(Saved().mGetShopPurchaseState(ball));
		Assert.Null(Find<clPopupFunnyUnlock>());
	}

	[Fact]
	public void LeaderboardShowsTheBoard()
	{
		MainMenu();
		Press(Menu, "MainPivot/BtnLeaderboard");
		Assert.True(Logged("Play Games leaderboard"));
	}

	[Fact]
	public void AnAffordableBallPingsTheShopButton()
	{
		// With this many tokens a ball is affordable. After a second the ping under the shop
		// button has grown to full scale with its collect effect, and opening the shop clears
		// clSubShop.seekBallToUnlock.
		MainMenu(tokens: 100000);
		Seconds(1);
		Transform ping = Menu.transform.Find("MainPivot/BtnShop/ShopPing");
		Assert.True(ping.localScale.x > 0.99f);
		Assert.NotNull(ping.Find("MenuRewardCollect"));
		Press(Menu, "MainPivot/BtnShop");
		Assert.False(clSubShop.seekBallToUnlock); // the shop took the hint and went to the ball
	}

	// ---------------------------------------------------------------- settings

	[Fact]
	public void SettingsOpensAndBackReturns()
	{
		clSubOptions options = OpenSettings();
		Press(options, "PivotTop/BtnBack");
		Assert.True(MenuIdle(clMenuManager.SUB_IDX_MAIN_MENU));
		Assert.IsType<clSubMain>(Menu);
	}

	[Fact]
	public void OnDesktopAMouseClickOpensSettingsOnlyWhenReleasedOnTheButton()
	{
		MainMenu();
		Vector3 on = ScreenPoint(Menu.transform.Find("TopPivot/BtnSettings").gameObject);
		SystemInfo.deviceType = DeviceType.Desktop;
		try
		{
			Input.mousePosition = on;
			// The first press is released over (0, 0), away from the button, so the main menu must
			// stay. The second is pressed and released over the button across two frames and opens
			// settings.
			Input.Press("Fire1");
			Frames(1);
			Input.mousePosition = Vector3.zero; // dragged off before the release
			Frames(1);
			Seconds(1);
			Assert.IsType<clSubMain>(Menu);
			Input.mousePosition = on;
			Input.Press("Fire1");
			Frames(2);
			Seconds(1);
			Assert.IsType<clSubOptions>(Menu);
		}
		finally { SystemInfo.deviceType = DeviceType.Handheld; }
	}

	[Fact]
	public void MusicStartedDuringAFadeKeepsPlayingAndAPausedSoundKeepsItsSlot()
	{
		MainMenu();
		clSoundManager sound = clGameRefs.pSoundManager;
		// A music fade is started and new music begins during it. A second later that music must
		// still be playing.
		sound.mSetFadeOut(0, 0.1f, 0.25f);
		sound.mPlayMusic(1, true, 0);
		Seconds(1);
		Assert.True(sound.mIsMusicPlaying());

		Seconds(2); // the menu's sounds have ended
		// A looping sound is paused, a click is played while paused, and then everything resumes.
		// The loop must still be playing in one of the manager's audio sources.
		sound.mPlaySound(clGameDefs.cSOUND_SPIN_LOOP, true);
		sound.mPause(true);
		sound.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);
		sound.mPause(false);
		Assert.Contains(sound.GetComponents<AudioSource>(), a => a.isPlaying && a.clip.name == "19_SpinLoop");
	}

	[Fact]
	public void LanguageCyclesTheFourLanguages()
	{
		clSubOptions options = OpenSettings();
		int first = clGameData.pLocalization.pLanguageIdx;
		// Four presses visit each language once and come back to the start; from index 2 they go
		// 3, 0, 1, 2. Each step is checked in the running game, in the saved preference and in the
		// button and title texts.
		for (int i = 1; i <= 4; i++)
		{
			Press(options, "PivotLeft/BtnLanguage");
			int idx = (first + i) % 4;
			Assert.Equal(idx, clGameData.pLocalization.pLanguageIdx);
			Assert.Equal(idx, Saved().mGetPrefsLanguage());
			Assert.Equal(clLocStrings.cLST_COUNTRY[idx], options.txtLocLanguageButton.text);
			Assert.Equal(clLocStrings.cLST_SUB_OPTIONS_SETTINGS_TITLE[idx], options.txtLocTitle.text);
		}
	}

	[Fact]
	public void SoundTurnsMusicAndEffectsOffAndOn()
	{
		clSubOptions options = OpenSettings();
		// The file holds two bytes, one per setting: both 0 with sound off and both 1 with it on.
		string file = Path.Combine(SaveDir, "sound.dat");
		Press(options, "PivotLeft/BtnSound");
		Assert.False(clGameRefs.pSoundManager.mGetSoundCapabilities());
		Assert.False(clGameRefs.pSoundManager.mGetMusicCapabilities());
		Assert.Equal(new byte[] { 0, 0 }, File.ReadAllBytes(file));
		Assert.Equal("SoundOff", options.icoSound.sprite.name);
		Assert.False(clGameRefs.pSoundManager.mIsMusicPlaying());
		Press(options, "PivotLeft/BtnSound");
		Assert.Equal(new byte[] { 1, 1 }, File.ReadAllBytes(file));
		Assert.Equal("SoundOn", options.icoSound.sprite.name);
		// Music stays stopped while sound is off, and plays again once the player is back on the
		// main menu.
		Press(options, "PivotTop/BtnBack");
		Assert.True(clGameRefs.pSoundManager.mIsMusicPlaying());
	}

	[Fact]
	public void NightModeIsSaved()
	{
		clSubOptions options = OpenSettings();
		Assert.False(Profile.mGetNightMode());
		Press(options, "PivotLeft/BtnNightMode");
		Assert.True(Saved().mGetNightMode());
		Assert.Equal("NightModeOn", options.icoNightMode.sprite.name);
	}

	[Fact]
	public void TutorialReplaysTheTutorialRun()
	{
		clSubOptions options = OpenSettings();
		// Replaying the tutorial saves the tutorial flag as off, starts a run and takes the menu
		// offline. Two seconds later tutorial mode and the engine's tutorialPivot must both be on.
		Press(options, "PivotLeft/BtnTutorial");
		Assert.True(clGameData.pGame.pRunning);
		Assert.False(Saved().mGetTutorial());
		Assert.Equal(clMenuManager.STATE.OFFLINE, clMenuManager.GetInstance().pCurrentState);
		Seconds(2);
		Assert.True(clEngine.tutorialModeActive);
		Assert.True(clGameRefs.pEngine.pScript.tutorialPivot.activeSelf);
	}

	[Fact]
	public void DailyRewardOpensItsPopup()
	{
		clSubOptions options = OpenSettings();
		Press(options, "PivotLeft/BtnDailyReward");
		Assert.NotNull(Find<clPopupDailyReward>());
	}

	[Fact]
	public void RestorePurchasesReportsTheFailure()
	{
		clSubOptions options = OpenSettings();
		// With nothing to restore, the restore line is logged, the waiting popup is gone and an OK
		// popup shows the localized failure text. Its button closes every popup.
		Press(options, "PivotLeft/BtnRestore");
		Assert.True(Logged("IAPManager.onRestoreComplete: Nothing to restore"));
		Assert.Null(Find<clPopupNoButtons>());
		clPopupOk failed = Find<clPopupOk>();
		Assert.Equal(clLocStrings.cLST_POPUP_MSG_TRANSACTION_FAILED[clGameData.pLocalization.pLanguageIdx], failed.message.text);
		Press(failed, "Pivot/BtnA");
		Assert.Null(Find<clPopup>());
	}

	[Fact]
	public void NoAdsAndCoinsX2GrantNothingWhenBillingFails()
	{
		clSubOptions options = OpenSettings();
		// Each purchase fails in billing and shows an OK popup. Afterwards neither flag is saved
		// and both buttons are still shown.
		foreach (string button in new[] { "PivotRight/BtnNoAds", "PivotRight/BtnCoinsX2" })
		{
			Press(options, button);
			Assert.True(Logged("PurchaseHandler.onFailure"));
			Assert.Null(Find<clPopupNoButtons>());
			Press(Find<clPopupOk>(), "Pivot/BtnA");
			Assert.Null(Find<clPopup>());
		}
		Assert.False(Saved().mGetNoAds());
		Assert.False(Saved().mGetCoinsX2());
		Assert.True(options.btnNoAds.activeSelf && options.btnCoinsX2.activeSelf);
	}

	[Fact]
	public void GetGemsPlaysAVideoThenTheSpinnerPaysItsPrize()
	{
		clSubOptions options = OpenSettings();
		int tokens = Profile.mGetShopTokens();
		// The prize paid is added to the starting tokens and saved. The next video is then held
		// back 30 to 60 seconds from now.
		Press(options, "PivotRight/BtnGetGems");
		tokens += SpinVideoReward();
		Assert.Equal(tokens, Saved().mGetShopTokens());
		double wait = (Saved().mGetVideoRewardTargetTime() - DateTime.Now).TotalSeconds;
		Assert.InRange(wait, 30, 60);
		Press(options, "PivotRight/BtnGetGems");
		SpinVideoReward(clSpinnerPrize.ePrizeType.NONE); // a prize that pays nothing closes the spinner too
		Assert.Equal(tokens, Saved().mGetShopTokens());
	}

	[Fact]
	public void StoreLinksOpenTheirPages()
	{
		clSubOptions options = OpenSettings();
		// Each store button logs the page it opens, and the test looks for both lines.
		Press(options, "PivotRight/BtnSlowDown");
		Press(options, "PivotRight/BtnSpiralTower");
		Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details?id=com.telbetor.slowdown"));
		Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details?id=com.telbetor.spiraltower"));
	}

	[Fact]
	public void DebugButtonsDoTheirJobs()
	{
		clSubOptions options = OpenSettings();
		// MainMenu saved 0 tokens, so the token button's 100 shows as exactly 100 saved; jump
		// points are checked the same way.
		Press(options, "PivotBottom/BtnDbgPlus100Gems");
		Press(options, "PivotBottom/BtnDbgPlus100Jumps");
		Assert.Equal(100, Saved().mGetShopTokens());
		Assert.Equal(100, Saved().mGetShopJumpPoints());

		int mission = clMissionSystem.missionSlot.missionID;
		// Skipping moves to the next mission id, wrapping from MISSION_COUNT - 1 to 0, and leaves
		// the mission unlocked.
		Press(options, "PivotBottom/BtnDbgSkipMission");
		Assert.Equal((mission + 1) % clMissionDefs.MISSION_COUNT, clMissionSystem.missionSlot.missionID);
		Assert.Equal(clMissionSystem.cMISSION_STATE_UNLOCKED, clMissionSystem.GetInstance().GetMissionSystemSlotState());

		// All-balls marks every index from 0 to 105 as bought in the saved profile.
		Press(options, "PivotBottom/BtnDbgAllBalls");
		clProfileManager saved = Saved();
		for (int i = 0; i < 106; i++) Assert.True(saved.mGetShopPurchaseState(i));

		Press(options, "PivotRight/BtnDbgHeyzap");
		Assert.True(Logged("test suite"));
	}
}
