/*
 * Shows a localized best-score marker at a given transform. Activate fades it in. The first frame
 * the run's score passes clMaestro.currentBestScore, it plays the new-best sound, fades out and
 * reports a beat-best-score mission event. It hides itself ten seconds after activation.
 */
using UnityEngine;

public class clBestScoreLocator : MonoBehaviour
{
	public TextMesh txtBestScore;

	public clMenuColorFader faderText;
	public Color32 nightModeFadedInColor;
	public Color32 nightModeFadedOutColor;

	private float elapsedTime;
	private bool isActive;
	/// <summary>
	/// Only Start clears this flag, so the new-best sound and mission event fire at most once per
	/// instance, even across several Activate calls.
	/// </summary>
	private bool hasDoneNewBestSound;

	void Start ()
	{
		if (clGameRefs.pProfileManager.mGetNightMode ())
		{
			faderText.fadedInColor = nightModeFadedInColor;
			faderText.fadedOutColor = nightModeFadedOutColor;
		}

		txtBestScore.text = clLocStrings.cLST_BEST_SCORE_LOCATOR[clGameData.pLocalization.pLanguageIdx];

		elapsedTime = 0;
		isActive = false;
		faderText.SetFadedOut ();
		hasDoneNewBestSound = false;
		gameObject.SetActive (false);
	}

	public void Activate (Transform t)
	{
		if (clEngine.tutorialModeActive)
			return;

		transform.position = t.position;
		transform.rotation = t.rotation;
		// Space.Self uses the rotation copied just above, so the marker moves 0.6 along the placed
		// transform's right axis and 1.2 along its up axis.
		transform.Translate (0.6f, 1.2f, 0, Space.Self);
		elapsedTime = 0;
		gameObject.SetActive (true);
		faderText.FadeIn (false);
		isActive = true;
	}

	void Update ()
	{
		if (isActive)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime > 10)
			{
				isActive = false;
				gameObject.SetActive (false);
			}
			else if (!hasDoneNewBestSound && clGameData.pProperties.pScore > clMaestro.currentBestScore)
			{
				clGameRefs.pSoundManager.mPlaySound (clGameDefs.cSOUND_NEW_BEST);
				faderText.FadeOut (false);
				hasDoneNewBestSound = true;
                clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_BEAT_BEST_SCORE, 1, null);
			}
		}
	}
}
