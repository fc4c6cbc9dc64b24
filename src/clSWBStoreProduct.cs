/*
 * Fills one product tile of a swipeable ball shop from clSubShop.cProductMetaData and the
 * profile's purchase state. SetParameters resets every pivot to hidden, stores the product and
 * block index, then hands off to SetPurchased. SetPurchased turns on the pivots, sprites, colors
 * and texts for the product's category and swaps the ball material to the locked one while the
 * product is not owned. RefreshCost and RefreshIAPstate later redraw only the parts that change
 * after jump points or store purchases change.
 */
using UnityEngine;

public class clSWBStoreProduct : clSwipeControlBlock {

	[Header("Swipe Control")]
	public int swipeBlockIndex;
	public clSwipeControl parentSwipeControl;

	[Header("Components")]
	public clMenuTouchComponent touchComponent;

	[Header("Text")]
	public TextMesh txtRegularCost;
	public TextMesh txtSpecialCost;
	public TextMesh txtUltimateCost;
	public TextMesh txtCategoryDesc;
	public TextMesh txtPowerDesc;
	public TextMesh txtShare;

	[Header("Renderers")]
	public MeshRenderer theMesh;
	public SpriteRenderer shopSelector;
	public SpriteRenderer categoryBase;

	[Header("Pivots")]
	public GameObject notPurchasedPivot;
	public GameObject purchasedPivot;
	public GameObject playerPivot;
	public GameObject sharePivot;
	public GameObject categoryPivot;
	public GameObject regularPurchasePivot;
	public GameObject specialPurchasePivot;
	public GameObject ultimatePurchasePivot;
	public GameObject facebookPurchasePivot;
	public GameObject instagramPurchasePivot;
	public GameObject socialPurchasesPivot;

	[Header("Sprites")]
	public Sprite sprPurchaseButtonOrange;
	public Sprite sprPurchaseButtonBlue;
	public Sprite sprPurchaseButtonGrey;
	public Sprite sprCategoryRegular;
	public Sprite sprCategorySpecial;
	public Sprite sprCategoryUltimate;

	[Header("Colors")]
	public Color32 colorRegular;
	public Color32 colorSpecial;
	public Color32 colorUltimate;

	[Header("Product")]
	public int productID;
	public bool purchased;
	public bool selected;

	// Methods

	public void SetParameters(int aSwipeblockIndex, int aProductID) {
		SetBlockParameters(aSwipeblockIndex, aProductID);
	}

	void SetBlockParameters(int aSwipeblockIndex, int aProductID) {
		this.swipeBlockIndex = aSwipeblockIndex;
		this.productID = aProductID;
		// Purchase state always comes from the profile, so any earlier value on the tile is
		// discarded.
		this.purchased = clGameRefs.pProfileManager.mGetShopPurchaseState(aProductID);
		this.selected = false;

		// The touch handler receives both values as strings, so product 7 in block 3 reports "7"
		// and "3".
		this.touchComponent.touchNotificationHash = aProductID.ToString();
		this.touchComponent.touchNotificationHash2 = aSwipeblockIndex.ToString();

		// Everything is hidden first because SetPurchased only switches pivots on (apart from
		// notPurchasedPivot when owned), so a reused tile would otherwise keep buttons from its
		// last product.
		this.playerPivot.SetActive (true);
		this.categoryPivot.SetActive (true);
		this.notPurchasedPivot.SetActive (false);
		this.purchasedPivot.SetActive (false);
		this.sharePivot.SetActive (false);
		this.regularPurchasePivot.SetActive (false);
		this.specialPurchasePivot.SetActive (false);
		this.ultimatePurchasePivot.SetActive (false);
		this.socialPurchasesPivot.SetActive (false);
		this.facebookPurchasePivot.SetActive (false);
		this.instagramPurchasePivot.SetActive (false);

		this.txtShare.text = clLocStrings.cLST_SUB_SHOP_SHARE [clGameData.pLocalization.pLanguageIdx];

		// Runs after the reset so only the pivots for this product's state and category end up
		// visible.
		SetPurchased (purchased);

		touchComponent.SetInputEnabled(true);
	}

