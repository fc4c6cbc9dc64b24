/*
 * Animates the colour of a SpriteRenderer or TextMesh through colorsArray. Update runs a small
 * state machine of fade in, fade out, hold and idle. A clInterpolator supplies the blend factor
 * between fadedOutColor and fadedInColor, and its DIR_CHANGED signal ends each fade. When a fade
 * finishes, currentColorIndex advances and the endpoint just left is refilled with the next
 * colour, so alternating fades walk the array. The style picks whether to stop, loop forever with
 * optional holds, or run two fades and stop.
 */
using UnityEngine;

public class clColorCycler : MonoBehaviour
{
	
	//States
	public enum STATE
	{
		STATE_FADE_IN,
		STATE_IDLE,
		STATE_FADE_OUT,
		STATE_HOLD_COLOR
	}
	
	public enum STYLE
	{
		STYLE_DEFAULT,
		STYLE_LOOP,
		STYLE_LOOP_ONCE
	}
	
	public enum ACTION
	{
		ACTION_NONE=-1,
		ACTION_FADE_OUT,
		ACTION_FADE_IN
	}
	
	//Attributes	
	public STATE initialState;
	/// <summary>
	/// STYLE_DEFAULT stops after one fade, STYLE_LOOP alternates forever, and STYLE_LOOP_ONCE
	/// performs two fades and then idles.
	/// </summary>
	public STYLE style;
	public STATE currentState;
	
	public Color fadedOutColor = new Color(1,1,1,0);
	public Color fadedInColor = new Color(1,1,1,1);
	
	public SpriteRenderer fadeSprite;
	public TextMesh textObject;
	
	public Color[] colorsArray;
	public int currentColorIndex;
	public bool doColorHold;
	public bool lerpRgb = true;
	public bool ignoreAlpha = true;
	
	public float interpolationTime = 1.0f ; //how long to fade in and fade out (seconds)
	public float colorHoldTime = 1.0f;  // how long to hold color before fading (seconds)
	
	//Members
	private bool targetIsSprite = true;
	private clInterpolator interpolator;
	private int loopCount;
	private float colorHoldElapsedTime;
	
	public ACTION stateAfterHold;
	//MAIN
	private void Awake()
	{
		currentState = initialState;
		//Get SpriteRenderer or TextMesh
		if(fadeSprite == null)
		{
			fadeSprite = gameObject.GetComponent<SpriteRenderer>();
		}
		
		if(fadeSprite != null)
		{	
			targetIsSprite = true;
		}
		else
		{
		
			if(textObject == null)
			{
				textObject = gameObject.GetComponent<TextMesh>();
				if(textObject == null)
				{
					Debug.Log("ERROR: No sprite or Textmesh found!");
				}
				else
				{
					targetIsSprite = false;
				}
			}
			else
			{
				targetIsSprite = false;
			}
		}
		
		//INTERP
		interpolator = new clInterpolator(interpolationTime,0.0f, 0.0f, false);
		
		// loopCount counts completed fades for STYLE_LOOP_ONCE.
		loopCount = 0;
		
		// A short array is only logged; nothing stops here.
		if(colorsArray.Length < 2)
		{
			Debug.Log("Color Array must be at least size 2");
		}
		
		// Endpoints start at currentColorIndex and the next index, wrapping. With 3 colours and
		// index 2, out is colour 2 and in is colour 0.
		fadedOutColor = colorsArray[currentColorIndex];
		int idx = 0;
		if(currentColorIndex+1 >= colorsArray.Length)
		{
			idx = 0;
		}
		else
		{
			idx = currentColorIndex+1;
		}
		
		fadedInColor = colorsArray[idx];
		
		colorHoldElapsedTime = 0.0f;
		
		//Set initial state
		switch(initialState)
		{
			case STATE.STATE_IDLE:
			break;
			case STATE.STATE_FADE_IN:
			{
				if(targetIsSprite)
				{
					fadeSprite.color = fadedOutColor;
				}
				else
				{
					textObject.color = fadedOutColor;
				}
			}	
			// The initial state paints the starting colour: faded out for a fade in, faded in for
			// a fade out. Idle leaves the current colour as it is.
			break;
			
			case STATE.STATE_FADE_OUT:
			{
				if(targetIsSprite)
				{
					fadeSprite.color = fadedInColor;
				}
				else
				{
					textObject.color = fadedInColor;
				}
			}
			break;
		}
	}
	
