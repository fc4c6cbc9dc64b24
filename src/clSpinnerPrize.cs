/*
 * Sets up one spinner prize when it starts: the amount text and currency sprite are hidden and the
 * scaler is scaled out, then the prize type decides what shows. Currency prizes may pick their
 * amount at random from randomAmounts and show it; character and custom prizes only log when their
 * ID is still -1.
 */
using UnityEngine;

public class clSpinnerPrize : MonoBehaviour {

	[Header("Components")]
	public clMenuPositionComponent positionComponent;
	public TextMesh currencyValue;
	public SpriteRenderer currencySprite;
	public clMenuScaler scalerComponent;

	[Header("Data")]
	public ePrizeType prizeType;
	/// <summary>
	/// Shown as the currency amount; replaced when a random amount is picked.
	/// </summary>
	public int amount						= 50;
	/// <summary>
	/// -1 means not configured and is logged as an error at start.
	/// </summary>
	public int characterID					= -1;
	public int prizeActionID				= -1;
	public bool useRandomAmount;
	public int[] randomAmounts;
	public float activeAngle;

	void Start () {
		if (positionComponent == null) {
			Debug.Log ("ERROR: No position component attached" + this.gameObject.name);
		}
		this.currencyValue.gameObject.SetActive (false);
		this.currencySprite.gameObject.SetActive (false);
		scalerComponent.SetScaledOut ();

		switch (this.prizeType) {
		case ePrizeType.CURRENCY:
			if (this.useRandomAmount) {
				// With an empty list the configured amount is kept.
				if (randomAmounts.Length <= 0) {
					Debug.Log("ERROR: Trying to select random amount when there is none configured. object: " + this.gameObject.name);
				} else {
					// The upper bound of the int Random.Range is exclusive, so with {10, 20, 30}
					// the index is 0, 1 or 2.
					this.amount = randomAmounts[UnityEngine.Random.Range(0, randomAmounts.Length)];
				}
			}
			this.currencyValue.gameObject.SetActive(true);
			this.currencySprite.gameObject.SetActive(true);
			this.currencyValue.text = this.amount.ToString();
			break;
		case ePrizeType.CHARACTER:
			Debug.Log("TODO: Character Prize not yet implemented");
			if (this.characterID == -1) {
				Debug.Log ("ERROR: Character ID not configured for prize. object : " + this.gameObject.name);
			}
			break;
		case ePrizeType.CUSTOM:
			if (this.prizeActionID == -1) {
				Debug.Log ("ERROR: prize action ID not configured for prize. object : " + this.gameObject.name);
			}
			break;
		}
	}

	/// <summary>
	/// NONE matches no case in Start, so text and sprite stay hidden.
	/// </summary>
	public enum ePrizeType {
		CURRENCY,
		CHARACTER,
		CUSTOM,
		NONE
	}
}
