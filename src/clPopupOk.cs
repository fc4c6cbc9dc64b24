/*
 * Popup with a caption, a message and one button; the manager sets the button's text and touch-up
 * notification. Start only logs missing parts.
 */
using UnityEngine;

public class clPopupOk : clPopup
{
	public TextMesh 			caption;
	public TextMesh				message;
	public clMenuTouchComponent buttonA;
	public TextMesh 			buttonAText;
	
	// Use this for initialization
	void Start ()
	{
		if (this.pivot 		== null ||
			this.caption 	== null ||
			this.message 	== null ||
			this.buttonA 	== null ||
			this.buttonAText == null)
		{
			Debug.Log("ERROR: Null components found on popup: " + this.gameObject.name);
		}
	}
	

	public override void SetCaption(string captionString)
	{
		caption.text 		= captionString;
	}

	public override void SetMessage(string textString)
	{
		message.text 		= textString;
	}
		
	public override void SetButtonAText(string textString)
	{
		buttonAText.text 	= textString;
	}
	
	public override void SetButtonANotification(string notificationName)
	{
		buttonA.touchUpNotification 		= notificationName;
		// Sending the popup id as text lets the manager's button handler look this popup up again.
		buttonA.touchNotificationHash 		= popupID.ToString();
	}	
}
