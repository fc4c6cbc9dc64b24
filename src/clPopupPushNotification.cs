/*
 * Popup with a single wired button that ignores caption, message and button text; Start clears
 * amountText, and the shown code never sets it again.
 */
using UnityEngine;

public class clPopupPushNotification : clPopup
{
	// my own constants
	public clMenuTouchComponent		buttonA;
	public TextMesh 				amountText;
	
	// Use this for initialization
	void Start ()
	{
		if (this.pivot == null)
		{
			Debug.Log("ERROR: Null components found on popup: " + this.gameObject.name);
		}

		amountText.text = "";
	}



	public override void SetCaption(string captionString)
	{
	}

	public override void SetMessage(string textString)
	{
	}

	public override void SetButtonAText(string textString)
	{
	}
	
	public override void SetButtonANotification(string notificationName)
	{
		buttonA.touchUpNotification 		= notificationName;
		// Sending the id as text lets the manager match this button press to the popup.
		buttonA.touchNotificationHash 		= popupID.ToString();
	}	
}
