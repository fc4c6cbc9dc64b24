/*
 * Sends a menu pivot to its hidden position and then springs it back while time is frozen. It must
 * overshoot, report near-enough before it goes idle, and settle within 1e-3 of where it started.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpringTests : GameTest
{
	[Fact]
	public void AMenuPivotSprungBackToItsShowingPositionOvershootsThenSettlesThereWhilePaused()
	{
		Boot();
		clMenuPositionComponent pivot = clMenuManager.GetInstance().pSubMenu.GetComponentsInChildren<clMenuPositionComponent>()
			.First(p => Vector3.Distance(p.showingPosition, p.hiddenPosition) > 1f);
		Vector3 shown = pivot.transform.localPosition;
		pivot.SpringToHiddenPosition();
		Seconds(3);
		Vector3 hidden = pivot.transform.localPosition;
		Time.timeScale = 0f;
		pivot.SpringToShowingPosition();
		bool overshot = false, nearBeforeIdle = false;
		for (int i = 0; i < 180 && !pivot.IsIdle(); i++)
		{
			Frames(1);
			// A negative dot product means the pivot has passed the shown position on the side
			// away from hidden.
			overshot |= Vector3.Dot(pivot.transform.localPosition - shown, hidden - shown) < -0.01f;
			nearBeforeIdle |= pivot.IsNearEnough() && !pivot.IsIdle();
		}
		Assert.True(overshot && nearBeforeIdle && pivot.IsIdle());
		Assert.True(Vector3.Distance(shown, pivot.transform.localPosition) < 1e-3f);
	}
}
