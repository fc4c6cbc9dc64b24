using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider2D))]
/*
 * This class represents a Menu element that manages its own Touch input. Common fonctionalities such as rolloverScales are also implemented here
 * Every MenuElement object should have one component
 * */
public class clMenuTouchComponent : MonoBehaviour
{
	//Public members
	public enum RollOverType
	{
		SCALE,
		TEXTURE
	}

	public static string HASHTABLE_STR = "dataStr";
	public static string HASHTABLE_STR2 = "dataStr2";

	public bool useGameCamera = false;
	Camera pCamera;		//The menu camera
	Vector3 pOriginalScale;
	Vector3 pRolloverScale;
	bool previousInputEnableState;

	public RollOverType rollOverType;
	bool isRollOverStateOn;
	public bool touchEventsEnabled;
	public string touchDownNotification;
	public string touchUpNotification;
	public string touchNotificationHash;
	public string touchNotificationHash2;
	public int touchDownSoundID;
	//If state is MOUSE, the request came from  mouse click and we need to check when the mouse is released, otherwise the request came from a touch event that automatically calls the Up event
	bool requestWasByMouseClick;

	public bool isInputEnabled = true;
	public bool rolloverEnabled = true;
	public bool soundOnTouchDown = true;

	public bool debugTouchUp;
	Vector2 lastTouchPosition;

