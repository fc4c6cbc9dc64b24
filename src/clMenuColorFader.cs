/*
 * Fades a SpriteRenderer or, failing that, a TextMesh between fadedOutColor and fadedInColor over
 * interpolationTime. FadeIn and FadeOut restart the shared clInterpolator and set currentState.
 * Update then advances the interpolator each frame and writes the blended color until process
 * reports DIR_CHANGED. At that point style decides whether to stop, reverse forever or reverse
 * once. SetFadedIn and SetFadedOut snap the color without touching currentState, so a running fade
 * overwrites them on the next frame.
 */
using UnityEngine;

public class clMenuColorFader : MonoBehaviour
{
	public enum STATE {
		STATE_FADE_IN,
		STATE_IDLE,
		STATE_FADE_OUT
	}

	public enum STYLE {
		STYLE_DEFAULT,
		STYLE_LOOP,
		STYLE_LOOP_ONCE
	}

	public STATE initialState;
	public STYLE style;
	/// <summary>
	/// currentState drives Update. previousState records the direction last completed under
	/// STYLE_DEFAULT, or the one set by Awake or a snap.
	/// </summary>
	public STATE currentState;
	public STATE previousState;

	public Color fadedOutColor = new Color(1.0f,1.0f,1.0f,0.0f);
	public Color fadedInColor = new Color(1.0f,1.0f,1.0f,1.0f);

	public float interpolationTime = 1.0f;

	public SpriteRenderer fadeSprite;
	public TextMesh textObject;

	/// <summary>
	/// When false, RGB stays at fadedInColor throughout and only alpha is blended. When true, all
	/// four channels are blended.
	/// </summary>
	public bool lerpRgb;

	private clInterpolator interpolator;
	private bool targetIsSprite = true;
	/// <summary>
	/// Counts completed fades under STYLE_LOOP_ONCE. FadeIn and FadeOut reset it unless
	/// bypassLoopCountReset is true.
	/// </summary>
	private int loopCount;

	/// <summary>
	/// Inspector toggles: Update runs the matching fade once and clears the flag.
	/// </summary>
	public bool DEBUG_FADE_OUT_REQUEST;
	public bool DEBUG_FADE_IN_REQUEST;

	void Awake(){

		previousState = currentState = initialState;

		// An assigned sprite wins, then a sprite on this object, then an assigned or attached
		// TextMesh. targetIsSprite selects which of them every later color write goes to.
		if(fadeSprite == null){
			fadeSprite = this.gameObject.GetComponent<SpriteRenderer>();
		}

		if(fadeSprite != null){
			targetIsSprite = true;
		}
		else {

			if(textObject == null){
				textObject = this.gameObject.GetComponent<TextMesh>();

				if(textObject == null){
					Debug.Log("ERROR: No sprite or Textmesh found!");
				}
				else
					targetIsSprite = false;
			}
			else
				targetIsSprite = false;
		}
	
		interpolator = new clInterpolator(interpolationTime, 0, 0, false);
		loopCount = 0;

		// A fade start state pre-sets the color the fade starts from, so the first frame blends
		// from the correct end.
		switch(initialState){
			case STATE.STATE_IDLE:
			break;
			case STATE.STATE_FADE_IN:
				if(targetIsSprite)
					fadeSprite.color = fadedOutColor;
				else
					textObject.color = fadedOutColor;
					// Runs for either target, because the if/else above covers only the color
					// assignment.
					previousState = STATE.STATE_FADE_IN;	
			break;
			case STATE.STATE_FADE_OUT:
				if(targetIsSprite)
					fadeSprite.color = fadedInColor;
				else
					textObject.color = fadedInColor;
					previousState = STATE.STATE_FADE_OUT;
			break;
		}
	}

	public void FadeIn(bool bypassLoopCountReset = false){
		interpolator.reset();
		interpolator.start();

		currentState = STATE.STATE_FADE_IN;

		if(bypassLoopCountReset == false)
			loopCount = 0;
	}

	public void FadeOut(bool bypassLoopCountReset = false){
		interpolator.reset();
		interpolator.start();
		
		currentState = STATE.STATE_FADE_OUT;
		
		if(bypassLoopCountReset == false)
			loopCount = 0;
	}
	
