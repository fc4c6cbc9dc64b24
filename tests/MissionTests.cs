/*
 * Drives the main menu's mission widget over a mission save that is written before boot. It checks
 * progress, completion, rewards and locking in the running game and again after a restart reloads
 * the files. Runs start from the Play button and end through a direct call to the game manager's
 * game-over event.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	static clMissionInterface Widget { get { return ((clSubMain)Menu).missionInterface; } }
	static int State { get { return clMissionSystem.GetInstance().GetMissionSystemSlotState(); } }

	/// <summary>Starts the game over the files a previous session left: a profile past its tutorial and daily reward
	/// (with the given ball), and ms.dat in the mission system's own order.</summary>
	void Start(int mission, int executed = 0, bool completed = false, bool locked = false, double unlockInMinutes = 0, int ball = 0)
	{
		BootReturning(p =>
		{
			p.mSetShopIndex(ball);
			using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(SaveDir, "ms.dat"))))
			{
				// The leading 1, the mission id, the executed count and the completed flag are
				// 4-byte ints; locked is a 1-byte bool; the unlock time is 8-byte ticks. A
				// negative unlockInMinutes puts the unlock in the past.
				w.Write(1); w.Write(mission); w.Write(executed); w.Write(completed ? 1 : 0); w.Write(locked);
				w.Write(DateTime.Now.AddMinutes(unlockInMinutes).Ticks);
			}
		});
	}

	static void PlayRun()
	{
		Tap(GameObject.Find("BtnPlay"));
		// Waits up to 600 frames (10 s) for clGameRefs.pEngine to be set, then two frames more.
		for (int i = 0; i < 600 && clGameRefs.pEngine == null; i++) Frames(1);
		Frames(2);
	}

	static void Video()
	{
		// Gives the rewarded video ten frames, then requires that no button-less popup is left
		// open.
		Frames(10);
		Assert.Null(Find<clPopupNoButtons>());
	}

	[Fact]
	public void PlayingWithTheAskedBallCompletesTheMissionInTheRunWithAToastAndSavesIt()
	{
		Start(18, ball: 29);
		// The widget shows the id plus one, so id 18 reads as mission 19.
		Assert.Equal("mission 19", Widget.txtMissionID.text);

		PlayRun();
		clMissionFeedback toast = Find<clMissionFeedback>();
		Assert.Equal("mission completed!", toast.text.text);
		Assert.Contains(clGameRefs.pSoundManager.GetComponents<AudioSource>(), s => s.clip != null && s.clip.name.StartsWith("28_") && s.isPlaying);
		Seconds(3);
		Assert.Null(Find<clMissionFeedback>());

		// After game over, the restart reloads the saved files, and the widget must still show the
		// mission as completed.
		clGameRefs.pGameManager.mEventPlayerGameOver();
		Restart();
		Assert.True(Widget.stateCompleted.activeSelf);
	}

	[Fact]
	public void AnOverTimeMissionKeepsItsCountAcrossRunsAndARestart()
	{
		Start(1, executed: 3);
		// One run adds one to the saved count, taking 3 of 5 to 4 of 5.
		Assert.Equal("3/5", Widget.txtMissionStat.text);
		PlayRun();
		clGameRefs.pGameManager.mEventPlayerGameOver();
		Restart();
		Assert.Equal("4/5", Widget.txtMissionStat.text);
	}

	[Fact]
	public void CollectPaysTheRewardShowsPopupSevenAndLocksTheNextMissionForFiveMinutes()
	{
		Start(0, completed: true);
		Assert.True(Widget.stateCompleted.activeSelf);

		Tap(Widget.tcBtnCollect.gameObject);
		// Collecting pays 50 tokens, shown in the earned popup, and locks the next mission with
		// its unlock 4.9 to 5 minutes ahead.
		Assert.Equal(50, Profile.mGetShopTokens());
		clPopupEarnedStars popup = Find<clPopupEarnedStars>();
		Assert.Equal("50", popup.amountText.text);
		Assert.Equal(clMissionSystem.cMISSION_STATE_LOCKED, State);
		Assert.InRange((clMissionSystem.GetCurrentMissionUnlockTime() - DateTime.Now).TotalMinutes, 4.9, 5);

		// The gift button gets five seconds before OK closes the popup. The lock and the 50 tokens
		// must survive a restart.
		Tap(popup.buttonPopGift.gameObject);
		Seconds(5);
		Tap(popup.buttonA.gameObject);
		Frames(2);
		Assert.True(Widget.stateLocked.activeSelf);
		Restart();
		Assert.Equal(50, Profile.mGetShopTokens());
		Assert.True(Widget.stateLocked.activeSelf);
	}

	[Fact]
	public void ALockedMissionUnlocksByItselfOnceItsTimeHasPassed()
	{
		Start(5, locked: true, unlockInMinutes: -1);
		// The unlock time was written a minute in the past, so the widget comes up unlocked on
		// boot, showing mission 6 for id 5.
		Assert.True(Widget.stateUnlocked.activeSelf);
		Assert.Equal("mission 6", Widget.txtMissionID.text);
		Restart();
		Assert.Equal(clMissionSystem.cMISSION_STATE_UNLOCKED, State);
	}

	[Fact]
	public void SkipAndUnlockEachRunARewardedVideo()
	{
		Start(0);
		Tap(Widget.tcBtnSkip.gameObject);
		Video();
		Assert.Equal(clMissionSystem.cMISSION_STATE_LOCKED, State);
		Assert.True(Widget.stateLocked.activeSelf);

		Tap(Widget.tcBtnUnlock.gameObject);
		Video();
		Seconds(1);
		Assert.Equal(clMissionSystem.cMISSION_STATE_UNLOCKED, State);
		Assert.True(Widget.stateUnlocked.activeSelf);
		Assert.Equal("mission 2", Widget.txtMissionID.text);
	}

	[Fact]
	public void SkipWhenTheReportedVideoIsNotLoadedShowsTheErrorAndLeavesSkipOn()
	{
		Start(0);
		Vector3 p = ScreenPoint(Widget.tcBtnSkip.gameObject);
		Input.Tap(p.x, p.y);
		Frames(2); // pressed and released: the video is asked for
		// The skip button takes no input while the video is asked for. The availability notice,
		// sent with no video loaded, must open an OK popup and give input back to skip.
		Assert.False(Widget.tcBtnSkip.isInputEnabled);
		clNotificationCenter.PostNotification(clGameRefs.pAdManager, "NTF_MISSIONS_INTERFACE_INCENTIVISED_VIDEO_AVAILABLE"); // reported before a video is loaded
		Assert.False(clGameRefs.pAdManager.mIsVideoLoaded());
		Assert.NotNull(Popup<clPopupOk>());
		Assert.True(Widget.tcBtnSkip.isInputEnabled);
	}
}
