/*
 * Tutorial submenu that springs its pivot into view, snaps it hidden on exit, and observes
 * NTF_GO_GAME_BTN while registered. The first such notification freezes the tutorial animation,
 * switches tutorial mode off and asks the game manager to start a game.
 */
using UnityEngine;

public class clSubTutorial : clSubMenu {

	public clMenuPositionComponent pMainPivot;
	
	public Animator tutorialAnimator;

	bool isDone;

	// Use this for initialization
	void Start () 
	{
		isDone = false;
	}
	
	public override void SpringInComponents()
	{
		pMainPivot.SpringToShowingPosition(0.0f);
	}
	
	public override void SpringOutComponents()
	{
		pMainPivot.SnapToHiddenPosition();
	}
	
	public override void RegisterObservers()
	{
		base.RegisterObservers();

		// Starts a new game
		clNotificationCenter.AddObserver( this, "NTF_GO_GAME_BTN" );
	}

	public override void UnRegisterObservers()
	{
		base.UnRegisterObservers();
		clNotificationCenter.RemoveObserver( this, "NTF_GO_GAME_BTN" );
	}
	
	public void NTF_GO_GAME_BTN()
	{
		if (isDone)
		{
			return;
		}

		// Set before the work so that a repeated notification returns at once and the game is not
		// started twice.
		isDone = true;
		tutorialAnimator.speed = 0.0f;

		clEngine.tutorialModeActive = false;
				
		clGameRefs.pGameManager.mEventBtPlayAgain();
	}
}