	/// <summary>
	/// The snap methods only set the color and previousState. Call them while currentState is idle,
	/// or Update overwrites the color on the next frame.
	/// </summary>
	public void SetFadedIn(){

		if(targetIsSprite)
			fadeSprite.color = fadedInColor;
		else
			textObject.color = fadedInColor;
		previousState = STATE.STATE_FADE_IN;
		
	}
	
	public void SetFadedOut(){

		if(targetIsSprite)
			fadeSprite.color = fadedOutColor;
		else
			textObject.color = fadedOutColor;
		previousState = STATE.STATE_FADE_OUT;
	}

	// Update is called once per frame
	void Update () {

	if(DEBUG_FADE_IN_REQUEST){
		DEBUG_FADE_IN_REQUEST = false;
		FadeIn();
	}
	if(DEBUG_FADE_OUT_REQUEST){
		DEBUG_FADE_OUT_REQUEST = false;
		FadeOut(false);
	}
	
	// Worked example with the default colors: at interpolation value 0.25, fade-in alpha is
	// Lerp(0,1,0.25)=0.25 and fade-out alpha is Lerp(1,0,0.25)=0.75.
	switch(currentState){
		case STATE.STATE_IDLE:
		break;
		
		case STATE.STATE_FADE_IN:
			int finished = interpolator.process();
		
			if(lerpRgb == false){
				if(targetIsSprite)
					fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
				else
					textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedOutColor.a,fadedInColor.a,interpolator.currentIntepolationValue));
			}
			else {
				if(targetIsSprite)
					fadeSprite.color = new Color(
							Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentIntepolationValue),
						    Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentIntepolationValue),
						    Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentIntepolationValue),
						    Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
				else
					textObject.color = new Color(
							Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentIntepolationValue),
							Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentIntepolationValue),
							Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentIntepolationValue),
							Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
			}
		
			// DIR_CHANGED marks the end of this fade. STYLE_LOOP_ONCE trace from FadeIn(): fade-in
			// ends with loopCount 1 and reverses through FadeOut(true), so the count survives.
			// Fade-out then ends with loopCount 2 and stops, giving one round trip.
			if(finished == clInterpolator.DIR_CHANGED){	
				switch(style){
					case STYLE.STYLE_DEFAULT:
						previousState = currentState;
						currentState = STATE.STATE_IDLE;
						break;
				
					case STYLE.STYLE_LOOP:
						FadeOut(false);
						break;
				
					case STYLE.STYLE_LOOP_ONCE:
						loopCount++;
						if(loopCount > 1){
							currentState = STATE.STATE_IDLE;
						}
						else
							FadeOut(true);
						break;
				}
			}
		break;
		
		case STATE.STATE_FADE_OUT:
			int finished2 = interpolator.process();
			
			if(lerpRgb == false){
				if(targetIsSprite)
					fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
				else
					textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedInColor.a,fadedOutColor.a,interpolator.currentIntepolationValue));
			}
			else{
				if(targetIsSprite)
					fadeSprite.color = new Color(
							Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentIntepolationValue),
							Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentIntepolationValue),
							Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentIntepolationValue),
							Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
				else
					textObject.color = new Color(
							Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentIntepolationValue),
							Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentIntepolationValue),
							Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentIntepolationValue),
							Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
			}
			
			if(finished2 == clInterpolator.DIR_CHANGED){
				switch(style){
					case STYLE.STYLE_DEFAULT:
						previousState = currentState;
						currentState = STATE.STATE_IDLE;
						break;
				
					case STYLE.STYLE_LOOP:
						FadeIn();
						break;
				
					case STYLE.STYLE_LOOP_ONCE:
						loopCount++;
						if(loopCount > 1){
							currentState = STATE.STATE_IDLE;
						}
						else
							FadeIn(true);
						break;
				}
			}
		break;
		}
	}

	/// <summary>
	/// A STYLE_LOOP fader reports busy whatever its state, so waiting on IsIdle never ends for that
	/// style.
	/// </summary>
	public bool IsIdle(){
		if(style == STYLE.STYLE_LOOP)
			return false;

		return (currentState == clMenuColorFader.STATE.STATE_IDLE);
	}

	/// <summary>
	/// Forwards the new duration to the interpolator, with zero for its other two parameters as in
	/// Awake.
	/// </summary>
	public void UpdateInterpolationTime(float t){
		interpolator.updateParameters(t,0,0);
	}
}