	/// <summary>
	/// Can be called alone, as RefreshIAPstate does; it hides notPurchasedPivot when owned but
	/// never hides purchasedPivot or a category's purchase pivot.
	/// </summary>
	public void SetPurchased(bool state) {
		this.purchased = state;
		if (purchased) {
			this.purchasedPivot.SetActive (true);
			this.notPurchasedPivot.SetActive (false);
			// The default product has nothing to share.
			if (this.productID != 0) { //not default
				this.sharePivot.SetActive(true);
			} 			
		}
	
		//Set texts and sprites
		switch (clSubShop.cProductMetaData [this.productID].category) {
		case eSubShopCategory.REGULAR:
			this.categoryBase.sprite = sprCategoryRegular;
			this.txtCategoryDesc.color = colorRegular;
			this.txtCategoryDesc.color = colorRegular;
			this.txtCategoryDesc.text = clLocStrings.cLST_SUB_SHOP_CATEGORY_REGULAR [clGameData.pLocalization.pLanguageIdx];
			this.txtPowerDesc.text = string.Empty;
			if (!purchased) {
				this.notPurchasedPivot.SetActive (true);
				this.regularPurchasePivot.SetActive (true);
				// Regular cost is shown as a plain integer.
				this.txtRegularCost.text = clSubShop.cProductMetaData [productID].cost.ToString ();
			}
			break;

		case eSubShopCategory.SOCIAL:
			this.categoryBase.sprite = sprCategoryRegular;
			this.txtCategoryDesc.color = colorRegular;
			this.txtPowerDesc.color = colorRegular;
			this.txtCategoryDesc.text = clLocStrings.cLST_SUB_SHOP_CATEGORY_REGULAR [clGameData.pLocalization.pLanguageIdx];
			this.txtPowerDesc.text = string.Empty;
			if (!purchased) {
				this.notPurchasedPivot.SetActive (true);
				socialPurchasesPivot.SetActive (true);
				// For social products the cost field picks the social action instead of a price: 0
				// shows the Facebook text and pivot, 2 the Instagram text and pivot, 1 only the
				// Twitter text.
				if (clSubShop.cProductMetaData [productID].cost == 0) {
					this.txtPowerDesc.text = clLocStrings.cLST_SUB_SHOP_LIKE_ON_FACEBOOK [clGameData.pLocalization.pLanguageIdx];
					facebookPurchasePivot.SetActive (true);
				}
				if(clSubShop.cProductMetaData [productID].cost == 2) {
					this.txtPowerDesc.text = clLocStrings.cLST_SUB_SHOP_FOLLOW_ON_INSTAGRAM [clGameData.pLocalization.pLanguageIdx];
					instagramPurchasePivot.SetActive (true);
				}
				if(clSubShop.cProductMetaData [productID].cost == 1) {
					this.txtPowerDesc.text = clLocStrings.cLST_SUB_SHOP_FOLLOW_ON_TWITTER [clGameData.pLocalization.pLanguageIdx];
				}
			}
			break;

		case eSubShopCategory.SPECIAL:
			this.categoryBase.sprite = sprCategorySpecial;
			this.txtCategoryDesc.color = colorSpecial;
			this.txtPowerDesc.color = colorSpecial;
			this.txtCategoryDesc.text = clLocStrings.cLST_SUB_SHOP_CATEGORY_SPECIAL [clGameData.pLocalization.pLanguageIdx];
			SetLocalizedBallPowerString (this.txtPowerDesc, productID);
			if (!purchased) {
				this.notPurchasedPivot.SetActive (true);
				this.specialPurchasePivot.SetActive (true);
				// Shows the player's points, a slash, then the cost, both through the kilo
				// formatter; with 400 points and a cost of 1000 the text is the formatted 400,
				// "/", then the formatted 1000.
				string cPointsCostString	= clAuxFunctions.mGetNumberInKiloFormat(clSubShop.cProductMetaData[productID].cost);
				string cPlayerPointsString  = clAuxFunctions.mGetNumberInKiloFormat(clGameRefs.pProfileManager.mGetShopJumpPoints());
				txtSpecialCost.text = cPlayerPointsString + "/" + cPointsCostString;
			}
			break;

		case eSubShopCategory.ULTIMATE:
			this.categoryBase.sprite = sprCategoryUltimate;
			this.txtCategoryDesc.color = colorUltimate;
			this.txtPowerDesc.color = colorUltimate;
			this.txtCategoryDesc.text = clLocStrings.cLST_SUB_SHOP_CATEGORY_ULTIMATE [clGameData.pLocalization.pLanguageIdx];
			SetLocalizedBallPowerString (this.txtPowerDesc, productID);
			if (!purchased) {
				this.notPurchasedPivot.SetActive (true);
				this.ultimatePurchasePivot.SetActive (true);
				// Ultimate products are priced by the store through the IAP manager, looked up by
				// the product's sku.
				txtUltimateCost.text = clGameRefs.pIAPManager.mGetProductPrice(clSubShop.cProductMetaData[this.productID].sku);
			}
			break;
		}

		// A not-purchased product passes true and so shows the locked material.
		this.LoadBallTextureIntoProduct(!purchased);
	}

