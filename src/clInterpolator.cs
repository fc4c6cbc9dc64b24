/*
 * Drives an endless wave, one process call per frame: the value holds at 0 through the start
 * delay, rises to 1 over interpolationTime, holds for waveDelay, falls back to 0, holds again and
 * repeats. process reports DIR_CHANGED on reaching 1 and COMPLETED on reaching 0, and the static
 * helpers reshape or blend values in that range.
 */
using UnityEngine;

public class clInterpolator
{
	public const int INTERPOLATING = 0;
	public const int DIR_CHANGED = 1;
	public const int COMPLETED = 2;

	public const int STATE_RUNNING = 1;
	public const int STATE_PAUSED = 0;

	public int currentState;

	public float interpolationTime;
	public float currentIntepolationValue;

	private float internalInterpolationCurrentValue;

	private float waveDelay;
	private float waveStartDelay;

	private int waveState;
	private float waveElapsedTime;
	public float waveDirection;

	public bool usingEngineScrollFactor;

	public clInterpolator (float interpolationTime_, float waveDelay_, float waveStartDelay_, bool useEngineScrollFactor = false)
	{	
		this.usingEngineScrollFactor = useEngineScrollFactor;

		this.interpolationTime = interpolationTime_;
		this.internalInterpolationCurrentValue = 0;
		this.waveDirection = 1;

		this.waveDelay = waveDelay_;
		this.waveStartDelay = waveStartDelay_;

		waveState = 0;
		waveElapsedTime = 0;	

		currentState = STATE_RUNNING;
	}

	public int process ()
	{


		int event_ = INTERPOLATING;
		if (this.currentState == STATE_PAUSED) {
			return event_;
		}

		float deltaTime;

        if (this.usingEngineScrollFactor) {
            deltaTime = Time.deltaTime * clEngine.scrollFactor;
        }
        else
        {
            deltaTime = Time.deltaTime;
        }

        if (Time.timeScale == 0)
        {
            // With timeScale 0 the wave still moves by a fixed 0.016 per call instead of stopping.
            deltaTime = 0.016f;
        }

		event_ = INTERPOLATING;

		//if its starting the wave we'll wait the startingDelay
		if (waveState == 0) {
			this.currentIntepolationValue = 0;
			this.waveElapsedTime += deltaTime;

			// Leaving the start delay falls straight into the interpolating block below, so the
			// same frame's deltaTime already moves the value.
			if (waveElapsedTime >= waveStartDelay) {
				waveElapsedTime = 0;			
				waveState = 1;
			}
		}

		//we are on interpolating mode
		if (waveState == 1) {


			// For example, interpolationTime 2 and deltaTime 0.5 add 0.25 per call, reaching 1 on
			// the fourth rising call; the end checks fire only when waveDirection is exactly 1 or
			// -1.
			float percentageToSum = deltaTime /interpolationTime * waveDirection;
			this.internalInterpolationCurrentValue += percentageToSum;

			if(internalInterpolationCurrentValue >= 1 && waveDirection == 1){
				waveState = 2;
				internalInterpolationCurrentValue = 1;
				currentIntepolationValue = internalInterpolationCurrentValue;
				
				event_ = DIR_CHANGED;
			}else if (internalInterpolationCurrentValue <= 0 && waveDirection == -1){
				waveState = 2;
				internalInterpolationCurrentValue = 0;
				currentIntepolationValue = internalInterpolationCurrentValue;

				event_ = COMPLETED;
			}
			currentIntepolationValue = internalInterpolationCurrentValue;
		}

		//we are at the end and we are waiting for the next wave
		if (waveState == 2) {

			if(waveDirection > 0){
				currentIntepolationValue = 1;
			}else{
				currentIntepolationValue = 0;
			}

			// On the frame an end is reached this block also runs, so that deltaTime already
			// counts toward waveDelay.
			waveElapsedTime += deltaTime;
			
			if (waveElapsedTime >= waveDelay) {				
				//changing to the interpolating state again
				waveElapsedTime = 0;			
				waveState = 1;
				// Flipping here keeps the wave going back and forth; COMPLETED does not stop it.
				waveDirection = -waveDirection;
				return event_;
			}
		}


		return event_;

	}

