/*
 * Runs the menu flow as a per-frame state machine that loads one submenu prefab at a time from
 * Resources, under cPREFAB_SUB_MENUS_PATH plus the name in pSubMenus. Callers only buffer requests
 * through RequestMenuIndex and RequestClearMenu. In IDLE, Update picks a request up and springs
 * the current submenu out. TRANSITION_OUT then schedules the old object for destruction and loads
 * and springs in the new one, and TRANSITION_IN commits activeSubMenuIndex. A clear request ends
 * in OFFLINE with no submenu until the next RequestMenuIndex. Nothing happens until Initialize is
 * called after Start.
 */
using UnityEngine;

public class clMenuManager : MonoBehaviour {

	//Auxiliary
	public enum STATE {
		NOT_INITIALIZED,
		INITIALIZE,
		IDLE,
		TRANSITION_OUT,
		TRANSITION_IN,  
		OFFLINE,
		WAITING
	}

	public struct stIdleStateTasks {
		public float elapsedTime;
		public bool newsfeedDone;

		public void ResetSystem(){
			elapsedTime = 0;
			newsfeedDone = false;
		}
	}

	//Devs config
	public const string cPREFAB_SUB_MENUS_PATH = "Menus/SubMenus/";

	//Menu Manager State
	public STATE pCurrentState;
	public int initializationMenuIndex;
	/// <summary>
	/// Prefab names under cPREFAB_SUB_MENUS_PATH, indexed by the SUB_IDX_ constants and by any
	/// index passed to RequestMenuIndex.
	/// </summary>
	public string[] pSubMenus;

	//Menu indices
	public int activeSubMenuIndex;
	/// <summary>
	/// Set to the outgoing index at each TRANSITION_OUT, so repeated NTF_GO_PREVIOUS toggles
	/// between the last two menus. Going from main (0) to options (1) leaves previous at 0, and
	/// going back to 0 leaves previous at 1.
	/// </summary>
	public int previousSubMenuIndex;
	public clSubMenu pSubMenu;
	public GameObject SubMenuShadowPrefab;

	public clPopupManager pPopupManager;
	public Camera pMenuCameraObject;

	//COntrol
	private int requestedMenuIndexBuffer;
	private bool requestedClearMenus;
	/// <summary>
	/// Old submenus are destroyed after this delay rather than at once. pSubMenu is cleared
	/// immediately, so nothing here calls into them again.
	/// </summary>
	private const float TIME_TO_DELETE_OLD_SUB_MENU_DELAY = 0.5f;

	//Camera
	private bool requestedDisableMenuCamera;
	private float cameraDisableRequestElapsedTime;

	//Idle tasks
	stIdleStateTasks idleTasks;

	// Singleton pattern ///////////
	private static clMenuManager  instance = null;
	
	public static clMenuManager GetInstance(){
		return(instance);
	}
	////////////////////////////////
	
	public const int SUB_IDX_NONE = -1;
	
	public const int SUB_IDX_MAIN_MENU = 0;
	public const int SUB_IDX_OPTIONS = 1;
	public const int SUB_IDX_GAME_OVER = 2;
	public const int SUB_IDX_TUTORIAL = 3;
	public const int SUB_IDX_PAUSE = 4;
	public const int SUB_IDX_SHOP = 5;
	public const int SUB_IDX_MISSIONS = 6;
	
	public const int cSHARE_INTENT_SCORE = 0;
	public const int cSHARE_INTENT_CHARACTER = 1;
	public static int shareIntent;

    void Awake()
    {
        clNotificationCenter.AddObserver(this, "NTF_GO_PREVIOUS");
        clNotificationCenter.AddObserver(this, "NTF_GO_MAIN_MENU");
        clNotificationCenter.AddObserver(this, "NTF_CLEAR_ALL_MENUS");
        clNotificationCenter.AddObserver(this, "NTF_SHOW_HINT_DONE");

        // Stores the singleton returned by GetInstance. Components that call GetInstance in their
        // own Awake need this Awake to have run first.
        instance = this;                
    }