	void Awake ()
	{
		//Get the menu camera
		if( useGameCamera == false )
		{
			pCamera = clMenuManager.GetInstance().pMenuCameraObject;
		}
		else
		{
			pCamera = Camera.main;
		}
		if (pCamera == null)
		{
			Debug.Log ("ERROR: No Menu Camera Found!");
		}

		isRollOverStateOn = false;
		pOriginalScale = this.transform.localScale;
		pRolloverScale = pOriginalScale*1.1f;

		requestWasByMouseClick = false;

		lastTouchPosition = new Vector2(-5000.0f, 5000.0f);

		previousInputEnableState = isInputEnabled;
		GetComponent<Collider2D>().enabled = isInputEnabled;
	}
	// Update is called once per frame
	void Update ()
	{
		//If input is disbaled restore original state
		if( isInputEnabled == false )
		{
			if( isRollOverStateOn )
			{
				isRollOverStateOn = false;
				if( rolloverEnabled )
				{
					switch( rollOverType )
					{
					case RollOverType.SCALE:
						this.transform.localScale = pOriginalScale;
						break;
			
					case RollOverType.TEXTURE:
						//	unimplemented
						break;
					}
				}
				
			}
			return;
		}

		//Return if the swipe control has the input lock
		if (clSwipeControl.SwipeControlHasInputLock () == true)
		{
			return;
		}
		
		bool touchDown = false;
		bool touchUp = false;
		if(Input.touchCount>0)
		{
			Touch t = Input.GetTouch(0);
			
			if(t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Began || t.phase == TouchPhase.Ended)
			{

				Vector3 pos = pCamera.ScreenToWorldPoint(t.position);
				Vector2 touchPosition = new Vector2(pos.x,pos.y);
				//	Change here to fix the bug where every object could be touched at any place, this bug might stop the project
				if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPosition))
				{
					if(t.phase == TouchPhase.Ended)
					{
						touchUp = true;
					}		
					touchDown = true;
					lastTouchPosition = touchPosition;
				}
			}
		}
		//Desktop only functionality

		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			if(Input.GetButton("Fire1"))
			{
				Vector3 pos = pCamera.ScreenToWorldPoint(Input.mousePosition);
				Vector2 touchPosition = new Vector2(pos.x,pos.y);
				//	Change here to fix the bug where every object could be touched at any place, this bug might stop the project
				if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPosition))
				{
					touchDown = true;
					requestWasByMouseClick = true;
					lastTouchPosition = touchPosition;
				}
			}

			if(debugTouchUp)
			{
				debugTouchUp = false;
				Hashtable parameters = new Hashtable();
				parameters.Add(HASHTABLE_STR, touchNotificationHash);
				parameters.Add(HASHTABLE_STR2, touchNotificationHash2);
				clNotificationCenter.PostNotification( this, touchUpNotification, parameters );
			}
		}

		if(touchDown)
		{
			if(isRollOverStateOn == false)
			{
				isRollOverStateOn = true;
				if( rolloverEnabled )
				{
					switch( rollOverType )
					{
					case RollOverType.SCALE:
						this.transform.localScale = pRolloverScale;
						break;
					case RollOverType.TEXTURE:
						//	unimplemented
						break;
					}
				}

				if (touchEventsEnabled == true)
				{
					if (string.IsNullOrEmpty (touchDownNotification) == false)
					{
						if (string.IsNullOrEmpty (touchNotificationHash) == false)
						{
							Hashtable parameters = new Hashtable ();
							parameters.Add (HASHTABLE_STR, touchNotificationHash);
							parameters.Add (HASHTABLE_STR2, touchNotificationHash2);
							clNotificationCenter.PostNotification (this, touchDownNotification, parameters);
						}
						else
						{
							clNotificationCenter.PostNotification (this, touchDownNotification);
						}
					}
					if( soundOnTouchDown )
					{
						clGameRefs.pSoundManager.mPlaySound( touchDownSoundID, false );
					}
				}
			}
			else
			{
				if( touchUp && touchEventsEnabled )
				{
					//touch event triggered when touch is released, starts animating to transition out of the button
					//	A touch up event is sent only if it was a touch event, for mouse simulation the touch up is sent when mouse is released
					if(string.IsNullOrEmpty(touchUpNotification) == false)
					{
						if(string.IsNullOrEmpty(touchNotificationHash) == false)
						{
							Hashtable parameters = new Hashtable();
							parameters.Add(HASHTABLE_STR, touchNotificationHash);
							parameters.Add(HASHTABLE_STR2, touchNotificationHash2);
							clNotificationCenter.PostNotification( this, touchUpNotification, parameters );
						}
						else
						{
							clNotificationCenter.PostNotification( this, touchUpNotification );
						}
					}
				}
			}
		}
		else
		{
			//If touch is inactive but it passes further more
			if(isRollOverStateOn == true)
			{
				isRollOverStateOn = false;
				if( rolloverEnabled )
				{
					switch( rollOverType )
					{
					case RollOverType.SCALE:
						this.transform.localScale = pOriginalScale;
						break;
					case RollOverType.TEXTURE:
						//	unimplemented
						break;
					}
				}
				if(requestWasByMouseClick)
				{

					requestWasByMouseClick = false;
					//	Mouse state, has a specific conditional so the object can be left some time before triggering the "Release" notification
					//	And do not trigger after a click if the mouse does not stay still
					if(touchEventsEnabled)
					{
						Vector3 pos = pCamera.ScreenToWorldPoint(Input.mousePosition);
						if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(new Vector2(pos.x,pos.y)))
						{
							//touch event triggered when touch is released, starts animating to transition out of the button
							if(string.IsNullOrEmpty(touchUpNotification) == false)
							{
								if(string.IsNullOrEmpty(touchNotificationHash) == false)
								{
									Hashtable parameters = new Hashtable();
									parameters.Add(HASHTABLE_STR, touchNotificationHash);
									parameters.Add(HASHTABLE_STR2, touchNotificationHash2);
									clNotificationCenter.PostNotification( this, touchUpNotification, parameters );
								}
								else
								{
									clNotificationCenter.PostNotification( this, touchUpNotification );
								}
							}
						}
					}
				}
			}
		}
	}

	public void SetInputEnabled( bool state )
	{
		previousInputEnableState = isInputEnabled;
		isInputEnabled = state;
		GetComponent<Collider2D>().enabled = isInputEnabled;
	}

	public void RestorePreviousInputState()
	{
		isInputEnabled = previousInputEnableState;
		GetComponent<Collider2D>().enabled = isInputEnabled;
	}

}
