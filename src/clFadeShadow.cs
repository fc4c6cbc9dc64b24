/*
 * Runs a shadow overlay through four states: fade-in, idle, fade-out, then waiting to be
 * destroyed. Each frame it polls the attached fader to learn when a fade has finished.
 * RequestfadeOut only sets a flag, so a request made during the fade-in is held until the overlay
 * reaches idle.
 */
using UnityEngine;


public class clFadeShadow : MonoBehaviour 
{

	// States
	public const int STATE_FADE_IN 		= 0;
	public const int STATE_IDLE 		= 1;
	public const int STATE_FADE_OUT 	= 2;
	public const int STATE_WAIT_DIE 	= 3;

	// Components
	public clMenuColorFader fader;

	// Values
	public int		currentState;
	private bool 	fadeOutWasRequested;

	void Start () 
	{
		// Reparents the overlay under the menu manager's object before the fade starts.
		gameObject.transform.parent = clMenuManager.GetInstance ().gameObject.transform;

		currentState = STATE_FADE_IN;
		fader.FadeIn (false);
	}
	
	void Update () 
	{
		switch(currentState)
		{
		case STATE_FADE_IN :
			if (fader.currentState == clMenuColorFader.STATE.STATE_IDLE) 
			{
				currentState = STATE_IDLE;
			}
			break;

		case STATE_IDLE :
			if(fadeOutWasRequested)
			{
				fader.FadeOut(false);
				currentState = STATE_FADE_OUT;
			}
			break;
		
		case STATE_FADE_OUT :
			if(fader.currentState == clMenuColorFader.STATE.STATE_IDLE)
			{
				currentState = STATE_WAIT_DIE;

				// Die
				Destroy(this.gameObject, 0.1f);
			}
			break;

		// Final state: the destroy is already scheduled, so nothing more happens.
		case STATE_WAIT_DIE :
			break;
		}
	}


	public void RequestfadeOut()
	{
		fadeOutWasRequested = true;
	}
}
