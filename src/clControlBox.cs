/*
 * Reads one action button for the game, from touch on handheld devices or from keyboard input on
 * desktop. The source is chosen once in the constructor from SystemInfo.deviceType. All three
 * query methods share one gate: none of them reports true until mEnabled(true) has been called,
 * because pEnabled starts false. For touch, each query scans every active touch in one phase and
 * tests its position against the pAction rectangle with clGeoFunctions.mPointInRect. On keyboard
 * it asks Unity's input system instead. Callers poll these methods once per frame.
 */
using UnityEngine;

public class clControlBox
{
    #region "Public Enums"
    public enum enControlType
    {
        Null,
        Keyboard,
        Touch
    }

    public enum enControlState
    {
        Null,
        Down,
        Press,
        Up,
    }
    
    public enum enControlButton
    {
        Null,
        Action
    }
    #endregion

    #region "Private Variables"
    private enControlType   pType;
    /// <summary>
    /// Indexed by the enControlButton value, so Action (1) maps to the "Fire1" input name. A new
    /// button needs an entry at its enum index here.
    /// </summary>
    private readonly string[] cCONTROL_NAME = { string.Empty, "Fire1" };
    private stControlTouch  pTouch = new stControlTouch();
    #endregion

    #region "Public Structs"
    public struct stControlTouch
    {
        public Rect     pAction;
    }
    #endregion

    #region "Public Variables"
    public bool             pEnabled;
    #endregion

    public clControlBox()
    {
        pType = (SystemInfo.deviceType == DeviceType.Desktop) ? enControlType.Keyboard : enControlType.Touch;

        // Touch positions have a bottom-left origin, so this covers the full width and the lower
        // part of the screen up to Screen.height / 1.2. On a screen 1920 pixels high, taps below y
        // = 1600 count. The size is read only here, so a later resolution change does not resize
        // the area.
        pTouch.pAction = new Rect(0.0f, 0.0f, Screen.width, Screen.height / 1.2f);

        pEnabled = false;
    }

    #region "Public Functions"
    public void mEnabled(bool aEnable)
    {
        pEnabled = aEnable;
    }

    public bool mIsControlDown(enControlButton aID)
    {
        bool aResult = false;

        if (pEnabled)
        {
            switch (pType)
            {
                case enControlType.Touch:
                    {
                        int     aTouchCount = Input.touchCount;

                        for (int i = 0; i < aTouchCount; ++i)
                        {
                            Touch           aTouch = Input.GetTouch(i);

                            // Only the first frame of a touch counts as a down event.
                            if (aTouch.phase == TouchPhase.Began)
                            {
                               switch (aID)
                               {
                                    case enControlButton.Action:

                                            //Action
                                            aResult |= clGeoFunctions.mPointInRect(aTouch.position, pTouch.pAction);
                                        break;
                               }
                            }
                        }
                    }
                    break;

                case enControlType.Keyboard:
                    {
                        // On keyboard, down, press and up all go through the mapped input name.
                        aResult = Input.GetButtonDown(cCONTROL_NAME[(int)aID]);
                    }
                    break;
            }
        }

        return aResult;
    }

    public bool mIsControlPress(enControlButton aID)
    {
        bool aResult = false;

        if (pEnabled)
        {
            switch (pType)
            {
                case enControlType.Touch:
                    {
                        int     aTouchCount = Input.touchCount;

                        for (int i = 0; i < aTouchCount; ++i)
                        {
                            Touch           aTouch = Input.GetTouch(i);

                            // Began is included so a press is reported on the same frame as the
                            // down event. It then stays true while the finger is held, whether it
                            // moves or not.
                            if (aTouch.phase == TouchPhase.Moved ||
                               (aTouch.phase == TouchPhase.Stationary) || (aTouch.phase == TouchPhase.Began))
                            {
                               switch (aID)
                               {
                                    case enControlButton.Action:

                                            //Action
                                            aResult |= clGeoFunctions.mPointInRect(aTouch.position, pTouch.pAction);
                                        break;
                               }
                            }
                        }
                    }
                    break;

                case enControlType.Keyboard:
                    {
                        // GetButton stays true every frame the mapped button is held.
                        aResult = Input.GetButton(cCONTROL_NAME[(int)aID]);
                    }
                    break;
            }
        }

        return aResult;
    }

    public bool mIsControlUp(enControlButton aID)
    {
        bool aResult = false;

        if (pEnabled)
        {
            switch (pType)
            {
                case enControlType.Touch:
                    {
                        int     aTouchCount = Input.touchCount;

                        for (int i = 0; i < aTouchCount; ++i)
                        {
                            Touch           aTouch = Input.GetTouch(i);

                            // Only Ended counts, so a touch that finishes in TouchPhase.Canceled
                            // reports no up event.
                            if (aTouch.phase == TouchPhase.Ended)
                            {
                               switch (aID)
                               {
                                    case enControlButton.Action:

                                            //Action
                                            aResult |= clGeoFunctions.mPointInRect(aTouch.position, pTouch.pAction);
                                        break;
                               }
                            }
                        }
                    }
                    break;

                case enControlType.Keyboard:
                    {
                        aResult = Input.GetButtonUp(cCONTROL_NAME[(int)aID]);
                    }
                    break;
            }
        }

        
        return aResult;
    }
    #endregion
}
