/*
 * Opens the ball shop from the main menu and taps carousel blocks to buy, select or reach the
 * store for balls. Press walks the carousel one block at a time, because a tap on a block that is
 * not centred only moves the carousel there; a tap on the centred block acts on it. Each tap waits
 * for the carousel to be idle. AssertSaved reloads the profile from storage before checking the
 * selected and owned balls, so it tests what was saved and not only memory.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The ball shop (menu index 5), opened from the main menu and driven by taps on its carousel blocks.</summary>
public class ShopTests : GameTest
{
	/// <summary>
	/// Read fresh on every use from the shop singleton.
	/// </summary>
	static clSwipeControl Carousel { get { return clSubShop.GetInstance().pSwipeControl; } }

	/// <summary>
	/// Waits two frames, then at most 300 more frames for the carousel to be idle; it does not fail
	/// if the carousel never stops.
	/// </summary>
	static void WaitCarousel() { Frames(2); for (int i = 0; i < 300 && !Carousel.isIdle; i++) Frames(1); }
	static void OpenShop() { Tap(GameObject.Find("BtnShop")); WaitMenu(clMenuManager.SUB_IDX_SHOP); WaitCarousel(); }
	static void TapProduct(int id) { Tap(GameObject.Find("Product_" + id)); WaitCarousel(); }

	/// <summary>Taps the neighbour blocks until the product's block is centred (a tap on another block only travels there), then taps it.</summary>
	static void Press(int id)
	{
		// Each pass taps the block next to the active one, toward the target. From block 0 to 3
		// the taps go to 1, 2 and 3, with at most 10 steps.
		for (int i = 0; i < 10 && Carousel.GetActiveIndex() != id; i++) TapProduct(Carousel.GetActiveIndex() + Math.Sign(id - Carousel.GetActiveIndex()));
		Assert.Equal(id, Carousel.GetActiveIndex());
		TapProduct(id);
	}

	static void CloseUnlockPopup() { Seconds(2); Tap(Popup<clPopupFunnyUnlock>().buttonA.gameObject); }

	static void AssertSaved(int selected, params int[] owned)
	{
		// The profile is reloaded first, so data that was never saved shows up as a failure.
		Profile.mLoadData();
		Assert.Equal(selected, Profile.mGetShopIndex());
		foreach (int id in owned) Assert.True(Profile.mGetShopPurchaseState(id), "ball " + id);
	}

	[Fact]
	public void MainMenuOpensTheShopOnTheCheapestAffordableBallAndBackReturns()
	{
		BootReturning(p => p.mSetShopTokens(130));
		OpenShop();
		// With 130 tokens, the shop opens on ball 4, the cheapest ball the player can afford.
		Assert.Equal(4, Carousel.GetActiveIndex());
		Assert.False(clSubShop.seekBallToUnlock);
		Assert.Equal("130", clSubShop.GetInstance().txtTokens.text);
		Tap(GameObject.Find("BtnBack"));
		WaitMenu(clMenuManager.SUB_IDX_MAIN_MENU);
	}

	[Fact]
	public void BuysASpecialAndARegularBallThenSelectsAnOwnedOne()
	{
		BootReturning(p => { p.mSetShopTokens(150); p.mAddShopJumpPoints(600); });
		OpenShop();
		Press(3);
		// Ball 3 is paid in jump points: 600 - 100 = 500.
		Assert.Equal(100, Profile.mGetShopJumpPoints());
		Assert.Equal(3, clPopupFunnyUnlock.BallToBeUnlockedIndex);
		CloseUnlockPopup();
		Press(4);
		// Ball 4 costs tokens: 150 - 50 = 100.
		Assert.Equal(50, Profile.mGetShopTokens());
		Assert.Equal("50", clSubShop.GetInstance().txtTokens.text);
		Assert.Equal(4, clPopupFunnyUnlock.BallToBeUnlockedIndex);
		AssertSaved(4, 3, 4);
		CloseUnlockPopup();
		Press(3);
		// Pressing a ball already owned selects it without an unlock popup.
		Assert.Null(Popup<clPopupFunnyUnlock>());
		Assert.True(Carousel.blocks[3].GetComponent<clSWBStoreProduct>().selected);
		AssertSaved(3, 3, 4);
	}

	[Fact]
	public void TooDearBallsOpenTheJumpPointsAndTheNotEnoughGemsPopups()
	{
		BootReturning(p => p.mAddShopJumpPoints(120));
		OpenShop();
		Press(3);
		Assert.Equal(3, clPopupJumpPoints.targetProductID);
		// Ball 3 costs 500 jump points, so with 120 the popup shows 380 still needed.
		Assert.Equal("380", Popup<clPopupJumpPoints>().txtPointsVal.text);
		Tap(Popup<clPopupJumpPoints>().buttonA.gameObject);
		Assert.Null(Popup<clPopupJumpPoints>());
		Press(4);
		Assert.False(Profile.mGetShopPurchaseState(3) || Profile.mGetShopPurchaseState(4));
		// The failed tries spend nothing.
		Assert.Equal(120, Profile.mGetShopJumpPoints());
		Tap(Popup<clPopupNotEnoughGems>().btnGetGemsTouchComponent.gameObject);
		// The video prize from the not-enough-gems popup becomes the whole token balance, in save
		// and label alike.
		int tokens = SpinVideoReward();
		Assert.Equal(tokens, Saved().mGetShopTokens());
		Assert.Equal(tokens.ToString(), clSubShop.GetInstance().txtTokens.text);
		Press(5); // 125 gems: more than any prize
		clPopupNotEnoughGems again = Popup<clPopupNotEnoughGems>();
		Assert.True(again.btnGetGemsPivotTimerLock.activeSelf);
		Assert.False(again.btnGetGemsTouchComponent.GetComponent<Collider2D>().enabled);
		// Right after the video, the get-gems button is locked with a countdown under a minute.
		Assert.StartsWith("00:5", again.txtGetGemsTimer.text);
	}

	[Fact]
	public void AnUltimateBallGoesToTheStoreAndStaysUnpaid()
	{
		BootReturning();
		OpenShop();
		Carousel.SnapToBlockIndex(102);	// stands in for a long swipe
		WaitCarousel();
		TapProduct(102);
		Seconds(1);
		// An unpaid store purchase shows the transaction-failed message and leaves the ball
		// unowned and unselected.
		Assert.Equal(clLocStrings.cLST_POPUP_MSG_TRANSACTION_FAILED[clGameData.pLocalization.pLanguageIdx], Popup<clPopupOk>().message.text);
		Assert.False(Profile.mGetShopPurchaseState(102));
		Assert.Equal(0, Profile.mGetShopIndex());
	}

	[Fact]
	public void PaidPurchasesAreAppliedAndSavedAndComeBackOnRestore()
	{
		Sdkbox.IAP.pPaid = true; // billing answers paid in this test only; the base class resets it for the next
		BootReturning();
		OpenShop();
		Carousel.SnapToBlockIndex(103);
		WaitCarousel();
		TapProduct(103);
		Seconds(1);
		Assert.True(Saved().mGetShopPurchaseState(103));
		// A paid ultimate ball is both owned and selected.
		Assert.Equal(103, Saved().mGetShopIndex());
		Tap(GameObject.Find("BtnBack"));
		WaitMenu(clMenuManager.SUB_IDX_MAIN_MENU);
		Tap(GameObject.Find("BtnSettings"));
		WaitMenu(clMenuManager.SUB_IDX_OPTIONS);
		clSubOptions options = Assert.IsType<clSubOptions>(Menu);
		Tap(options.btnNoAds);
		Seconds(1);
		Assert.True(Logged("Heyzap: banner hidden"));
		Tap(options.btnCoinsX2);
		Seconds(1);
		Assert.True(Saved().mGetNoAds());
		Assert.True(Saved().mGetCoinsX2());
		// Once no-ads and coins x2 are bought, both buttons are hidden.
		Assert.False(options.btnNoAds.activeSelf || options.btnCoinsX2.activeSelf);
		Tap(GameObject.Find("BtnRestore"));
		Seconds(1);
		// Restore reports each of the three bought SKUs.
		foreach (string sku in new[] { "ultimate_2", "noads", "coinsx2" }) Assert.True(Logged("IAPManager.onRestored: " + sku), sku);
		Assert.Equal(clLocStrings.cLST_POPUP_MSG_TRANSACTIONS_HAVE_BEEN_RESTORED[clGameData.pLocalization.pLanguageIdx], Popup<clPopupOk>().message.text);
	}

	[Fact]
	public void TheLikeButtonAndASocialBlockUnlockAndSaveTheirBalls()
	{
		BootReturning();
		Tap(GameObject.Find("BtnLike"));
		// The Like button unlocks social product 0 without opening the shop, and the selection
		// stays at 0.
		AssertSaved(0, clSubShop.GetSocialProductID(0));
		OpenShop();
		Press(clSubShop.GetSocialProductID(2));
		AssertSaved(0, clSubShop.GetSocialProductID(2));
		// The block at index 2 shows as purchased.
		Assert.True(Carousel.blocks[2].GetComponent<clSWBStoreProduct>().purchasedPivot.activeSelf);
	}
}
