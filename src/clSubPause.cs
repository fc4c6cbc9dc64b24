/*
 * A pause submenu that slides its main pivot in or out with a shadow and listens for three button
 * notifications while registered. Each handler asks the menu manager to clear the menu, then
 * passes the matching button event to the game manager.
 */
using UnityEngine;
using UnityEngine.UI;

// ============================================================
public class clSubPause : clSubMenu
{
	/// <summary>
	/// Pivot moved to its showing position on spring-in and to its hidden position on spring-out.
	/// </summary>
	public clMenuPositionComponent pMainPivot;
	
    // ---------------------------
    public clSubPause()
    {        
    }	

	// -------------------------------
	public override void SpringInComponents()
	{
		pMainPivot.SpringToShowingPosition(0f);
		//spring in these components when the menu pops in

		//show shadow
		AttachShadow();
		
	}

	// ------------------------------
	public override void SpringOutComponents()
	{
		pMainPivot.SpringToHiddenPosition(0f);
		//spring our these components when the menu pops out
		
		RemoveShadow();
	}
	
	// --------------------------
	public override void RegisterObservers()
	{
		// Base registration runs first; each added name is spelled the same as one of the public
		// handler methods below.
		base.RegisterObservers();
		
		clNotificationCenter.AddObserver(this, "NTF_GO_MENU_BTN");
		clNotificationCenter.AddObserver(this, "NTF_RETRY_BTN");
		clNotificationCenter.AddObserver(this, "NTF_CONTINUE_BTN");
	}

	// --------------------------
	public override void UnRegisterObservers()
	{
		base.UnRegisterObservers();
		// Removes the same three names that RegisterObservers adds, keeping the two lists paired.
		clNotificationCenter.RemoveObserver(this, "NTF_GO_MENU_BTN");
		clNotificationCenter.RemoveObserver(this, "NTF_RETRY_BTN");
		clNotificationCenter.RemoveObserver(this, "NTF_CONTINUE_BTN");
	}
	
	//notification callbacks
		// -------------------------
	
	public void NTF_GO_MENU_BTN()
	{
		clGameRefs.pMenuManager.pScript.RequestClearMenu();
		clGameRefs.pGameManager.mEventBtMenu();
	}
	
	// -------------------------
	
	public void NTF_RETRY_BTN()
	{
		clGameRefs.pMenuManager.pScript.RequestClearMenu();	
		clGameRefs.pGameManager.mEventBtRetry();
	}
	
	// -------------------------
	
	public void NTF_CONTINUE_BTN()
	{
		clGameRefs.pMenuManager.pScript.RequestClearMenu();	
		clGameRefs.pGameManager.mEventBtContinue();
	}
}