	public void setWaveDirection(int newDir){
		waveDirection = newDir;
	}

	/// <summary>
	/// currentState is left alone, so a paused interpolator stays paused.
	/// </summary>
	public void reset ()
	{
		this.internalInterpolationCurrentValue = 0;
		this.currentIntepolationValue = 0;
		waveDirection = 1;

		waveState = 0;
		waveElapsedTime = 0;	

	}

	public void pause ()
	{
		this.currentState = STATE_PAUSED;
	}

	public void start ()
	{
		this.currentState = STATE_RUNNING;
	}

	public void updateParameters (float interpolationTime_, float waveDelay_, float waveStartDelay_)
	{
	    interpolationTime = interpolationTime_;
	    waveDelay = waveDelay_;
	    waveStartDelay = waveStartDelay_;

	    reset ();

	}

	public void setElapsedTime (float elapsed)
	{
	    // Feeds the timer used by the start delay and the waveDelay hold; a value set while
	    // interpolating carries into the next hold.
	    this.waveElapsedTime = elapsed;
	}

	public float getElapsedTime ()
	{
	    return this.waveElapsedTime;
	}

	public void setInterpolationValue (float v)
	{
	    // Only the internal value changes; currentIntepolationValue follows on the next process
	    // call in the interpolating state.
	    this.internalInterpolationCurrentValue = v;
	}

	public static float LinearToSquareInterpolation (float linearValue)
	{
	    // Inputs 0, 0.5 and 1 map to 0, 1 and 0; the inverted form below gives 1, 0 and 1.
	    float newValue = (linearValue * 2.0f) - 1.0f; //from 0-1 to -1 - 1
	    newValue = -(newValue * newValue) + 1.0f;
	    return newValue;
	}

	public static float LinearToSquareInvertedInterpolation (float linearValue)
	{
	    float newValue = (linearValue * 2.0f) - 1.0f; //from 0-1 to -1 - 1
	    newValue = newValue * newValue;
	    return newValue;
	}

	public static float LinearToCosDoubleCycleInterpolation (float linearValue)
	{
	    // One cosine cycle: 0 gives 0, 0.5 about 1, and 1 returns near 0.
	    float angle = linearValue * 3.14f * 2;
	    return -Mathf.Cos(angle) / 2 + 0.5f;
	}

	public static float LinearToCosInterpolation (float linearValue)
	{
	    // Half a cycle, easing from 0 up to about 1; the inverted form runs the other way.
	    float angle = linearValue * 3.14f;
		return -Mathf.Cos(angle) / 2 + 0.5f;
		
	}

	public static float LinearToCosInvertedInterpolation (float linearValue)
	{
	    float angle = linearValue * 3.14f;
	    return Mathf.Cos(angle) / 2 + 0.5f;

	}

	public static Vector3 LerpEx (Vector3 a, Vector3 b, float t)
	{
	    // Unlike Vector3.Lerp, t is not clamped, so values outside 0 to 1 go past a or b.
	    float x = (1 - t) * a.x + t * b.x;
	    float y = (1 - t) * a.y + t * b.y;
	    float z = (1 - t) * a.z + t * b.z;
	    return new Vector3 (x, y, z);
	}

	public static Vector3 Lerp2DEx (Vector3 a, Vector3 b, float t)
	{
	    float x = (1 - t) * a.x + t * b.x;
	    float y = (1 - t) * a.y + t * b.y;
	    return new Vector3 (x, y, 0);
	}

	public static float LerpParabola (float a, float b, float t)
	{
	    // Goes a to b over the first half and back over the second; e.g. t 0.75 gives Lerp(a, b,
	    // 0.5). Mathf.Lerp clamps, so t outside 0 to 1 gives a.
	    if (t <= 0.5) {
	        return Mathf.Lerp(a, b, t * 2.0f);
	    } else {    
	        return Mathf.Lerp(a, b, 2 - (t * 2.0f));
	    }
	}
}
