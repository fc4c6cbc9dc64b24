/*
 * Shows a localized processing message over a gauge that tracks the share buffer's GIF save
 * progress.
 */
using UnityEngine;

public class clPopupGifUpload : clPopup {

    [Header("Text")]
    public TextMesh txtProcessing;
    [Header("Gauge")]
    public clMenuGauge gaugeBar;

    // Use this for initialization
    void Start()
    {
        if (pivot == null)
        {
            Debug.Log("ERROR: Null components found on popup: " + gameObject.name);
        }

        // setup the uploadg gauge bar info
        txtProcessing.text = clLocStrings.cLST_CARD_SHARE_GIF_UPLOAD_POPUP_PROCESSING_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx];
        gaugeBar.SetValue(0.0f);
    }

    void Update()
    {
        // Polled every frame, so the gauge only mirrors the share buffer's current value.
        gaugeBar.SetValue(clShareBuffer.instance.gifSaveProgress);
    }
}
