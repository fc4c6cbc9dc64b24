using UnityEngine;

public class clShareBufferCamera : MonoBehaviour
{
    public int textureGrabRect;
    public Texture2D sharePictureGrab;
    public Texture2D sharePictureWaterMark;
    public Camera cam;
    public bool grabFinished;

    private bool grabScreenRequestFlag;
    private bool waterMarkRequestFlag;

    void Awake ()
    {
        // move this camera between 2-1 layers and 1+ for rendering
        cam.depth = -2.0f;

        if (sharePictureGrab == null)
        {
            textureGrabRect = 256;

            if (Screen.width < 512 || Screen.height < 512)
            {
                textureGrabRect = 128;
            }

            sharePictureGrab = new Texture2D(textureGrabRect * 2, textureGrabRect * 2, TextureFormat.RGB24, false);
            if (sharePictureGrab == null)
            {
                Debug.Log("ERROR: Unable to initialize texture for screen grabbing!");
            }
        }
    }


    void OnPostRender()
    {
        if (grabScreenRequestFlag)
        {
            grabScreenRequestFlag = false;

            int centerX = Screen.width / 2;
            int centerY = Screen.height / 2;

            // setup and apply screen changes 
            sharePictureGrab.ReadPixels(new Rect(centerX - textureGrabRect, centerY - textureGrabRect, textureGrabRect * 2, textureGrabRect * 2), 0, 0, false);
            sharePictureGrab.Apply();

            // overlay watermark if watermark was requested
            if (waterMarkRequestFlag)
            {
                waterMarkRequestFlag = false;
                clAuxFunctions.mAddWatermark(sharePictureGrab, sharePictureWaterMark);
            }

            // set flag that was finished so whoever is controlling this knows
            grabFinished = true;
        }
    }

    public void RequestScreenGrab(bool addWatermark)
    {
        // zoom out just enough to fit everything on screen
        // the height is fixed, the width is calculated with the widest possible aspect (diff than the widescreen one)
        cam.orthographicSize = 7.0f * Screen.height / 1136;

        grabFinished = false;
        grabScreenRequestFlag = true;
        waterMarkRequestFlag = addWatermark;
    }
}
