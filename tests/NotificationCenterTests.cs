/*
 * Requests an OK popup that carries the pause notification, then posts a button-A press whose data
 * holds that popup's id as a string. It checks that the game ends up paused with time stopped.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class NotificationCenterTests : GameTest
{
	[Fact]
	public void AButtonPostWithDataReachesThePopupManagerWhichPostsTheResultToThePauseHandler()
	{
		Boot();
		clPopupManager popups = clMenuManager.GetInstance().pPopupManager;
		int id = popups.RequestPopupOK(clPopupManager.POPUP_ID_OK_A, "", "", "", "NTF_PAUSE");
		Frames(2);
		// The id goes in as a string under HASHTABLE_STR, which is how the popup manager matches
		// the press to the popup requested above.
		clNotificationCenter.PostNotification(popups, "NTF_POPUP_BTN_PRESSED_A", new Hashtable { { clMenuTouchComponent.HASHTABLE_STR, id.ToString() } });
		Assert.True(clGameData.pPaused);
		Assert.Equal(0f, Time.timeScale);
	}
}
