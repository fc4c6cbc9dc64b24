/*
 * Popup that shows only a caption and a message, with no buttons; Start logs missing components
 * but carries on.
 */
using UnityEngine;

public class clPopupNoButtons : clPopup
{
	// my own constants
	public TextMesh 			caption;
	public TextMesh				message;
	
	// Use this for initialization
	void Start ()
	{
		if (this.pivot 		== null ||
			this.caption 	== null ||
			this.message 	== null)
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
}
