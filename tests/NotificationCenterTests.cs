using UnityEngine;
using Xunit;

public class NotificationCenterTests : GameTest
{
	[Fact]
	public void PauseNotificationReachesTheGameManager()
	{
		clGameManager manager = new GameObject("GameManager").AddComponent<clGameManager>();
		clNotificationCenter.PostNotification(manager, "NTF_PAUSE");
		Assert.True(clGameData.pPaused);
		Assert.Equal(0f, Time.timeScale);
	}
}