    public void Initialize(){
        if (pPopupManager == null)
            Debug.Log("ERROR: PopupManager not assigned!");

        for(int i = 0; i < pSubMenus.Length; i++){
			if(pSubMenus[i] == null)
				Debug.Log("ERROR: Sub menu not assigned. Check the submenus array on the MenuManager prefab.");
        }
		
		pCurrentState = STATE.INITIALIZE;
    }
	
	void Start(){
		// Start overwrites the state, so an Initialize call made before this component's Start is
		// lost.
		pCurrentState = STATE.NOT_INITIALIZED;
	}

	void Update () {
		switch(pCurrentState){
			// Runs on the first Update after Initialize. The initial menu is only buffered here
			// and is loaded by IDLE on the following Update.
			case STATE.INITIALIZE:
				pPopupManager.Initialize();
			
				requestedClearMenus = false;
			
				activeSubMenuIndex = SUB_IDX_NONE;
				previousSubMenuIndex = SUB_IDX_NONE;
			
				requestedDisableMenuCamera = false;
				cameraDisableRequestElapsedTime = 0.0f;

				idleTasks.ResetSystem();

				RequestMenuIndex(initializationMenuIndex);
				pCurrentState = STATE.IDLE;
			break;

			case STATE.TRANSITION_IN:
				// The request is committed only now, one Update after the new prefab was
				// instantiated.
				activeSubMenuIndex = requestedMenuIndexBuffer;
				requestedMenuIndexBuffer = SUB_IDX_NONE;
				
				pCurrentState = STATE.IDLE;
			break;
			
			case STATE.TRANSITION_OUT:
				// Clear path: drop the current submenu and stop in OFFLINE. previousSubMenuIndex
				// keeps the cleared menu for NTF_GO_PREVIOUS.
				if(requestedClearMenus){
					requestedClearMenus = false;
					
					previousSubMenuIndex = activeSubMenuIndex;
					activeSubMenuIndex = SUB_IDX_NONE;

					DestroyObject(pSubMenu.gameObject, TIME_TO_DELETE_OLD_SUB_MENU_DELAY);
					pSubMenu = null;
					
					pCurrentState = STATE.OFFLINE;
				}
				else {
					previousSubMenuIndex = activeSubMenuIndex;

					DestroyObject(pSubMenu.gameObject, TIME_TO_DELETE_OLD_SUB_MENU_DELAY);
					pSubMenu = null;

					string subMenuFilename = cPREFAB_SUB_MENUS_PATH +
											 pSubMenus[requestedMenuIndexBuffer];

					GameObject oGO = Instantiate(Resources.Load(subMenuFilename)) as GameObject;

					// If the prefab does not load, the manager goes OFFLINE with no active submenu
					// until a new request arrives.
					if(oGO != null){
						pSubMenu = (clSubMenu) oGO.GetComponent("clSubMenu");
						if(pSubMenu == null){
							Debug.Log("ERROR: unable to retrieve submenu component class: " + oGO);
						}
						else {
							pSubMenu.SpringInComponents();
							pSubMenu.RegisterObservers();
						}

						oGO.transform.parent = this.gameObject.transform;
					}
					else {
						Debug.Log("Unable to transition in requested sub menu with index: " + requestedMenuIndexBuffer);
						activeSubMenuIndex = SUB_IDX_NONE;
						pCurrentState = STATE.OFFLINE;
						return;
					}

					pCurrentState = STATE.TRANSITION_IN;
				}

				break;
				
			case STATE.IDLE:
				// A clear request takes priority over a pending menu index buffered in the same
				// frame.
				if(requestedClearMenus){
					if(activeSubMenuIndex != SUB_IDX_NONE){
						if(pSubMenu != null){
							pSubMenu.SpringOutComponents();
							pSubMenu.UnRegisterObservers();
						}
						else {
							Debug.Log("Request to clear menu has failed beacuse there is no submenu object instantiated!");
						}

						pCurrentState = STATE.TRANSITION_OUT;
					}
					else{
						requestedClearMenus = false;
					}
				}
				else  {
				//Check if we have a pending update
					if(requestedMenuIndexBuffer != SUB_IDX_NONE && requestedMenuIndexBuffer != activeSubMenuIndex){
							
						// With nothing showing, the new submenu is loaded right away. Otherwise
						// the current one springs out first, and loading waits for TRANSITION_OUT
						// on the next Update.
						if(activeSubMenuIndex == SUB_IDX_NONE){
							string subMenuFilename = cPREFAB_SUB_MENUS_PATH +
													 pSubMenus[requestedMenuIndexBuffer];

							GameObject oGO = Instantiate(Resources.Load(subMenuFilename)) as GameObject;

							if(oGO != null){
								pSubMenu = (clSubMenu) oGO.GetComponent("clSubMenu");
								oGO.transform.parent = this.gameObject.transform;
							}
							else {
								Debug.Log("Unable to instantiate requested sub menu with index: " + requestedMenuIndexBuffer);
								return;
							}

							if(pSubMenu != null){
								pSubMenu.SpringInComponents();
								pSubMenu.RegisterObservers();
							}
							else {
								Debug.Log("Unable to retrieve subMenu component from subMenu prefab: " + oGO.name);
							}

							pCurrentState = STATE.TRANSITION_IN;
						}
						else {
							
							if(pSubMenu != null){
								pSubMenu.SpringOutComponents();
								pSubMenu.UnRegisterObservers();
							}
							else {
								Debug.Log("ERROR: failed to transition out the current subMenu because it's null!");
							}

							pCurrentState = STATE.TRANSITION_OUT;
						}
					}
					else{
						requestedMenuIndexBuffer = SUB_IDX_NONE;

						CheckIdleTasks();
					}
				}
			break;
				
			case STATE.OFFLINE:
			break;
				
			default:
				break;
			
			}
	}

