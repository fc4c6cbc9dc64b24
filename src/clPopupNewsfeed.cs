/*
 * Popup that shows a newsfeed picture read from the app save folder, with two buttons wired to the
 * manager's notifications. The caption, message and button text setters ignore their input.
 */
using UnityEngine;
using System.IO;

public class clPopupNewsfeed : clPopup
{
	// my own constants
	public SpriteRenderer 			newsFeedImage;
	
	public clMenuTouchComponent 		buttonA;
	public clMenuTouchComponent 		buttonB;
	
	private const int 					cPHOTO_SIZE = 512;
	
	// Use this for initialization
	void Start ()
	{
		
		mApplyNewsfeedPicture(ref newsFeedImage);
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
		// Sending the popup id as text lets the manager's handler find this popup again.
		buttonA.touchNotificationHash 		= popupID.ToString();
	}

	public override void SetButtonBText(string textString)
	{
	}

	public override void SetButtonBNotification(string notificationName)
	{
		buttonB.touchUpNotification 		= notificationName;
		buttonB.touchNotificationHash 		= popupID.ToString();
	}
	
	/// <summary>
	/// Loads newsfeed.jpg into the given texture if the file exists; otherwise the texture is left
	/// unchanged.
	/// </summary>
	public static void mApplyNewsfeedPicture(ref Texture2D aTexture2D)
	{
		string _PhotoPath = clAuxFunctions.mGetApplicationSavePath() + "newsfeed.jpg";
		if(File.Exists(_PhotoPath))
		{
			var bytes = System.IO.File.ReadAllBytes(_PhotoPath);
			aTexture2D.LoadImage(bytes);
		}
	}
	
	/// <summary>
	/// Starts from a 512 by 512 texture, which LoadImage resizes to the file's image. It then sets
	/// a sprite that covers the whole image, with its pivot at the centre; without the file, the
	/// sprite is left as it was.
	/// </summary>
	public static void mApplyNewsfeedPicture(ref SpriteRenderer aSpriteRenderer)
	{
		string _PhotoPath = clAuxFunctions.mGetApplicationSavePath() + "newsfeed.jpg";
		if(File.Exists(_PhotoPath))
		{
			var bytes = System.IO.File.ReadAllBytes(_PhotoPath);
			Texture2D aTexture2D = new Texture2D(cPHOTO_SIZE, cPHOTO_SIZE, TextureFormat.RGB565, false);
			aTexture2D.LoadImage(bytes);
			aSpriteRenderer.sprite = Sprite.Create(aTexture2D, new Rect(0, 0, aTexture2D.width, aTexture2D.height), new Vector2(0.5f, 0.5f));
		}
		
	}
		
}