	public void FadeIn(bool bypassLoopCountReset = false)
	{
		// Every fade restarts the interpolator from the beginning. Only the internal
		// STYLE_LOOP_ONCE transitions pass true, so loopCount keeps counting across the two fades.
		interpolator.reset();
		interpolator.start();
		currentState = STATE.STATE_FADE_IN;
		if(!bypassLoopCountReset)
		{
			loopCount = 0;
		}
	}
	
	public void FadeOut(bool bypassLoopCountReset = false)
	{
		interpolator.reset();
		interpolator.start();
		currentState = STATE.STATE_FADE_OUT;
		if(!bypassLoopCountReset)
		{
			loopCount = 0;
		}
	}
	
	public void SetFadedIn()
	{
		// Jumps straight to the faded-in colour. With ignoreAlpha, the target's current alpha is
		// kept.
		if(targetIsSprite)
		{
			if(ignoreAlpha)
			{
				fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, fadeSprite.color.a);
			}
			else
			{
				fadeSprite.color = fadedInColor;
			}
		}
		else
		{
			if(ignoreAlpha)
			{
				textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, textObject.color.a);
			}
			else
			{
				textObject.color = fadedInColor;
			}
		}
	}
	
	public void SetFadedOut()
	{
		// Jumps straight to the faded-out colour; ignoreAlpha keeps the current alpha as in
		// SetFadedIn.
		if(targetIsSprite)
		{
		if(ignoreAlpha)
			{
				fadeSprite.color = new Color(fadedOutColor.r, fadedOutColor.g, fadedOutColor.b, fadeSprite.color.a);
			}
			else
			{
				fadeSprite.color = fadedOutColor;
			}
		}
		else
		{
			if(ignoreAlpha)
			{
				textObject.color = new Color(fadedOutColor.r, fadedOutColor.g, fadedOutColor.b, textObject.color.a);
			}
			else
			{
				textObject.color = fadedOutColor;
			}
		}
	}
	
	public bool DEBUG_FADE_IN_REQUEST;
	public bool DEBUG_FADE_OUT_REQUEST;
	
	//Private Functions
	private void Update()
	{		
		//DEBUG
		if(DEBUG_FADE_IN_REQUEST)
		{
			// These inspector flags are one-shot triggers: each is cleared before its fade starts,
			// so it runs once per toggle.
			DEBUG_FADE_IN_REQUEST = false;
			FadeIn();
		}
		if(DEBUG_FADE_OUT_REQUEST)
		{
			DEBUG_FADE_OUT_REQUEST = false;
			FadeOut();
		}
		
		switch(currentState)
		{
			case STATE.STATE_HOLD_COLOR:
			{
				colorHoldElapsedTime += Time.deltaTime;
				// When the hold ends, the timer resets and stateAfterHold picks the next fade.
				// With ACTION_NONE the state stays in hold and the timer restarts.
				if(colorHoldElapsedTime >= colorHoldTime)
				{
					colorHoldElapsedTime = 0.0f;
					
					switch(stateAfterHold)
					{
						case ACTION.ACTION_FADE_IN:
							FadeIn();
						break;
						case ACTION.ACTION_FADE_OUT:
							FadeOut();
						break;
					}
				}
			}
			break;
			
			case STATE.STATE_IDLE:
			break;
			
			case STATE.STATE_FADE_IN:
			{
				int vSignal =  interpolator.process();
				
				// Without lerpRgb the RGB jumps to fadedInColor and only alpha moves from the out
				// alpha to the in alpha; ignoreAlpha is not consulted here.
				if(!lerpRgb)
				{
					if(targetIsSprite)
					{
						fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
					}
					else
					{
						textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
					}
				}
				else
				{
					if(targetIsSprite)
					{
						if(ignoreAlpha)
						{
							fadeSprite.color = new Color(Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentIntepolationValue),
														 fadeSprite.color.a);
						}
						else
						{
							fadeSprite.color = new Color(Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
						}
					}
					else
					{
						if(ignoreAlpha)
						{
							textObject.color = new Color(Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentIntepolationValue),
														 textObject.color.a);						
						}
						else
						{
							textObject.color = new Color(Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));						
						}
					}
				}
				
				//Reached end of state, so transition
				if(vSignal == clInterpolator.DIR_CHANGED)
				{
					// With 3 colours starting at index 0, the fade in ends on colour 1, the index
					// becomes 1 and fadedOutColor becomes colour 2. The next fade out then runs
					// from colour 1 to colour 2.
					currentColorIndex++;
					if(currentColorIndex >= colorsArray.Length)
					{
						currentColorIndex = 0;
					}
					
					int vNextIndex = 0;
					if(currentColorIndex+1 >= colorsArray.Length)
					{
						vNextIndex = 0;
					}
					else
					{
						vNextIndex = currentColorIndex+1;
					}
					fadedOutColor = colorsArray[vNextIndex];
					
					switch(style)
					{
						case STYLE.STYLE_DEFAULT:
							currentState = STATE.STATE_IDLE;
						break;
						case STYLE.STYLE_LOOP:
							if(doColorHold)
							{
								currentState = STATE.STATE_HOLD_COLOR;
								stateAfterHold = ACTION.ACTION_FADE_OUT;
								colorHoldElapsedTime = 0.0f;
							}
							else
							{
								FadeOut();
							}
						break;
						case STYLE.STYLE_LOOP_ONCE:
							// Starting from FadeIn(), the first finished fade makes the count 1
							// and starts a fade out. The second makes it 2 and idles.
							loopCount++;
							if(loopCount > 1)
							{
								currentState = STATE.STATE_IDLE;
							}
							else
							{
								FadeOut(true);
							}
						break;
					}
				}
			}
			break;
			
			case STATE.STATE_FADE_OUT:
			{
				int vSignal =  interpolator.process();
				
				//Update text or sprite
				if(!lerpRgb)
				{
					// Mirrors the fade-in case but moves from fadedInColor towards fadedOutColor;
					// without lerpRgb only alpha moves, still on fadedInColor's RGB.
					if(targetIsSprite)
					{
						fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
					}
					else
					{
						textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
					}
				}
				else
				{
					if(targetIsSprite)
					{
						if(ignoreAlpha)
						{
							fadeSprite.color = new Color(Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentIntepolationValue),
														 fadeSprite.color.a);
						}
						else
						{
							fadeSprite.color = new Color(Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
						}
					}
					else
					{
						if(ignoreAlpha)
						{
							textObject.color = new Color(Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentIntepolationValue),
														 textObject.color.a);							
						}
						else
						{
							textObject.color = new Color(Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentIntepolationValue),
														 Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));						
						}
						
					}
				}
				
				//Reached end of state, so transition
				if(vSignal == clInterpolator.DIR_CHANGED)
				{
					currentColorIndex++;
					if(currentColorIndex >= colorsArray.Length)
					{
						currentColorIndex = 0;
					}
					
					int vNextIndex = 0;
					if(currentColorIndex+1 >= colorsArray.Length)
					{
						vNextIndex = 0;
					}
					else
					{
						vNextIndex = currentColorIndex+1;
					}
					// Continuing the 3-colour trace, the fade out ends on colour 2, the index
					// becomes 2 and fadedInColor wraps to colour 0. The following fade in goes
					// from colour 2 to colour 0.
					fadedInColor = colorsArray[vNextIndex];
					
					switch(style)
					{
					case STYLE.STYLE_DEFAULT:
						currentState = STATE.STATE_IDLE;
						break;
					case STYLE.STYLE_LOOP:
						if(doColorHold)
						{
							stateAfterHold = ACTION.ACTION_FADE_IN;
							currentState = STATE.STATE_HOLD_COLOR;
							colorHoldElapsedTime = 0.0f;
						}
						else
						{
							FadeIn();
						}
						break;
					case STYLE.STYLE_LOOP_ONCE:
						loopCount++;
						if(loopCount > 1)
						{
							currentState = STATE.STATE_IDLE;
						}
						else
						{
							FadeIn(true);
						}
						break;
					}
				}
			}
			break;
		}
	}
	
	public bool IsIdle()
	{
		// A looping cycler never reports idle, even while holding; other styles are idle only in
		// STATE_IDLE.
		if(style == STYLE.STYLE_LOOP)
		{
			return false;
		}
		else
		{
			return currentState == STATE.STATE_IDLE;
		}
	}
}