	/// <summary>
	/// disabled picks the shared locked material; otherwise the material at index productID, so
	/// productID must be inside playerMaterials.
	/// </summary>
	void LoadBallTextureIntoProduct(bool disabled) {
		if (!disabled) {
			theMesh.GetComponent<Renderer> ().material = clThemeManager.GetInstance ().playerMaterials [this.productID];
		} else {
			theMesh.GetComponent<Renderer> ().material = clThemeManager.GetInstance ().playerLockedMaterial;
		}
	}

	/// <summary>
	/// Static so other code can label a power without a tile; it only writes the text and leaves
	/// its color unchanged.
	/// </summary>
	public static void SetLocalizedBallPowerString(TextMesh t, int productID) {
		switch (clSubShop.cProductMetaData[productID].power) {
		case eBallPower.NONE :
			t.text = string.Empty;
			break;
		// HOP BOOSTERS
		case eBallPower.HOPS_X2 :
			t.text = clLocStrings.cLST_BALL_POWER_JUMP_POINTS_X2 [clGameData.pLocalization.pLanguageIdx];
			break;
		case eBallPower.HOPS_X3 :
			t.text = clLocStrings.cLST_BALL_POWER_JUMP_POINTS_X3 [clGameData.pLocalization.pLanguageIdx];
			break;
		// HEADSTART BOOSTERS
		case eBallPower.HEADSTART_1000 :
			t.text = clLocStrings.cLST_BALL_POWER_HEADSTART_1 [clGameData.pLocalization.pLanguageIdx];
			break;
		case eBallPower.HEADSTART_2000 :
			t.text = clLocStrings.cLST_BALL_POWER_HEADSTART_2 [clGameData.pLocalization.pLanguageIdx];
			break;
		case eBallPower.HEADSTART_3000 :
			t.text = clLocStrings.cLST_BALL_POWER_HEADSTART_3 [clGameData.pLocalization.pLanguageIdx];
			break;
		// CAM COLORS
		case eBallPower.CAM_COLOR_RED :
			t.text = clLocStrings.cLST_BALL_POWER_CAM_COLOR_RED [clGameData.pLocalization.pLanguageIdx];
			break;
		case eBallPower.CAM_COLOR_PURPLE :
			t.text = clLocStrings.cLST_BALL_POWER_CAM_COLOR_PURPLE [clGameData.pLocalization.pLanguageIdx];
			break;
		case eBallPower.CAM_COLOR_GREEN :
			t.text = clLocStrings.cLST_BALL_POWER_CAM_COLOR_GREEN [clGameData.pLocalization.pLanguageIdx];
			break;
		case eBallPower.CAM_COLOR_BLUE :
			t.text = clLocStrings.cLST_BALL_POWER_CAM_COLOR_BLUE [clGameData.pLocalization.pLanguageIdx];
			break;
		case eBallPower.CAM_COLOR_YELLOW :
			t.text = clLocStrings.cLST_BALL_POWER_CAM_COLOR_YELLOW [clGameData.pLocalization.pLanguageIdx];
			break;
		case eBallPower.CAM_COLOR_PINK :
			t.text = clLocStrings.cLST_BALL_POWER_CAM_COLOR_PINK [clGameData.pLocalization.pLanguageIdx];
			break;
		// COLOR CYCLE
		case eBallPower.COLOR_CYCLE :
			t.text = clLocStrings.cLST_BALL_POWER_COLOR_CYCLE [clGameData.pLocalization.pLanguageIdx];
			break;
		// DOUBLE SPEED BURST
		case eBallPower.DOUBLE_SPEED_BURST :
			t.text = clLocStrings.cLST_BALL_POWER_DOUBLE_SPEED_BURST [clGameData.pLocalization.pLanguageIdx];
			break;
		// SPEED
		case eBallPower.SPEED_FAST :
			t.text = clLocStrings.cLST_BALL_POWER_FAST_BALL [clGameData.pLocalization.pLanguageIdx];
			break;
		case eBallPower.SPEED_SLOW :
			t.text = clLocStrings.cLST_BALL_POWER_SLOW_BALL [clGameData.pLocalization.pLanguageIdx];
			break;
		// GEM BOOSTER
		case eBallPower.GEMS_X2 :
			t.text = clLocStrings.cLST_BALL_POWER_GEMS_X2 [clGameData.pLocalization.pLanguageIdx];
			break;
		// An unlisted power only logs, and the TextMesh keeps whatever text it had.
		default:
			Debug.Log("Ball Power not setup or not yet localized! product id :" + productID);
			break;
		}
	}

