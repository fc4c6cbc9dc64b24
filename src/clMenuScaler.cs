/*
 * Animates an object's local scale between a scaled-out and a scaled-in pose, driven once per
 * frame by a small state machine. ScaleIn and ScaleOut reconfigure and restart the shared
 * interpolator and set the state. Update then lerps the scale by the interpolator's current value
 * and, when process() reports DIR_CHANGED, picks the next leg from the style. loopCount is shared
 * between both legs so that multi-leg styles know which leg they are on.
 */
using UnityEngine;

public class clMenuScaler : MonoBehaviour
{
	//Enums
	public enum STYLE
	{
		STYLE_DEFAULT,
		/// <summary>
		/// Loops forever, scaling in then out, with an optional cycleDelay pause before each new
		/// scale-in.
		/// </summary>
		STYLE_LOOP,
		/// <summary>
		/// One scale-in plus one scale-out, then idle.
		/// </summary>
		STYLE_LOOP_ONCE,
		/// <summary>
		/// Two legs through a peak of scaledInScale plus overshot on every axis, then idle.
		/// </summary>
		STYLE_OVERSHOT,
	}
	
	public enum STATE
	{
		STATE_SCALE_IN,
		STATE_IDLE,
		STATE_SCALE_OUT,
		STATE_OVERSHOT_IN,
		STATE_OVERSHOT_OUT,
		STATE_END_CYCLE_DELAY
	}

	//Public
	public STYLE style;
	public STATE initialState = STATE.STATE_IDLE;
	public STATE currentState;
	public GameObject scaleSprite;
	public Vector3 scaledOutScale = Vector3.zero;
	public Vector3 scaledInScale = Vector3.one;
	/// <summary>
	/// Scalar added to each axis of scaledInScale, e.g. (1,1,1) with 0.2 gives a peak of
	/// (1.2,1.2,1.2).
	/// </summary>
	public float overshot;
	/// <summary>
	/// When set under STYLE_OVERSHOT, every ScaleOut leg runs interpolationTime * overshot, e.g.
	/// 1.0 * 0.2 = 0.2 seconds.
	/// </summary>
	public bool proportionalOvershotTime;
	public float interpolationTime = 1.0f;
	public float interpolationLoopDelay;
	/// <summary>
	/// Seconds spent in STATE_END_CYCLE_DELAY between loops, used only by STYLE_LOOP; zero restarts
	/// straight away.
	/// </summary>
	public float cycleDelay;
	
	//Private
	private clInterpolator interpolator;
	/// <summary>
	/// Counts completed legs for STYLE_LOOP_ONCE and marks the second leg for STYLE_OVERSHOT.
	/// </summary>
	private int loopCount;
	private float cycleCompletedElapsedTime;
	
	/// <summary>
	/// Inspector toggles that trigger one ScaleOut or ScaleIn and then clear themselves.
	/// </summary>
	public bool DEBUG_SCALE_OUT_REQUEST;
	public bool DEBUG_SCALE_IN_REQUEST;

	void Awake()
	{
		//Set the current state to the initial one
		currentState = initialState;
		
		// Without an assigned target the component scales its own GameObject.
		if (scaleSprite == null) {
			scaleSprite = gameObject;
        }

        interpolator = new clInterpolator(interpolationTime, 0.0f, interpolationLoopDelay, false);
		loopCount = 0;
		
		if( initialState == STATE.STATE_IDLE )
		{
		}
		else if( initialState == STATE.STATE_SCALE_IN )
		{
			// Places the object at the pose that the scale-in lerp starts from.
			scaleSprite.transform.localScale = scaledOutScale;
		}
		else if( initialState == STATE.STATE_SCALE_OUT )
		{
			scaleSprite.transform.localScale = scaledInScale;
		}
	}

	public void ScaleIn( bool bypassLoopCountReset = false )
	{
		// Internal chaining passes true so the leg count survives into the next leg.
		if( bypassLoopCountReset == false )
			loopCount = 0;

		interpolator.updateParameters( interpolationTime, 0.0f, interpolationLoopDelay );
		interpolator.reset();
		interpolator.start();
		
		currentState = STATE.STATE_SCALE_IN;
	}
	
