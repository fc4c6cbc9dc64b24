/*
 * Turns a 2D-collider sprite into a press-and-release button. It scales up while held and raises
 * callbacks on press and on release. Something outside must call mInput each frame; the button
 * does not poll input itself. Awake takes the menu camera used to map screen points to world
 * points, and Start picks mouse or touch from the device type. A release fires only after a press
 * that started inside the button, and leaving or releasing outside resets the state without an
 * event.
 */
using UnityEngine;
using System;


public class clButton : MonoBehaviour {

    public enum enControlType
    {
        Null,
        Mouse,
        Touch,
    };

    public enum enControlState
    {
        Null,
        Down,
        Up,
    };

    public struct stControl
    {
        public enControlType pType;
        public enControlState pState;        
    }
    
    //Component States
    private readonly Vector3 cBUTTON_NORMAL_STATE_SCALE = new Vector3(1.0f, 1.0f, 1.0f);
    /// <summary>
    /// The pressed scale grows x and y by 10% and leaves z alone; every state except Down uses the
    /// normal scale.
    /// </summary>
    private readonly Vector3 cBUTTON_PRESS_STATE_SCALE = new Vector3(1.1f, 1.1f, 1.0f);


    //Attributes
    protected bool pEnabled;
        
    //Members
    private Transform pTransform;    
    /// <summary>
    /// Up persists after a release until the next input changes it; it looks the same as Null.
    /// </summary>
    private stControl pControl;            //Holds the input control information from Unity Input to Button State.

    private Camera pCamera;             //Used to convert the Input to a world point.
    
    //Events
    public Action mOnEventDown;
    public Action mOnEventUp;
    public Action<enControlState> mOnEvent;

    /// <summary>
    /// The point counts as inside only when the single collider returned by OverlapPoint is this
    /// object's own Collider2D. Another collider at the same spot therefore blocks the hit.
    /// </summary>
    private bool mPointInArea(Vector3 aPoint)
    {
        Vector3 vPosition = pCamera.ScreenToWorldPoint(aPoint);
        Vector2 vPosition2D = new Vector2(vPosition.x, vPosition.y);
        if(gameObject.GetComponent<Collider2D>() == Physics2D.OverlapPoint(vPosition2D))
        {
            return true;
        }
        
        return false;
    }

    private void mApplyStateScale()
    {
        switch(pControl.pState)
        {
            case enControlState.Down:
                pTransform.localScale = cBUTTON_PRESS_STATE_SCALE;
                break;

            default:
                pTransform.localScale = cBUTTON_NORMAL_STATE_SCALE;
                break;
        }
    }

    private void mSetInputControl(enControlState aState)
    {
        // Down fires only on a transition, so a held press never repeats events. Up fires only if
        // the button was Down, so a release alone does nothing. Null resets the scale silently
        // with no callback.
        switch(aState)
        {
            case enControlState.Down:
                if(pControl.pState != enControlState.Down)
                {
                    pControl.pState = enControlState.Down;
                    mApplyStateScale();
                    if(mOnEventDown != null)
                    {
                        mOnEventDown();
                    }
                    
                    if(mOnEvent != null)
                    {
                        mOnEvent(pControl.pState);
                    }
                }
                break;

            case enControlState.Up:
                if(pControl.pState == enControlState.Down)
                {
                    pControl.pState = enControlState.Up;
                    mApplyStateScale();
                    if(mOnEventUp != null)
                    {
                        mOnEventUp();
                    }
                    
                    if(mOnEvent != null)
                    {
                        mOnEvent(pControl.pState);
                    }
                }
                break;

            case enControlState.Null:
                pControl.pState = enControlState.Null;
                mApplyStateScale();                
                break;
        }
    }

	//Public Functions
	public void mEnabled(bool aEnabled)
	{
		pEnabled = aEnabled;
	}

	public void mInput()
	{
        // Input is ignored while the button is disabled or while the shared game's pRunning flag
        // is false.
        if(!pEnabled || !clGameData.pGame.pRunning)
		{
			return;
		}

        switch(pControl.pType)
        {
            case enControlType.Mouse:
                // A mouse press outside the button clears any earlier state so that a later
                // release inside it cannot count.
                if(Input.GetMouseButtonDown(0))
                {
                    if(mPointInArea(Input.mousePosition))
                    {
                        mSetInputControl(enControlState.Down);
                    }
                    else
                    {
                        mSetInputControl(enControlState.Null);
                    }
                }                

                if(Input.GetMouseButtonUp(0))
                {
                    if(mPointInArea(Input.mousePosition))
                    {
                        if(pControl.pState == enControlState.Down)
                        {
                            mSetInputControl(enControlState.Up);
                        }
                        else
                        {
                            mSetInputControl(enControlState.Null);
                        }
                    }
                    else
                    {
                        mSetInputControl(enControlState.Null);
                    }
                }

                break;

            case enControlType.Touch:				
			    // Only the first touch is tracked. Moving off the button cancels the press, and
			    // stationary frames change nothing.
			    if(Input.touchCount > 0)
			    {
				    Touch vTouch = Input.GetTouch(0);
				
				    if(vTouch.phase == TouchPhase.Began)
				    {
                        if(pControl.pState != enControlState.Down && mPointInArea(vTouch.position))
                        {
                            mSetInputControl(enControlState.Down);
                        }
				    }

				    if(vTouch.phase == TouchPhase.Moved)
				    {
                        if(pControl.pState != enControlState.Null && !mPointInArea(vTouch.position))
                        {
                            mSetInputControl(enControlState.Null);
                        }
				    }

				    if(vTouch.phase == TouchPhase.Ended)
				    {
                        if(mPointInArea(vTouch.position))
                        {
                            if(pControl.pState == enControlState.Down)
                            {
                                mSetInputControl(enControlState.Up);
                            }
                            else
                            {
                                mSetInputControl(enControlState.Null);
                            }
                        }
                        else
                        {
                            mSetInputControl(enControlState.Null);
                        }
				    }
			    }
                break;
        }
	}
	
	//Private Functions
    private void Awake()
    {
        pTransform = transform;
        // The menu camera reference must already exist when this object wakes.
        pCamera = clGameRefs.pMenuCamera.pScript.pCamera;
    }

    private void Start () {
        pControl.pType = (SystemInfo.deviceType == DeviceType.Desktop) ? enControlType.Mouse : enControlType.Touch;
        pControl.pState = enControlState.Null;
        // Start enables the button, so an mEnabled(false) call made before Start is overwritten.
        pEnabled = true;
	}	

}
