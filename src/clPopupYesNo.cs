/*
 * Two-button confirmation popup. Start only logs when any referenced component is missing. The
 * overrides copy caption, message and button texts into their TextMeshes. They also wire buttons A
 * and B to the given notification names, tagging each with this popup's id as a string.
 */
using UnityEngine;

public class clPopupYesNo : clPopup
{
	public TextMesh caption;
    public TextMesh message;
    public clMenuTouchComponent buttonA;
    public TextMesh buttonAText;
    public clMenuTouchComponent buttonB;
    public TextMesh buttonBText;

	void Start () {
		if(pivot == null || caption == null || message == null || buttonA == null || buttonAText == null || buttonB == null || buttonBText == null)
		{
			Debug.Log("ERROR: Null components found on popup: "+gameObject.name);
		}
	}

	
	// CALLERS ///
	public override void SetCaption (string captionString){
		caption.text = captionString;
	}
	public override void SetMessage (string textString){
		message.text = textString;
	}
	public override void SetButtonAText (string textString){
		buttonAText.text = textString;
	}
	/// <summary>
	/// The hash is the popup id, so both buttons carry the same tag and differ only by notification
	/// name.
	/// </summary>
	public override void SetButtonANotification (string notificationName){
		buttonA.touchUpNotification = notificationName;
		buttonA.touchNotificationHash = popupID.ToString();
	}
	public override void SetButtonBText (string textString){
		buttonBText.text = textString;
	}
	public override void SetButtonBNotification (string notificationName){
		buttonB.touchUpNotification = notificationName;
		buttonB.touchNotificationHash = popupID.ToString();
	}
}
