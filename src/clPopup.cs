/*
 * Base popup component whose virtual setters do nothing until a specific popup overrides them. An
 * optional timer asks the owning manager to dismiss the popup by popupID. Cleanup runs the
 * WillCleanup hook, drops the manager reference and fades out any attached shadow. managerRef must
 * still be set for AttachShadow and for auto-dismiss, so both have to happen before Cleanup.
 */
using UnityEngine;

public class clPopup : MonoBehaviour
{
	public clPopupManager managerRef;
	public int popupType;
	public int popupID;
	public float zOrder;

	public string resultNotificationName;				// Common to all popups

	public bool autoDismiss;
	public float autoDismissTime;
	public float autoDismissElapsedTime;

	public clFadeShadow shadowInstance;
	public clMenuPositionComponent pivot;

	public void Update()
	{
		if( autoDismiss == true )
		{
			// Time adds up only while autoDismiss is on, e.g. with autoDismissTime 3 the dismiss
			// request goes out on the first frame the total reaches 3.
			autoDismissElapsedTime += Time.deltaTime;

			if( autoDismissElapsedTime >= autoDismissTime )
			{
				// Cleared first so that the request is sent only once.
				autoDismiss = false;
				managerRef.RequestDismissPopUp( this.popupID, false );
			}
		}
	}

	//Functions to set the data
	public virtual void SetCaption( string captionString ){}
	public virtual void SetMessage( string textString ){}
	public virtual void SetButtonAText( string textString ){}
	public virtual void SetButtonBText( string textString ){}
	public virtual void SetButtonCText( string textString ){}
	public virtual void SetButtonDText( string textString ){}
	public virtual void SetButtonANotification( string notificationName ){}
	public virtual void SetButtonBNotification( string notificationName ){}
	public virtual void SetButtonCNotification( string notificationName ){}
	public virtual void SetButtonDNotification( string notificationName ){}
	public virtual void SetButtonInputBlockerNotification( string notificationName ){}
	public virtual void SetButtonSelfCancelNotification( string notificationName ){}

	public void Cleanup()
	{
		// The subclass hook runs while managerRef is still available.
		WillCleanup();

		managerRef = null;
		
		if( this.shadowInstance != null )
		{
			this.shadowInstance.RequestfadeOut();
		}
	}

	public virtual void WillCleanup()
	{

	}

	public void SetZorder( float value )
	{
		zOrder = value;
		// Keeps both pivot positions at the popup's depth.
		pivot.showingPosition.z = value;
		pivot.hiddenPosition.z = value;
	}

	public void AttachShadow()
	{
		GameObject newShadow = MonoBehaviour.Instantiate( managerRef.pShadowPrefab.gameObject );
		// The shadow is pushed zOrder + 1 along z from its prefab position.
		newShadow.transform.position += new Vector3(0.0f,0.0f,this.zOrder+1);

		shadowInstance = newShadow.GetComponent<clFadeShadow>();
	}
}
