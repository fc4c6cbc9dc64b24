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
		for (int i = 0; i < 600 && progress.text != "100"; i++) Frames(1);
		Assert.Equal("100", progress.text);
		for (int i = 0; i < 1200 && !MenuIdle(clMenuManager.SUB_IDX_MAIN_MENU); i++) Frames(1);
		Assert.IsType<clSubMain>(Menu);
		Assert.Null(clGameRefs.pLoader);
		Assert.True(clGameCenterWrapper.pInstance.mIsUserAuthenticated());
		foreach (string file in new[] { "profiles.dat", "sound.dat", "ms.dat" }) Assert.True(File.Exists(Path.Combine(SaveDir, file)), file);

		Profile.mSetShopTokens(1234);
		Profile.mSaveData();
		Restart();
		Assert.Equal(1234, Profile.mGetShopTokens());
	}
}