	/// <summary>
	/// Both colors come from the clSubShop instance, so the tile holds no color of its own.
	/// </summary>
	public void SetSelected(bool state) {
		this.selected = state;
		if (state) {
			this.shopSelector.color = clSubShop.GetInstance().colorSelectedCover;
		} else {
			this.shopSelector.color = clSubShop.GetInstance().colorDefaultCover;
		}
	}

	/// <summary>
	/// Only plays the tap sound; it changes no state.
	/// </summary>
	public void SimulateShareTouch() {
		clGameRefs.pSoundManager.mPlaySound (clGameDefs.cSOUND_CLICK_TAP, false);
	}

	/// <summary>
	/// Redraws the points-over-cost text after jump points change, in the same format as
	/// SetPurchased; other categories and owned products are left alone.
	/// </summary>
	public void RefreshCost() {
		switch(clSubShop.cProductMetaData[productID].category) {
		case eSubShopCategory.SPECIAL:
			if (!purchased) {
				string cPointsCostString	= clAuxFunctions.mGetNumberInKiloFormat(clSubShop.cProductMetaData[productID].cost);
				string cPlayerPointsString  = clAuxFunctions.mGetNumberInKiloFormat(clGameRefs.pProfileManager.mGetShopJumpPoints());
				txtSpecialCost.text = cPlayerPointsString + "/" + cPointsCostString;
			}
			break;
		}
	}

	/// <summary>
	/// Only ultimate products are re-read from the profile, then SetPurchased redraws the tile with
	/// the new state.
	/// </summary>
	public void RefreshIAPstate() {
		switch (clSubShop.cProductMetaData [productID].category) {
		case eSubShopCategory.ULTIMATE :
			bool cIsPurchased = clGameRefs.pProfileManager.mGetShopPurchaseState (productID);
			SetPurchased (cIsPurchased);
			break;
		}
	}

} // END Class
