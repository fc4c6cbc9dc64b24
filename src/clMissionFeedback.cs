/*
 * Shows a feedback label that fades in on Start, holds about one second, fades out and then
 * destroys its own GameObject. LateUpdate steps through three states: 0 holding, 1 fading out, 2
 * finished.
 */
using UnityEngine;

public class clMissionFeedback : MonoBehaviour {

    public TextMesh text;

    public clMenuColorFader textFader;
    public clMenuColorFader baseFader;

    private float elapsedTime;
    private int currentState;

    // Use this for initialization
    private void Start () {

        // start hidden
        textFader.SetFadedOut();
        baseFader.SetFadedOut();

        // raise from bottom
        textFader.FadeIn(false);
        baseFader.FadeIn(false);

        // starting conditions
        elapsedTime = 0.0f;
        currentState = 0;
    }

    private void LateUpdate () {

        switch ( currentState ) {
            case 0: // shown

                // holding it for seconds..
                elapsedTime += Time.deltaTime;

                // The hold ends once more than one second of frame time has built up. The state
                // change means the fade-outs start only once.
                if ( elapsedTime > 1.0f ) {
                    textFader.FadeOut(false);
                    baseFader.FadeOut(false);
                    currentState = 1;
                }

                break;

            case 1: // going out

                // going out
                if ( textFader.IsIdle() ) {
                    // Only the text fader is checked. Moving to state 2 stops DestroyObject from
                    // being requested again on later frames.
                    currentState = 2;
                    DestroyObject(gameObject,0.2f);
                }

                break;

            case 2: // destroyed.

                break;
        }
	}

    public void SetText( string theText ) {

        // check for very long text
        if ( theText.Length > 19) {
            // Text longer than 19 characters is passed to the helper with a count of 15.
            text.text = clAuxFunctions.mBoxStringAtCharCountNoReturnAtTheEnd( 15, theText );
        }
        else {
            text.text = theText; 
        }

        int lineCountInText = 0;

        for ( int counter = 0; counter < text.text.Length; counter++ ) {
            if ( text.text[counter] == '\n' ) {
                lineCountInText += 1;
            }
        }

        // Two or more newlines (three or more lines) stretch the background to 1.5 times its
        // height and lower it and the text by 0.2. A single newline leaves the layout unchanged.
        if ( lineCountInText > 1 ) {
            // back ground
            baseFader.gameObject.transform.localScale = new Vector3( baseFader.gameObject.transform.localScale.x, baseFader.gameObject.transform.localScale.y * 1.5f, baseFader.gameObject.transform.localScale.z );
            baseFader.gameObject.transform.Translate(0.0f,-0.2f, 0.0f );
            // text
            text.gameObject.transform.Translate(0.0f,-0.2f, 0.0f );
                
        }

    }

}