	private void CheckIdleTasks(){
	}

	/// <summary>
	/// IDLE can still hold a buffered request not yet picked up, so this may return true on the
	/// frame right after RequestMenuIndex.
	/// </summary>
	public bool IsMenuIdle(){
		return(pCurrentState == STATE.IDLE || pCurrentState == STATE.OFFLINE);
	}

	/// <summary>
	/// Leaves OFFLINE and cancels any pending clear. The last request made before the next Update
	/// wins.
	/// </summary>
	public void RequestMenuIndex(int menuIdx){
	//If offline escape it
		if(pCurrentState == STATE.OFFLINE)
			pCurrentState = STATE.IDLE;

		requestedDisableMenuCamera = false;
		requestedClearMenus = false;
		requestedMenuIndexBuffer = menuIdx;
	}

	public void RequestClearMenu(){
		requestedClearMenus = true;
	}
	
	public void RequestEnableMenuCamera(){
	}

	public void RequestDisableMenuCamera(){
	}

	public void NTF_GO_MAIN_MENU(){
		RequestMenuIndex(SUB_IDX_MAIN_MENU);
	}

	/// <summary>
	/// Before any menu has been left, previousSubMenuIndex is SUB_IDX_NONE and the IDLE check
	/// ignores the request.
	/// </summary>
	public void NTF_GO_PREVIOUS(){
		RequestMenuIndex(previousSubMenuIndex);
	}


	public void NTF_SHOW_HINT_DONE(){
		clGameRefs.pGameManager.mEventPlayerGameOver();
	}
	
	/// <summary>
	/// Reports a share mission event of the kind set in shareIntent, then resets the intent to
	/// score. It must therefore be set again before each character share.
	/// </summary>
	public void IOS_MSG_SHARE_COMPLETED(string msg)
	{
		if(shareIntent == cSHARE_INTENT_CHARACTER)
			clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SHARE_CHAR, 1, null);
		else
			clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SHARE_SCORE, 1, null);
			
		shareIntent = cSHARE_INTENT_SCORE;
	}

	public void IOS_MSG_SHARE_FAILED(string msg)
	{

	}
}
