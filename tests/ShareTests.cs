using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Sharing a score picture from the game-over share card and an unlocked ball from popup 6.</summary>
public class ShareTests : GameOverTest
{
	/// <summary>The one PNG file written in the save folder, decoded; and the share intent that named it.</summary>
	Texture2D SharedPicture()
	{
		string png = Assert.Single(Directory.GetFiles(SaveDir, "*.png"));
		Assert.Contains("act=android.intent.action.SEND typ=image/png extras={android.intent.extra.STREAM=file://" + png, Log);
		Texture2D picture = new Texture2D(2, 2);
		Assert.True(picture.LoadImage(File.ReadAllBytes(png)));
		return picture;
	}

	[Fact]
	public void ScoreShareCardShowsTheGrabbedPictureAndSharesItAsAPngWithTheIntent()
	{
		GameOver(150);
		clMenuCardShare card = Sub.cardShare;
		Assert.True(card.rootPivot.activeSelf && card.srShareImageDefault.gameObject.activeSelf);
		Assert.Equal(new Rect(0, 0, 512, 512), card.srShareImageDefault.sprite.rect);
		Assert.Equal("150", clShareBuffer.instance.txtHighScore.text);
		Mission(clMissionDefs.MISSION_EVENT_SHARE_SCORE);
		Tap(card.tcBtnShare.gameObject);
		Texture2D picture = SharedPicture();
		Assert.Equal(512, picture.width);
		Assert.Equal(512, picture.height);
		Assert.Contains("android.intent.extra.TEXT=" + clLocStrings.cLST_SHARE_I_JUST_SCORED[clGameData.pLocalization.pLanguageIdx] + "150", Log);
		Assert.Equal(1, clMissionSystem.missionSlot.executedAmount);

		// a new best: the card offered "share and earn", so the share pays its reward
		clPopupEarnedStars earned = Popup<clPopupEarnedStars>();
		Assert.Equal("75", earned.amountText.text);
		int tokens = Profile.mGetShopTokens();
		Tap(earned.buttonPopGift.gameObject);
		Seconds(5);
		Tap(earned.buttonA.gameObject);
		Assert.Equal(tokens + 75, Saved().mGetShopTokens());
	}

	[Fact]
	public void UnlockedBallShareGrabsTheBallAndSharesItAsAPngWithTheIntent()
	{
		GameOver(10, 0, () => Profile.mSetShopTokens(120));
		Tap(Sub.cardUnlockBall.tcBtnUnlockBall.gameObject);
		clPopupFunnyUnlock popup = Popup<clPopupFunnyUnlock>();
		Seconds(1.5f);
		Mission(clMissionDefs.MISSION_EVENT_SHARE_CHAR);
		Tap(popup.buttonsToActivate[1]);
		Frames(3);
		Texture2D picture = SharedPicture();
		Assert.Equal(512, picture.width);
		Assert.Equal(512, picture.height);
		Assert.Same(clThemeManager.GetInstance().playerMaterials[4], clShareBuffer.instance.objCharacterShop.GetComponent<Renderer>().sharedMaterial);
		Assert.Equal(1, clMissionSystem.missionSlot.executedAmount);
	}
}
