/*
 * Plays runs from the main menu and checks what the engine, jumper, HUD, profile and menus do at
 * each step. Play boots and starts a run, and InRun waits for an engine that is new and idle
 * before giving it a second to settle. Contact sends a trigger hit on the jumper's enemy collider,
 * so coins, bursts and obstacles are hit by hand. Enemies come from the engine's pool, and
 * Obstacle is a fixed obstacle on step 0. Several tests chain menus (pause, game over, revive,
 * try-new-ball) by waiting for a menu to be idle or a popup to appear before pressing its buttons.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>A run from the main menu's Play button. With no physics the ball's rays find no surface, so it stays on
/// step 0; a test reports a trigger contact (coin, burst, obstacle) as the physics engine would.</summary>
public class RunTests : GameTest
{
	static clEngine Engine { get { return clGameRefs.pEngine.pScript; } }
	/// <summary>
	/// This is the fourth obstacle on step 0, the step the ball stays on. The ball-power test shows
	/// it is a barrier already passed at the start.
	/// </summary>
	static clStepObstacle Obstacle { get { return Engine.maestro.stepsArray[0].obstacleArray[3]; } }
	/// <summary>
	/// Picks the first pooled enemy of the type that is in use, meaning isAvailable is false; First
	/// throws if none is.
	/// </summary>
	static clEnemyBase Enemy(int type) { return Engine.enemyFactory.enemyArray.First(e => e.factoryType == type && !e.isAvailable); }
	/// <summary>
	/// Sends OnTriggerEnter straight to the jumper's enemy collider, passing the other object's
	/// Collider, so the jumper's handlers react as to a real hit.
	/// </summary>
	static void Contact(Component other) { Engine.jumper.enemyCollider.SendMessage("OnTriggerEnter", other.GetComponent<Collider>()); }
	/// <summary>
	/// Matches by clip name among the sound manager's AudioSources that are playing at that moment.
	/// </summary>
	static bool Sounded(string clip) { return clGameRefs.pSoundManager.GetComponents<AudioSource>().Any(a => a.isPlaying && a.clip.name == clip); }
	/// <summary>
	/// Waits until the button is active, its 2D collider is enabled and its parent menu pivot is
	/// idle, and only then taps it.
	/// </summary>
	static void Press(GameObject b) { Until(() => b.activeInHierarchy && b.GetComponent<Collider2D>().enabled && b.GetComponentInParent<clMenuPositionComponent>().IsIdle()); Tap(b); }

	/// <summary>Boots, taps Play (a returning player unless tutorial) and runs one second into the run.</summary>
	static clEngine Play(bool tutorial = false, Action setup = null)
	{
		BootAndPlay(tutorial, setup);
		return InRun(null);
	}
	/// <summary>
	/// Pass the engine being replaced so that the wait skips it while it is still idle; null
	/// accepts any engine.
	/// </summary>
	static clEngine InRun(clEngine old)
	{
		Until(() => clGameRefs.pEngine != null && Engine != old && Engine.currentState == clEngine.STATE_IDLE);
		Seconds(1);
		return Engine;
	}

	[Fact]
	public void PlayLaysThirtyStepsWithPatternsAndCoinsAndTheHudCountsPassedObstacles()
	{
		clEngine e = Play();
		// Every one of the STEPS_COUNT slots must hold a step with obstacles.
		Assert.Equal(clMaestro.STEPS_COUNT, e.maestro.stepsArray.Count(s => s != null && s.obstacleArray.Length > 0));
		clStep s0 = e.maestro.stepsArray[0], s1 = e.maestro.stepsArray[1];
		// Step 1 must begin where step 0's terminator method ends, within 1e-4.
		Assert.True(Vector3.Distance(s0.methods[s0.terminatorMethod].endAttachPoint.position, s1.transform.position) < 1e-4f);
		// Only two pooled enemies are in use, and their parents in pool order are step 1 and then
		// step 0.
		Assert.True(e.enemyFactory.enemyArray.Where(c => !c.isAvailable).Select(c => c.transform.parent).SequenceEqual(new[] { s1.transform, s0.transform }));
		Assert.Equal(clJumper.ePlayerState.RAY_DRIVE, e.jumper.currentState);
		// The ball sits 1.5 units below step 0's start attach point, because with no surface found
		// it does not move along.
		Assert.True(Vector3.Distance(s0.startAttachPoint.transform.position - 1.5f * Vector3.up, e.jumper.transform.position) < 1e-4f);
		Assert.True(clGameData.pProperties.pScore > 0);
		// The HUD shows the score through mFormatValue, so the two strings must match exactly.
		Assert.Equal(clAuxFunctions.mFormatValue(clGameData.pProperties.pScore), clGameRefs.pHUD.pScript.pScore.pValue.text);
		Assert.False(e.powerPivot.activeSelf || e.tutorialPivot.activeSelf);
	}

	[Fact]
	public void TapJumpsWithSoundAndMissionEventAndLands()
	{
		clEngine e = Play();
		Mission(clMissionDefs.MISSION_EVENT_JUMP);
		Input.Tap(384, 300);
		// One frame is enough for the jump to start and for its clip to play.
		Frames(1);
		Assert.True(e.jumper.isJumping && Sounded("06_Jump"));
		Assert.Equal(1, clMissionSystem.missionSlot.executedAmount);
		// Half a second later the jump has ended and the landing clip plays.
		Seconds(0.5f);
		Assert.True(!e.jumper.isJumping && Sounded("07_Land"));
	}

	[Fact]
	public void CoinContactAddsATokenAndCountsForMissions()
	{
		Play();
		Mission(clMissionDefs.MISSION_EVENT_GOT_CURRENCY);
		clEnemyBase coin = Enemy(clEnemyFactory.cENEMY_COIN);
		Contact(coin);
		Assert.Equal(1, clGameData.pProperties.pTokens);
		Assert.Equal(1, clMissionSystem.missionSlot.executedAmount);
		// A touched coin goes back to the pool.
		Assert.True(coin.isAvailable && Sounded("02_Coin"));
	}

	[Fact]
	public void BurstDispensedAtTheFifthBridgeMakesTheBallInvincibleOnContact()
	{
		// The pop counter is set one short of its target, so the next bridge dispenses the burst;
		// the next line expects it on step 1.
		clEngine e = Play(false, () => clMaestro.burstPowerupPopCounter = clMaestro.burstPowerupPopTarget - 1);
		Mission(clMissionDefs.MISSION_EVENT_GOT_SPEED_BURST);
		clEnemyBase burst = Enemy(clEnemyFactory.cENEMY_A);
		Assert.Same(e.maestro.stepsArray[1].transform, burst.transform.parent);
		Contact(burst);
		Assert.True(e.jumper.isInvincible && e.jumper.headStartMode && burst.isAvailable);
		Assert.Equal(1, e.jumper.headStartCount);
		// A burst sets the scroll factor to 2.5, the same value ball 18's power gives at the
		// start.
		Assert.Equal(2.5f, clEngine.scrollFactor);
		Assert.Equal(1, clMissionSystem.missionSlot.executedAmount);
		Contact(Obstacle);
		// While the ball is invincible, an obstacle hit does not mark it to die.
		Assert.False(e.jumper.willDie);
	}

	[Fact]
	public void ObstacleContactExplodesTheBallAndGameOverSavesScoreAndTokensAndReportsTheScore()
	{
		clEngine e = Play();
		// A coin is taken first so that game over has one token to save, and the score is read
		// before death.
		Contact(Enemy(clEnemyFactory.cENEMY_COIN));
		int score = clGameData.pProperties.pScore;
		Contact(Obstacle);
		Assert.True(e.jumper.willDie && !e.jumper.theMesh.activeSelf && !e.revivePivot.gameObject.activeSelf);
		clStepObstacleRotator rotator = e.maestro.stepsArray.SelectMany(s => s.obstacleArray).OfType<clStepObstacleRotator>().First();
		// The rotator is grown before it is hit.
		rotator.Grow();
		Contact(rotator);
		Assert.False(rotator.mr.enabled || rotator.shadow.enabled); // an exploded obstacle leaves no shadow behind
		Until(() => e.currentState == clEngine.STATE_DEAD);
		Assert.True(clGameRefs.pMainCamera.pScript.camDeathState > 0);
		Until(() => MenuIdle(clMenuManager.SUB_IDX_GAME_OVER));
		// The score reported to Social.Active, read as Local, must be its only entry.
		Assert.Equal(score, ((Local)Social.Active).scores.Values.Single());
		// The best score and tokens are checked after Restart, through the profile.
		Restart();
		Assert.Equal(score, Profile.mGetBestScore());
		Assert.Equal(1, Profile.mGetShopTokens());
	}

	[Fact]
	public void EveryThirdGameOverShowsAnInterstitialBeforeTheGameOverMenu()
	{
		Play();
		for (int run = 1; run <= 3; run++)
		{
			// Runs after the first go back through the main menu and Play, so each game over
			// counts toward the interstitial.
			if (run > 1)
			{
				Press(((clSubGameOver)Menu).tcBtnMenu.gameObject);
				Until(() => MenuIdle(clMenuManager.SUB_IDX_MAIN_MENU));
				Tap(GameObject.Find("BtnPlay"));
				InRun(null);
			}
			Contact(Obstacle);
			Until(() => MenuIdle(clMenuManager.SUB_IDX_GAME_OVER));
			// Only the third game over logs an interstitial.
			Assert.Equal(run == 3, Logged("interstitial shown"));
		}
		// The interstitial closed without the app losing focus: a later focus loss while sound is held paused
		// (as an ad's audio holds it) does not arm the interstitial's safeguard, which would resume the sound.
		Assert.True(clGameRefs.pSoundManager.mIsMusicPlaying());
		clGameRefs.pAdManager.SendMessage("OnApplicationFocus", false);
		clGameRefs.pSoundManager.mPause(true);
		Seconds(4);
		Assert.False(clGameRefs.pSoundManager.mIsMusicPlaying());
	}

	/// <summary>Dies with a score that offers revive (over 30 and over 70% of the best).</summary>
	static clEngine DieWithReviveOffer()
	{
		clEngine e = Play();
		// The score is set directly to 40 so the death offers a revive.
		clGameData.pProperties.pScore = 40;
		Contact(Obstacle);
		// Instead of dying, the ball waits for revive with sparks showing.
		Assert.Equal(clJumper.ePlayerState.WAIT_REVIVE, e.jumper.currentState);
		Assert.True(e.jumper.reviveSparks.activeSelf && !e.jumper.willDie);
		return e;
	}

	[Fact]
	public void ReviveWatchesAVideoAndContinuesTheRunInvincible()
	{
		clEngine e = DieWithReviveOffer();
		Mission(clMissionDefs.MISSION_EVENT_REVIVE);
		Press(e.tcBtnKeepGoing.gameObject);
		Until(() => e.reviveProcessState == clEngine.REVIVE_STATE_INACTIVE);
		Assert.Equal(clJumper.ePlayerState.RAY_DRIVE, e.jumper.currentState);
		Assert.True(e.jumper.isInvincible && !e.jumper.canRevive && !e.revivePivot.gameObject.activeSelf);
		Assert.Equal(1, clMissionSystem.missionSlot.executedAmount);
		Seconds(2);
		// Two seconds after the revive, the engine is idle and the game is running again.
		Assert.True(e.currentState == clEngine.STATE_IDLE && clGameData.pGame.pRunning);
	}

	[Fact]
	public void DecliningReviveGoesToGameOver()
	{
		Press(DieWithReviveOffer().tcBtnGameOver.gameObject);
		Until(() => MenuIdle(clMenuManager.SUB_IDX_GAME_OVER));
		// Declining the revive still saves 40 as the best score.
		Assert.Equal(40, Profile.mGetBestScore());
	}

	/// <summary>Takes the main menu's try-new-ball offer (its fourth Play), plays that ball and dies; returns the ball once popup 22 is up.</summary>
	static int TryNewBallToKeepPopup()
	{
		// The offer count is preset to 3, so the offer comes up on this first Play.
		BootAndPlay(false, () => Static<clSubMain>("tryNewBallOfferCount", 3));
		Until(() => Popup<clPopupTryNewBallAsk>() != null);
		int ball = clPopupTryNewBallAsk.BallToBeShowcasedIndex;
		Press(Popup<clPopupTryNewBallAsk>().buttonA.gameObject);
		InRun(null);
		Assert.True(clEngine.tryNewBallModeActive);
		// The run uses the showcased ball's material.
		Assert.Same(clThemeManager.GetInstance().playerMaterials[ball], Engine.jumper.theMesh.GetComponent<Renderer>().sharedMaterial);
		clGameData.pProperties.pScore = 40;
		Contact(Obstacle);
		Assert.True(Engine.jumper.willDie);
		Until(() => Popup<clPopupTryNewBallKeep>() != null);
		Assert.Equal(clEngine.STATE_WAIT_TRY_NEW_BALL_KEEP_RESULT, Engine.currentState);
		return ball;
	}

	[Fact]
	public void TryNewBallKeptByVideoIsOwnedAndSelectedThenGameOver()
	{
		int ball = TryNewBallToKeepPopup();
		Press(Popup<clPopupTryNewBallKeep>().buttonA.gameObject);
		Until(() => MenuIdle(clMenuManager.SUB_IDX_GAME_OVER));
		Assert.True(Profile.mGetShopPurchaseState(ball) && !clEngine.tryNewBallModeActive);
		Assert.Equal(ball, Profile.mGetShopIndex());
	}

	[Fact]
	public void TryNewBallClosedLeavesTheBallAndGoesToGameOver()
	{
		int ball = TryNewBallToKeepPopup();
		Press(Popup<clPopupTryNewBallKeep>().tcButtons[1].gameObject);
		Until(() => MenuIdle(clMenuManager.SUB_IDX_GAME_OVER));
		// Closing the popup neither buys the ball nor changes the selection, which stays at 0.
		Assert.False(Profile.mGetShopPurchaseState(ball));
		Assert.Equal(0, Profile.mGetShopIndex());
	}

	static void Pause(string button)
	{
		Tap(clGameRefs.pHUD.pScript.pBtPause.pTransform.gameObject);
		Until(() => MenuIdle(clMenuManager.SUB_IDX_PAUSE));
		Assert.True(clGameData.pPaused && Time.timeScale == 0f);
		// Finds the pause button by its child name under the pause menu's main pivot.
		Press(((clSubPause)Menu).pMainPivot.transform.Find(button).gameObject);
	}

	[Fact]
	public void PauseButtonOpensThePauseMenuWhoseButtonsContinueRetryAndGoToTheMenu()
	{
		clEngine first = Play();
		Pause("BtnContinue");
		Until(() => clMenuManager.GetInstance().activeSubMenuIndex == clMenuManager.SUB_IDX_NONE);
		Assert.True(!clGameData.pPaused && Time.timeScale == 1f);
		Pause("BtnRetry");
		InRun(first);
		// Unity objects that have been destroyed compare false, so this checks that Retry
		// destroyed the old engine.
		Assert.False(first);
		Pause("BtnMenu");
		Until(() => MenuIdle(clMenuManager.SUB_IDX_MAIN_MENU));
		// Going to the menu removes the engine and lifts the pause.
		Assert.True(clGameRefs.pEngine == null && !clGameData.pPaused);
	}

	[Fact]
	public void FirstPlayIsATutorialRunThatShowsTheTutorialAndGivesNoCoins()
	{
		clEngine e = Play(true);
		Assert.True(clEngine.tutorialModeActive && e.tutorialPivot.activeSelf && !Profile.mGetTutorial());
		// No pooled enemy is in use during the tutorial, so no coins are placed.
		Assert.True(e.enemyFactory.enemyArray.All(c => c.isAvailable));
		Assert.Equal(string.Empty, clGameRefs.pHUD.pScript.pScore.pValue.text);
	}

	[Fact]
	public void TheSelectedBallsPowerIsAppliedAtTheStart()
	{
		// Ball 18 is selected before boot, so its power applies from the first frame.
		clEngine e = Play(false, () => Profile.mSetShopIndex(18));
		Assert.Equal(10, e.jumper.headStartCount);
		Assert.True(e.jumper.isInvincible && e.powerPivot.activeSelf && clEngine.scrollFactor == 2.5f);
		clStepObstacleBarrier passed = (clStepObstacleBarrier)Obstacle;
		// With the head start, the fixed obstacle has already been passed: it has scored, is
		// hidden and is not rendered.
		Assert.True(passed.hasGivenScore && passed.currentState == clStepObstacleBarrier.STATE_HIDDEN && !passed.mr.enabled);
		// Each ball is selected, then mEventBtRetry starts a fresh run, and InRun waits for the
		// new engine before its power is checked.
		foreach (int ball in new[] { 42, 48, 30, 3 })
		{
			Profile.mSetShopIndex(ball);
			int points = Profile.mGetShopJumpPoints();
			clGameRefs.pGameManager.mEventBtRetry();
			InRun(e);
			e = Engine;
			// Ball 42 earns jump points equal to three times the score.
			if (ball == 42) Assert.True(clGameData.pProperties.pScore > 0 && Profile.mGetShopJumpPoints() - points == 3 * clGameData.pProperties.pScore);
			// With ball 48, one coin gives 2 tokens.
			if (ball == 48) { Contact(Enemy(clEnemyFactory.cENEMY_COIN)); Assert.Equal(2, clGameData.pProperties.pTokens); }
			if (ball == 30) Assert.Equal(1.25f, clEngine.scrollFactor);
			if (ball == 3) Assert.Equal(new Color(0.8f, 0.2f, 0.2f, 1), Camera.main.backgroundColor);
		}
	}
}
