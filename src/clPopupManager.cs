/*
 * Creates, stacks and removes popup prefabs, and turns their button presses into result
 * notifications for the code that asked for them. A Request method loads the prefab named in
 * pPopupDefinitions and takes the next id from a counter. It then wires the popup's buttons to
 * this manager's button notification names, appends it to popupList and returns the id, or -1 on
 * failure. When a button fires, the matching handler finds the popup by id, posts the popup's
 * result notification with that button's result code, then destroys the popup. Initialize must run
 * before any request, since it creates popupList and registers the handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class clPopupManager: MonoBehaviour
{
	public const int			POPUP_ID_OK_A 					= 0;	
	public const int			POPUP_ID_YES_NO_A 				= 1;
	public const int			POPUP_ID_YES_NO_CANCEL_A 		= 2;
	public const int			POPUP_ID_NO_BUTTONS 			= 3;
	public const int			POPUP_ID_OK_PITCH 				= 4;
	public const int			POPUP_ID_NO_BUTTONS_SPINNER 	= 5;
	public const int			POPUP_ID_UNLOCK_CHAR 			= 6;
	public const int			POPUP_ID_EARNED_STARS 			= 7;
	public const int			POPUP_ID_JUST_SPINNER 			= 8;
	public const int			POPUP_ID_SOCIAL_SHARE 			= 9;
	public const int			POPUP_ID_NEWSFEED 				= 10;
	public const int			POPUP_ID_HINT 					= 11;
	public const int			POPUP_ID_MISSION_REWARD 		= 12;
	public const int			POPUP_ID_STATS 					= 13;
	public const int			POPUP_ID_PUSH_NOTIFICATION 		= 14;
	public const int			POPUP_ID_DEBUG_FEATURES 		= 15;
	public const int			POPUP_ID_REWARD_SPINNER 		= 16;
	public const int			POPUP_ID_JUMP_POINTS 			= 17;
	public const int			POPUP_ID_NOT_ENOUGH_COINS		= 18;
	public const int			POPUP_ID_GIF_SHARE_SELECT		= 19;
	public const int			POPUP_ID_GIF_UPLOAD				= 20;
	public const int			POPUP_ID_TRY_NEW_BALL_ASK		= 21;
	public const int			POPUP_ID_TRY_NEW_BALL_KEEP		= 22;
	public const int			POPUP_ID_DAILY_REWARD			= 23;
	
	/// <summary>
	/// Result codes stored under HASH_RESULT in a result notification's data; self cancel uses 333,
	/// which stays apart from the button codes 0 to 3.
	/// </summary>
	public const int			RESULT_BTN_SELF_CANCEL 			= 333;
	public const int			RESULT_BTN_A 					= 0;
	public const int			RESULT_BTN_B 					= 1;
	public const int			RESULT_BTN_C 					= 2;
	public const int			RESULT_BTN_D 					= 3;
	
	public const string 		HASH_RESULT						= "result";

	/// <summary>
	/// Each string equals the name of one handler method below; the Request methods give these
	/// names to buttons as touch-up notifications, and Initialize registers this manager as
	/// observer for all five.
	/// </summary>
	const string 				NTF_BTN_CANCEL 					= "NTF_POPUP_BTN_PRESSED_SELF_CANCEL";
	const string 				NTF_BTN_A 						= "NTF_POPUP_BTN_PRESSED_A";
	const string 				NTF_BTN_B 						= "NTF_POPUP_BTN_PRESSED_B";
	const string 				NTF_BTN_C 						= "NTF_POPUP_BTN_PRESSED_C";
	const string 				NTF_BTN_D 						= "NTF_POPUP_BTN_PRESSED_D";

		
	/// <summary>
	/// Base z for the stack; with no popups listed, the first popup is placed one step below it, at
	/// -6.
	/// </summary>
	const float									POPUP_DEFAULT_START_Z_ORDER = -5.0f;
	
	public const string 						cPREFAB_POPUP_PATH 	= "Menus/Popups/";
	/// <summary>
	/// Prefab names under Resources/Menus/Popups, indexed directly by typeID.
	/// </summary>
	public string[] 							pPopupDefinitions;
	public clFadeShadow 						pShadowPrefab;

	/// <summary>
	/// Live popups in creation order; z placement and id lookups both walk this list, and a popup
	/// leaves it only through RemovePopupInstance.
	/// </summary>
	private List<clPopup> 						popupList;

	/// <summary>
	/// Last id handed out. Every request bumps it before trying to build the popup, so the first
	/// request after Initialize gets id 1, and a request that fails still uses up its number.
	/// </summary>
	private int 								popupGUID_Generator;
	
	
	public void Initialize()
	{
		this.popupGUID_Generator 	= 0;
		this.popupList 				= new List<clPopup>();
		
		// Null entries are only logged, not removed, so each index still matches its typeID.
		for (int i=0; i < pPopupDefinitions.Length; ++i)
		{
			if (pPopupDefinitions[i] == null)
			{
				Debug.Log("ERROR: Null PopUp Definition found on clPopupManager at index: " + i);
			}
		}

		// notifications
		clNotificationCenter.AddObserver(this, NTF_BTN_CANCEL);
		clNotificationCenter.AddObserver(this, NTF_BTN_A);
		clNotificationCenter.AddObserver(this, NTF_BTN_B);
		clNotificationCenter.AddObserver(this, NTF_BTN_C);
		clNotificationCenter.AddObserver(this, NTF_BTN_D);
	}
	
			
	/// <summary>
	/// Keeps the z of the last listed popup that sits below the default, or the default if there is
	/// none. Example: popups whose zOrder are -6 then -7 in list order give -7, and
	/// InstantiatePopupPrefab then places the new popup at -8.
	/// </summary>
	private float GetNewPopupZOrder()
	{
		float zOrderToReturn = POPUP_DEFAULT_START_Z_ORDER;
		
		foreach(clPopup thePopup in this.popupList)
		{
			if (thePopup.zOrder < POPUP_DEFAULT_START_Z_ORDER)
			{
				zOrderToReturn = thePopup.zOrder;
			}
		}
		
		return zOrderToReturn;
	}
		
	
	/// <summary>
	/// typeID must be a valid index into pPopupDefinitions. On success, popupScript receives the
	/// clPopup of a new instance that is parented under this manager and already has its z. It is
	/// not yet in popupList, so the caller must add it.
	/// </summary>
	private bool InstantiatePopupPrefab(int typeID, ref clPopup popupScript)
	{			
		string 			popupPrefabPath_Resources 	= cPREFAB_POPUP_PATH + pPopupDefinitions[typeID];
		GameObject 		popupGameObject 			= Instantiate(Resources.Load(popupPrefabPath_Resources)) as GameObject;
		
		if (popupGameObject == null)
		{
			Debug.Log("ERROR: Unable to instantiate requested popup of type index: " + typeID);
			return false;
		}
		else
		{
			// Activate MenuCamera
			clMenuManager.GetInstance().RequestEnableMenuCamera();

			// Parenting under the manager keeps every popup in one hierarchy; RemovePopupInstance
			// undoes this before destroying.
			popupGameObject.transform.parent = this.gameObject.transform;
					
			popupScript = popupGameObject.GetComponent<clPopup>();
			
			if (popupScript == null)
			{
				Debug.Log("ERROR: Unable to get popup component out of prefab instance: " + popupGameObject);
				return false;
			}
			else
			{
				// The new popup has not been listed yet, so it is placed one step below the popups
				// already shown.
				float newPopupZOrder = GetNewPopupZOrder() - 1.0f;
				popupScript.SetZorder(newPopupZOrder);
			}
			
			return true;
		}
	}
	
	
	
	/// <summary>
	/// Destroys a popup only if it was still listed, so removing the same instance twice just logs
	/// and returns false, and Cleanup does not run again.
	/// </summary>
	private bool RemovePopupInstance(clPopup instance)
	{
		bool success = this.popupList.Remove(instance);
		
		if (success)
		{
			instance.Cleanup();

			// Destroy takes effect later in the frame, so detaching first takes the popup out of
			// this manager's children at once.
			instance.gameObject.transform.parent = null;
			GameObject.DestroyObject(instance.gameObject);					
		}
		else
		{
			Debug.Log("WARNING: popup was not found in popup list! Instance not destroyed...");
		}
		
		return success;
	}

	
	/// <summary>
	/// Returns false when no listed popup carries targetID.
	/// </summary>
	private bool RemovePopupByID(int targetID)
	{
		clPopup targetPopup 	= GetPopupInstanceByID (targetID);	
		
		if (targetPopup != null)
		{
			return RemovePopupInstance(targetPopup);
		}
		
		return false;
	}

	
	/// <summary>
	/// The popup id is read from the notification data under clMenuTouchComponent.HASHTABLE_STR.
	/// The popup classes set each button's touchNotificationHash to popupID.ToString(), and
	/// Convert.ToInt32 turns that text back into the number, e.g. "3" into 3. A popup with no
	/// result notification name is still removed, just without a post.
	/// </summary>
	public void NTF_POPUP_BTN_PRESSED_SELF_CANCEL(clNotification notification)
	{
		int id = System.Convert.ToInt32(notification.pData[clMenuTouchComponent.HASHTABLE_STR]);
		
		clPopup targetPopup 	= GetPopupInstanceByID (id);		
		if (targetPopup == null)
		{
			Debug.Log("WARNING: Notification for btn SELF CANCEL press on popup that was not found. id = " + id);
			return;
		}

		// Listeners read the pressed control from this table under HASH_RESULT.
		Hashtable data 	= new Hashtable();
		data.Add(HASH_RESULT, RESULT_BTN_SELF_CANCEL);
		
		if (!string.IsNullOrEmpty(targetPopup.resultNotificationName))
		{
			clNotificationCenter.PostNotification(this, targetPopup.resultNotificationName, data);
		}
		
		// Removal comes after the post, so the popup is still listed, and can be found by id,
		// while the result is posted.
		RemovePopupInstance(targetPopup);
	}
	
	
	/// <summary>
	/// Same flow as the self-cancel handler, reporting RESULT_BTN_A (0).
	/// </summary>
	public void NTF_POPUP_BTN_PRESSED_A(clNotification notification)
	{
		int id = System.Convert.ToInt32(notification.pData[clMenuTouchComponent.HASHTABLE_STR]);
		
		clPopup targetPopup 	= GetPopupInstanceByID (id);		
		if (targetPopup == null)
		{
			Debug.Log("WARNING: Notification for btn A press on popup that was not found. id = " + id);
			return;
		}

		Hashtable data 	= new Hashtable();
		data.Add(HASH_RESULT, RESULT_BTN_A);
		
		if (!string.IsNullOrEmpty(targetPopup.resultNotificationName))
		{
			clNotificationCenter.PostNotification(this, targetPopup.resultNotificationName, data);
		}

		RemovePopupInstance(targetPopup);
	}

	
	/// <summary>
	/// Same flow, reporting RESULT_BTN_B (1).
	/// </summary>
	public void NTF_POPUP_BTN_PRESSED_B(clNotification notification)
	{
		int id = System.Convert.ToInt32(notification.pData[clMenuTouchComponent.HASHTABLE_STR]);
		
		clPopup targetPopup 	= GetPopupInstanceByID (id);		
		if (targetPopup == null)
		{
			Debug.Log("WARNING: Notification for btn B press on popup that was not found. id = " + id);
			return;
		}

		Hashtable data 	= new Hashtable();
		data.Add(HASH_RESULT, RESULT_BTN_B);
		
		if (!string.IsNullOrEmpty(targetPopup.resultNotificationName))
		{
			clNotificationCenter.PostNotification(this, targetPopup.resultNotificationName, data);
		}

		RemovePopupInstance(targetPopup);
	}

	
	/// <summary>
	/// Same flow, reporting RESULT_BTN_C (2).
	/// </summary>
	public void NTF_POPUP_BTN_PRESSED_C(clNotification notification)
	{
		int id = System.Convert.ToInt32(notification.pData[clMenuTouchComponent.HASHTABLE_STR]);
		
		clPopup targetPopup 	= GetPopupInstanceByID (id);		
		if (targetPopup == null)
		{
			Debug.Log("WARNING: Notification for btn C press on popup that was not found. id = " + id);
			return;
		}
		
		Hashtable data 	= new Hashtable();
		data.Add(HASH_RESULT, RESULT_BTN_C);
		
		if (!string.IsNullOrEmpty(targetPopup.resultNotificationName))
		{
			clNotificationCenter.PostNotification(this, targetPopup.resultNotificationName, data);
		}

		RemovePopupInstance(targetPopup);
	}

	
	/// <summary>
	/// Same flow, reporting RESULT_BTN_D (3), which only the coin pack popup wires.
	/// </summary>
	public void NTF_POPUP_BTN_PRESSED_D(clNotification notification)
	{
		int id = System.Convert.ToInt32(notification.pData[clMenuTouchComponent.HASHTABLE_STR]);
		
		clPopup targetPopup 	= GetPopupInstanceByID (id);		
		if (targetPopup == null)
		{
			Debug.Log("WARNING: Notification for btn D press on popup that was not found. id = " + id);
			return;
		}
		
		Hashtable data 	= new Hashtable();
		data.Add(HASH_RESULT, RESULT_BTN_D);
		
		if (!string.IsNullOrEmpty(targetPopup.resultNotificationName))
		{
			clNotificationCenter.PostNotification(this, targetPopup.resultNotificationName, data);
		}

		RemovePopupInstance(targetPopup);
	}	
	
	
	
	/// <summary>
	/// Linear search that returns the first popup with that id, or null; ids come from the counter,
	/// so each listed popup normally has its own.
	/// </summary>
	public clPopup GetPopupInstanceByID(int id)
	{
		foreach (clPopup popup in this.popupList)
		{
			if (popup.popupID == id)
			{
				return popup;
			}
		}
		
		return null;
	}

	

	/* PUBLIC API *********************************************************************************/

	public int RequestPopupOK(int typeID, string caption, string message, string btnText, string resultNotification, bool withShadow=true)
	{
		// Returns the new popup's id, or -1 when the prefab instance or its clPopup component
		// can't be obtained. Button A reports RESULT_BTN_A to resultNotification.
		popupGUID_Generator ++;
		
		clPopup popupScript = null; 
		
		if (InstantiatePopupPrefab(typeID, ref popupScript)==false)
		{
			return -1;
		}
		
		// The id has to be set before the button notification setters run, because the popup
		// classes copy popupID into each button's touchNotificationHash.
		popupScript.managerRef 				= this;
		popupScript.popupType 				= typeID;
		popupScript.popupID 				= popupGUID_Generator;
		popupScript.resultNotificationName 	= resultNotification;
		popupScript.autoDismiss 			= false;
		popupScript.autoDismissTime 		= 0.0f;
		popupScript.autoDismissElapsedTime 	= 0.0f;
		popupScript.SetCaption(caption);
		popupScript.SetMessage(message);
		popupScript.SetButtonAText(btnText);
		popupScript.SetButtonANotification(NTF_BTN_A);
		
		if (withShadow == true)
		{
			popupScript.AttachShadow();
		}
			
		// Only after this do the button handlers find the popup through GetPopupInstanceByID.
		this.popupList.Add (popupScript);
		return this.popupGUID_Generator;
	}
	
	
	/// <summary>
	/// Button A reports RESULT_BTN_A and button B reports RESULT_BTN_B, both to the same
	/// resultNotification; returns the id or -1.
	/// </summary>
	public int RequestPopupYesNo(int typeID, string caption, string message, string btnAText, string btnBText, string resultNotification, bool withShadow=true)
	{
		popupGUID_Generator ++;
		
		clPopup popupScript = null; 
		
		if (InstantiatePopupPrefab(typeID, ref popupScript)==false)
		{
			return -1;
		}
				
		popupScript.managerRef 				= this;
		popupScript.popupType 				= typeID;
		popupScript.popupID 				= popupGUID_Generator;		
		popupScript.resultNotificationName 	= resultNotification;
		popupScript.autoDismiss 			= false;
		popupScript.autoDismissTime 		= 0.0f;
		popupScript.autoDismissElapsedTime 	= 0.0f;
		popupScript.SetCaption(caption);
		popupScript.SetMessage(message);
		popupScript.SetButtonAText(btnAText);
		popupScript.SetButtonANotification(NTF_BTN_A);
		popupScript.SetButtonBText(btnBText);		
		popupScript.SetButtonBNotification(NTF_BTN_B);
		
		if (withShadow == true)
		{
			popupScript.AttachShadow();
		}

		this.popupList.Add (popupScript);
		return this.popupGUID_Generator;
	}
	
	
	/// <summary>
	/// Unlike the OK and Yes/No requests, this one has no withShadow option and always attaches the
	/// shadow; buttons A, B and C report 0, 1 and 2.
	/// </summary>
	public int RequestPopupYesNoCancel(int typeID, string caption, string message, string btnAText, string btnBText, string btnCText, string resultNotification)
	{
		popupGUID_Generator ++;
		
		clPopup popupScript = null; 
		
		if (InstantiatePopupPrefab(typeID, ref popupScript)==false)
		{
			return -1;
		}
				
		popupScript.managerRef 				= this;
		popupScript.popupType 				= typeID;
		popupScript.popupID 				= popupGUID_Generator;		
		popupScript.resultNotificationName 	= resultNotification;	
		popupScript.autoDismiss 			= false;
		popupScript.autoDismissTime 		= 0.0f;
		popupScript.autoDismissElapsedTime 	= 0.0f;
		popupScript.SetCaption(caption);
		popupScript.SetMessage(message);
		popupScript.SetButtonAText(btnAText);
		popupScript.SetButtonANotification(NTF_BTN_A);
		popupScript.SetButtonBText(btnBText);		
		popupScript.SetButtonBNotification(NTF_BTN_B);
		popupScript.SetButtonCText(btnCText);
		popupScript.SetButtonCNotification(NTF_BTN_C);
		popupScript.AttachShadow();
		
		this.popupList.Add (popupScript);	
		return this.popupGUID_Generator;
	}
	
	/// <summary>
	/// Sets no texts. The four pack buttons report results 0 to 3 and the self-cancel control
	/// reports 333, all to resultNotification.
	/// </summary>
	public int RequestPopupCoinPacks(int typeID, string resultNotification)
	{
		popupGUID_Generator ++;
		
		clPopup popupScript = null; 
		
		if (InstantiatePopupPrefab(typeID, ref popupScript)==false)
		{
			return -1;
		}
				
		popupScript.managerRef 				= this;
		popupScript.popupType 				= typeID;
		popupScript.popupID 				= popupGUID_Generator;
		popupScript.resultNotificationName 	= resultNotification;	
		popupScript.autoDismiss 			= false;
		popupScript.autoDismissTime 		= 0.0f;
		popupScript.autoDismissElapsedTime 	= 0.0f;
		popupScript.SetButtonANotification(NTF_BTN_A);//coinpack 1
		popupScript.SetButtonBNotification(NTF_BTN_B);//coinpack 2
		popupScript.SetButtonCNotification(NTF_BTN_C);//coinpack 3
		popupScript.SetButtonDNotification(NTF_BTN_D);//coinpack 4
		
		popupScript.SetButtonSelfCancelNotification(NTF_BTN_CANCEL);
		
		popupScript.AttachShadow();
		
		this.popupList.Add (popupScript);

		return this.popupGUID_Generator;
	}
	
	
	/// <summary>
	/// No button notification is wired here. The auto-dismiss flag and time are stored on the popup
	/// as given, and its elapsed time starts at 0.
	/// </summary>
	public int RequestPopupNoButtons(int typeID, string caption, string message, string resultNotification, bool autoDismiss=false, float autoDismissAfterElapsedTime=0.0f, bool withShadow=true)
	{
		popupGUID_Generator ++;
		
		clPopup popupScript = null; 
		
		if (InstantiatePopupPrefab(typeID, ref popupScript)==false)
		{
			return -1;
		}
				
		popupScript.managerRef 				= this;
		popupScript.popupType 				= typeID;
		popupScript.popupID 				= popupGUID_Generator;
		popupScript.resultNotificationName 	= resultNotification;
		popupScript.autoDismiss 			= autoDismiss;
		popupScript.autoDismissTime 		= autoDismissAfterElapsedTime;
		popupScript.autoDismissElapsedTime 	= 0.0f;
		popupScript.SetCaption(caption);
		popupScript.SetMessage(message);
				
		if (withShadow == true)
		{
			popupScript.AttachShadow();
		}

		this.popupList.Add (popupScript);	
		return this.popupGUID_Generator;
	}
	
	
	/// <summary>
	/// With fireResultNotification, the result name is posted without a data table, so listeners
	/// find no HASH_RESULT entry, unlike after a button press. Returns false if no popup has the
	/// id.
	/// </summary>
	public bool RequestDismissPopUp(int theID, bool fireResultNotification = false)
	{
		clPopup targetPopup 	= GetPopupInstanceByID(theID);
		
		if (targetPopup == null)
		{
			Debug.Log("WARNING: Attempt to dismiss inexistent popup with id: " + theID);
			return false;
		}
		
		if (fireResultNotification && !string.IsNullOrEmpty(targetPopup.resultNotificationName))
		{
			clNotificationCenter.PostNotification(this, targetPopup.resultNotificationName);
			Debug.Log("Fired dismiss notification: " + targetPopup.resultNotificationName);
		}
		
		return RemovePopupInstance(targetPopup);
	}
}
