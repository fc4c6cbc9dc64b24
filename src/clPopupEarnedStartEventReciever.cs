/*
 * Records two one-shot signals as flags that stay set until a poller handles them and calls
 * ResetEvents, which clears both.
 */
using UnityEngine;

public class clPopupEarnedStartEventReciever : MonoBehaviour
{
    public bool showAmountEvent;
    public bool confetiEvent;


    public void EVENT_ShowAmount()
    {
        showAmountEvent = true;
    }

    public void EVENT_Confeti()
    {
        confetiEvent = true;
    }

    public void ResetEvents()
    {
        showAmountEvent = false;
        confetiEvent = false;
    }
}
