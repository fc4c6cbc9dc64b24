/*
 * Floating text that stays idle until Activate or ActivateWithText starts its color fade-in. While
 * active it counts time, starts the fade-out once at fadeOutTime and destroys its GameObject at
 * lifeTime.
 */
using UnityEngine;

public class clTextParticle : MonoBehaviour 
{
	private const int STATE_IDLE = 0;
	private const int STATE_ACTIVE = 1;
	private const int STATE_DEAD = 2;
	
	
	public TextMesh txtText;
	public clMenuColorFader colorFader;
	public float lifeTime = 2.5f;
	public float fadeOutTime = 2.0f;
	
	private float elapsedTime;
	private int currentState;
	private bool hasfadedOut;
	
	// Use this for initialization
	void Start () 
	{
		elapsedTime = 0.0f;
		hasfadedOut = false;
	}
	
	public void Activate()
	{
		currentState = STATE_ACTIVE;
		colorFader.FadeIn(false);
	}

    public void ActivateWithText(string theText)
    {
        txtText.text = theText;
        currentState = STATE_ACTIVE;
        colorFader.FadeIn(false);
    }
	
	// Update is called once per frame
	void Update () 
	{
		switch (currentState)
		{
			case STATE_IDLE:
				break;
				
			case STATE_ACTIVE:
				elapsedTime += Time.deltaTime;
			
				if (!hasfadedOut && elapsedTime >= fadeOutTime)
				{
					colorFader.FadeOut(false);
					hasfadedOut = true;
				}
				
				// With the defaults 2.0 and 2.5, the fade-out has half a second before the object
				// is destroyed.
				if (elapsedTime >= lifeTime)
				{
					currentState = STATE_DEAD;
					Destroy(gameObject);
				}
				break;
			case STATE_DEAD:
				break;
		}
	}
	
}
