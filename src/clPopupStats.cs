/*
 * Stats popup. Start only logs when the pivot is missing, and the caption, message and button-text
 * overrides are empty, so none of the text fields is filled here. Button A is wired to the given
 * notification name and tagged with this popup's id as a string.
 */
using UnityEngine;

public class clPopupStats : clPopup {

	
	public clMenuTouchComponent buttonA;
	public TextMesh todayGamesPlayed;
	public TextMesh todayHighScore;
	public TextMesh todayAvgScore;
	public TextMesh todayTimePlayed;
	public TextMesh todayCollectedTokens;
	public TextMesh todayDashCount;
	
	public TextMesh allTimeGamesPlayed;
	public TextMesh allTimeHighScore;
	public TextMesh allTimeAvgScore;
	public TextMesh allTimeTimePlayed;
	public TextMesh allTimeCollectedTokens;
	public TextMesh allTimeDashCount;
	
	void Start () {
		if(pivot == null)
		{
			Debug.Log("ERROR: Null components found on popup: "+gameObject.name);
		}
	}
	

	public override void SetCaption (string captionString){}
	public override void SetMessage (string textString){}
	public override void SetButtonAText (string textString){}
	public override void SetButtonANotification (string notificationName){
		buttonA.touchUpNotification = notificationName;
		buttonA.touchNotificationHash = popupID.ToString();
	}
}