	public void ScaleOut( bool bypassLoopCountReset = false )
	{
		if( bypassLoopCountReset == false )
			loopCount = 0;

		if ( style == STYLE.STYLE_OVERSHOT && proportionalOvershotTime )
		{
			interpolator.updateParameters( interpolationTime * overshot, 0.0f, interpolationLoopDelay * overshot );
		}
		else
		{
			interpolator.updateParameters( interpolationTime, 0.0f, interpolationLoopDelay );
		}

		interpolator.reset();
		interpolator.start();
		
		currentState = STATE.STATE_SCALE_OUT;
	}
	
	/// <summary>
	/// Snaps the scale without animating and goes idle; loopCount is left as it is.
	/// </summary>
	public void SetScaledIn()
	{
		scaleSprite.transform.localScale = scaledInScale;
		currentState = STATE.STATE_IDLE;
	}

	public void SetScaledOut()
	{
		scaleSprite.transform.localScale = scaledOutScale;
		currentState = STATE.STATE_IDLE;
	}

	void Update()
	{
		//Debug controller input
		if( DEBUG_SCALE_IN_REQUEST )
		{
			DEBUG_SCALE_IN_REQUEST = false;
			ScaleIn();
		}
		if( DEBUG_SCALE_OUT_REQUEST )
		{
			DEBUG_SCALE_OUT_REQUEST = false;
			ScaleOut();
		}		
		
		switch( currentState )
		{
		// Counts cycleDelay down by frame time, then starts the next loop.
		case STATE.STATE_END_CYCLE_DELAY:
			cycleCompletedElapsedTime -= Time.deltaTime;
			
			//Complete
			if( cycleCompletedElapsedTime <= 0 )
			{
				cycleCompletedElapsedTime = 0.0f;
				ScaleIn();
			}
			
			break;

		case STATE.STATE_IDLE:
		break;
		
		case STATE.STATE_SCALE_IN:
		{
			//Process the scale interpolator
			{
				int ret = interpolator.process();

				if( style != STYLE.STYLE_OVERSHOT )
				{
					//Update the scale
					scaleSprite.transform.localScale = new Vector3( 
						Mathf.Lerp( scaledOutScale.x, scaledInScale.x, interpolator.currentIntepolationValue ),
						Mathf.Lerp( scaledOutScale.y, scaledInScale.y, interpolator.currentIntepolationValue ),
						Mathf.Lerp( scaledOutScale.z, scaledInScale.z, interpolator.currentIntepolationValue ) );
				}
				else
				{
					// First leg grows from scaledOutScale past the target to the peak; a second
					// leg, reached after a ScaleOut leg, shrinks from the peak to scaledOutScale.
					if( loopCount == 0 )
					{
						scaleSprite.transform.localScale = new Vector3( 
							Mathf.Lerp( scaledOutScale.x, scaledInScale.x + overshot, interpolator.currentIntepolationValue ),
							Mathf.Lerp( scaledOutScale.y, scaledInScale.y + overshot, interpolator.currentIntepolationValue ),
							Mathf.Lerp( scaledOutScale.z, scaledInScale.z + overshot, interpolator.currentIntepolationValue ) );
					}
					else
					{
						scaleSprite.transform.localScale = new Vector3( 
							Mathf.Lerp( scaledInScale.x + overshot, scaledOutScale.x, interpolator.currentIntepolationValue ),
							Mathf.Lerp( scaledInScale.y + overshot, scaledOutScale.y, interpolator.currentIntepolationValue ),
							Mathf.Lerp( scaledInScale.z + overshot, scaledOutScale.z, interpolator.currentIntepolationValue ) );
					}
				}

				//Complete
				if( ret == clInterpolator.DIR_CHANGED )
				{
					// DIR_CHANGED from process() is taken as the end of the current leg.
					switch( style )
					{
					//Back to idle
					case STYLE.STYLE_DEFAULT:
						currentState = STATE.STATE_IDLE;
						break;

					//Start again
					case STYLE.STYLE_LOOP:
                        ScaleOut();
						break;

					// Trace: ScaleIn resets loopCount to 0, this leg makes it 1 and starts
					// ScaleOut, and that leg makes it 2, which is over 1, so the object goes idle.
					case STYLE.STYLE_LOOP_ONCE:
						loopCount++;
						
						//Back to idle after on loop
						if( loopCount > 1 )
						{
							currentState = STATE.STATE_IDLE;
						}
						else
						{
							ScaleOut( true );
						}
						break;

					// Sets loopCount to 1 so that the next leg uses its second-leg lerp and then
					// ends in idle.
					case STYLE.STYLE_OVERSHOT:
						if( loopCount == 0 )
						{
							loopCount = 1;
							ScaleOut( true );
						}
						else
						{
							currentState = STATE.STATE_IDLE;
						}
						break;
					}
				}
			}
		}
		break;
				
		case STATE.STATE_SCALE_OUT:
		{
			//Process the interpolator
			{
				int ret = interpolator.process();

				if( style != STYLE.STYLE_OVERSHOT )
				{
					scaleSprite.transform.localScale = new Vector3( 				
						Mathf.Lerp( scaledInScale.x, scaledOutScale.x, interpolator.currentIntepolationValue ),
						Mathf.Lerp( scaledInScale.y, scaledOutScale.y, interpolator.currentIntepolationValue ),
						Mathf.Lerp( scaledInScale.z, scaledOutScale.z, interpolator.currentIntepolationValue ) );
				}
				else
				{
					// First leg from idle grows from scaledInScale to the peak; the second leg
					// after a scale-in settles back to scaledInScale.
					if( loopCount == 0 )
					{
						scaleSprite.transform.localScale = new Vector3( 
							Mathf.Lerp( scaledInScale.x, scaledInScale.x + overshot, interpolator.currentIntepolationValue ),
							Mathf.Lerp( scaledInScale.y, scaledInScale.y + overshot, interpolator.currentIntepolationValue ),
							Mathf.Lerp( scaledInScale.z, scaledInScale.z + overshot, interpolator.currentIntepolationValue ) );
					}
					else
					{
						scaleSprite.transform.localScale = new Vector3( 
							Mathf.Lerp( scaledInScale.x + overshot, scaledInScale.x, interpolator.currentIntepolationValue ),
							Mathf.Lerp( scaledInScale.y + overshot, scaledInScale.y, interpolator.currentIntepolationValue ),
							Mathf.Lerp( scaledInScale.z + overshot, scaledInScale.z, interpolator.currentIntepolationValue ) );
					}
				}

				//Complete
				if( ret == clInterpolator.DIR_CHANGED )
				{
					switch( style )
					{
					//Back to idle
					case STYLE.STYLE_DEFAULT:
						currentState = STATE.STATE_IDLE;
						break;
						
					//Start again
					case STYLE.STYLE_LOOP:
						// A zero delay starts the next scale-in on the same frame.
						if( cycleDelay == 0 )
						{
							ScaleIn();
						}
						else
						{
							cycleCompletedElapsedTime = cycleDelay;
							currentState = STATE.STATE_END_CYCLE_DELAY;
						}
						break;
						
					case STYLE.STYLE_LOOP_ONCE:
						loopCount++;
						
						//Back to idle after one loop
						if( loopCount > 1 )
						{
							currentState = STATE.STATE_IDLE;
						}
						else
						{
							ScaleIn( true );
						}
						break;

					case STYLE.STYLE_OVERSHOT:
						if( loopCount == 0 )
						{
							loopCount = 1;
							ScaleIn( true );
						}
						else
						{
							currentState = STATE.STATE_IDLE;
						}
						break;
					}
				}
			}
		}
		break;
		}
	}
	
	public bool IsIdle()
	{
		// A looping scaler counts as busy whatever its state.
		if( style == STYLE.STYLE_LOOP )
		{
			return false;
		}

		return ( currentState == STATE.STATE_IDLE );
	}
}
