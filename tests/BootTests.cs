/*
 * Boots the game from its scene and checks what a first start leaves: the loader reaching 100 and
 * going away, the main menu with its sign-in, promotion and banner, and the three save files. It
 * also checks that a restart over that folder reads the saved values back. The second test sets
 * the process culture to choose the first language, and the `finally` block restores that culture
 * for later tests.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootRunsTheLoaderToTheMainMenuAndASecondStartLoadsTheSavedFiles()
	{
		PlayerLoop.LoadScene("Scene");
		GUIText progress = clGameRefs.pLoader.pText;
		// Waits at most 600 frames (10 s at 60 fps) for the loader text to read 100.
		for (int i = 0; i < 600 && progress.text != "100"; i++) Frames(1);
		Assert.Equal("100", progress.text);
		for (int i = 0; i < 1200 && !MenuIdle(clMenuManager.SUB_IDX_MAIN_MENU); i++) Frames(1);
		Assert.IsType<clSubMain>(Menu);
		Assert.Null(clGameRefs.pLoader);
		Assert.True(clGameCenterWrapper.pInstance.mIsUserAuthenticated());
		// Exactly one log line may start with the promotion call, so showing it twice fails.
		Assert.Single(Log.Split('\n'), line => line.StartsWith("Unity3dHelper.showPromotion"));
		Assert.True(Logged("Heyzap: banner at bottom"));
		foreach (string file in new[] { "profiles.dat", "sound.dat", "ms.dat" }) Assert.True(File.Exists(Path.Combine(SaveDir, file)), file);

		Profile.mSetShopTokens(1234);
		Profile.mSaveData();
		// Restart boots again over the same SaveDir, so 1234 can only come from the saved file.
		Restart();
		Assert.Equal(1234, Profile.mGetShopTokens());
	}

	[Fact]
	public void AFirstStartTakesTheMachinesLanguageAndLaterStartsTheSavedOne()
	{
		CultureInfo machine = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
			Boot();
			Tap(GameObject.Find("BtnSettings"));
			WaitMenu(clMenuManager.SUB_IDX_OPTIONS);
			Assert.Equal(clLocStrings.cLST_SUB_OPTIONS_GET_GEMS[3], Assert.IsType<clSubOptions>(Menu).txtGetGems.text);
			CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
			Restart();
			// The saved French index outlives the culture change to pt-BR.
			Assert.Equal(3, clGameData.pLocalization.pLanguageIdx);
			PlayerLoop.Reset();
			// With the save folder gone, the next boot is a first start again and picks the pt-BR
			// culture.
			Directory.Delete(SaveDir, true);
			Boot();
			Assert.Equal(2, clGameData.pLocalization.pLanguageIdx);
		}
		finally
		{
			CultureInfo.CurrentCulture = machine;
		}
	}
}
