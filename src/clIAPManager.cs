using UnityEngine;
using System.Collections.Generic;
using Sdkbox;

public class clIAPManager : MonoBehaviour {

	//
	//	PUBLIC ENUMERATORS
	//
	public enum enPrgCtrl {Null, FadeIn, PopUp, FadeOut, Cancel }
	public enum enTransaction {None, Purchasing, Purchased, Failed, Restoring, Restored }

	//
	//	PUBLIC DATA MEMEBERS
	//
	public struct stTransaction {
		public System.Action<int, string> pCallback;
		public enTransaction pStatus;
		public string pMsg;
	}  

	public const int cRESULT_OK		= 1;
	public const int cRESULT_FAILED	= 2;
	
	//
	//	PRIVATE DATA MEMBERS
	//
	private enPrgCtrl pPrgCtrl;
	private stTransaction pTransaction;
	private int pPopUpID;

	private Sdkbox.IAP _iap;

	private bool pRestore;
	private bool pProdutsRestore;
	private bool pProdutsDone;
	private List<Sdkbox.Product> pProducts = new List<Sdkbox.Product>();

	//
	private readonly string cSTATUS_MSG_PURCHASING	= "Product purchasing...";
	private readonly string cSTATUS_MSG_PURCHASED	= "Product purchased!";
	private readonly string cSTATUS_MSG_FAILED		= "Transaction failed!";
	private readonly string cSTATUS_MSG_RESTORE		= "Products restored!";
	private bool pIsPaused;
	

	//
	//	PUBLIC CONSTANTS
	//
	public static readonly string cPRODUCT_NOADS		= "noads";
	public static readonly string cPRODUCT_COINSX2		= "coinsx2";
	public static readonly string cPRODUCT_ULTIMATE_1	= "ultimate_1";
	public static readonly string cPRODUCT_ULTIMATE_2	= "ultimate_2";
	public static readonly string cPRODUCT_ULTIMATE_3	= "ultimate_3";
	public static readonly string cPRODUCT_ULTIMATE_4	= "ultimate_4";

	//
	//	INTERNAL
	//
	private void mGarmevo(string aSKU, string aProductID) {
		string localized_price = mGetProductPrice(aSKU);
		string straight_currency = clAuxFunctions.mGetCurrencyValueFromPrice(localized_price);
		string currency_symbol = clAuxFunctions.mGetCurrencySymbolFromPrice(localized_price);

		double double_value = clAuxFunctions.mGetNumericStringToDouble(straight_currency);
	}
	
	//
	//	PUBLIC METHODS
	//
	void mInitiate() {
		pProducts = new List<Sdkbox.Product>();
		_iap = FindObjectOfType<Sdkbox.IAP>();
		if (_iap == null)
			Debug.Log("Failed to find IAP instance");
	}

	//
	public void mGetProducts() {
		if (_iap != null) {
			Debug.Log ("About to getProducts, will trigger onProductRequestSuccess event");
			_iap.getProducts();
		}
	}

	//
	public string mGetProductPrice(string aProductName) {
		string res = string.Empty;
		for (int i = 0; i < pProducts.Count; i++)
		{
			if (string.CompareOrdinal (pProducts[i].name, aProductName) == 0)
			{
				res = pProducts [i].price;
				return res;
			}
		}
		return res;
	}

	//
	public void mPurchaseProduct(string aSKU, System.Action<int, string> aCallback)
	{
		if(!string.IsNullOrEmpty(aSKU)){
			mTransactionStart(aCallback);
			if (_iap != null) {
				Debug.Log("About to purchase " + aSKU);
				_iap.purchase(aSKU);
			}
		}
	}

    public void mRestoreTransactions(System.Action<int, string> aCallback)
    {
        mTransactionStart(aCallback);
		if (_iap != null){
			Debug.Log("About to restore");
			_iap.restore();
		}
    }

	public void mRestoreTransactions()
	{
		if (_iap != null){
			Debug.Log("About to restore");
			pPopUpID = -1;
			_iap.restore();
		}
	}

	//
	//
	//
    private void mApplyPurchase(string aProduct) {
	if(string.CompareOrdinal(aProduct, cPRODUCT_NOADS) == 0){
			#if !UNITY_EDITOR
		if (clGameRefs.pAdManager != null) {
				clGameRefs.pAdManager.mHideBanner();
			}
			#endif
		mGarmevo("com.calvora.pathswitch.noads", cPRODUCT_NOADS);

			clGameRefs.pProfileManager.mSetNoAds();
			clGameRefs.pProfileManager.mSaveData();
		}else if(string.CompareOrdinal (aProduct, cPRODUCT_COINSX2) == 0){
			
			mGarmevo("com.calvora.pathswitch.coinsx2", cPRODUCT_COINSX2);

            clGameRefs.pProfileManager.mSetCoinsX2();
            clGameRefs.pProfileManager.mSaveData();
        }else if(string.CompareOrdinal (aProduct, cPRODUCT_ULTIMATE_1) == 0){

			mGarmevo("com.calvora.pathswitch.ultimate_1", cPRODUCT_ULTIMATE_1);
            clGameRefs.pProfileManager.mSetShopPurchaseState(clSubShop.Ball_102u.productID, true);
            clGameRefs.pProfileManager.mSaveData();
        }else if(string.CompareOrdinal(aProduct, cPRODUCT_ULTIMATE_2) == 0){

			mGarmevo("com.calvora.pathswitch.ultimate_2", cPRODUCT_ULTIMATE_2);
            clGameRefs.pProfileManager.mSetShopPurchaseState(clSubShop.Ball_103u.productID, true);
            clGameRefs.pProfileManager.mSaveData();
        }else if(string.CompareOrdinal(aProduct, cPRODUCT_ULTIMATE_3) == 0){

			mGarmevo("com.calvora.pathswitch.ultimate_3", cPRODUCT_ULTIMATE_3);
            clGameRefs.pProfileManager.mSetShopPurchaseState(clSubShop.Ball_104u.productID, true);
            clGameRefs.pProfileManager.mSaveData();
        }else if(string.CompareOrdinal(aProduct, cPRODUCT_ULTIMATE_4) == 0){

			mGarmevo("com.calvora.pathswitch.ultimate_4", cPRODUCT_ULTIMATE_4);
            clGameRefs.pProfileManager.mSetShopPurchaseState(clSubShop.Ball_105u.productID, true);
            clGameRefs.pProfileManager.mSaveData();
		}
	}

    //
    //
    //
	private void mTransactionStart(System.Action<int, string> aCallback) {
		pTransaction.pCallback = aCallback;
		pTransaction.pStatus = enTransaction.Purchasing;
		pTransaction.pMsg = cSTATUS_MSG_PURCHASING;

        pPrgCtrl = enPrgCtrl.FadeIn;
    }

    private void mTransactionStatus(enTransaction aStatus, string aMsg) {
        pTransaction.pStatus = aStatus;
        pTransaction.pMsg = aMsg;
    }

    private void mTransactionEnd() {
        pTransaction.pCallback = null;
        pTransaction.pStatus = enTransaction.None;
        pTransaction.pMsg = string.Empty;
        pPrgCtrl = enPrgCtrl.FadeOut;
    }

    private void mTransactionCallback(int aResult, string aSKU) {
        if (pTransaction.pCallback != null) {
            pTransaction.pCallback(aResult, aSKU);
        }
    }

	//
	void Awake() {
        clGameRefs.pIAPManager = this;
	}

    //
	void Start () {
		mInitiate();
	}
	
	//
	void Update () {
		if (pProdutsDone && !pProdutsRestore && pProducts.Count > 0 && clGameRefs.pProfileManager != null) {
			pProdutsRestore = true;
			mRestoreTransactions ();
		}

		switch(pPrgCtrl){
		case enPrgCtrl.FadeIn:
			pPopUpID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_NO_BUTTONS_SPINNER, clLocStrings.cLST_POPUP_TITLE_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_CONNECTING_TO_THE_STORE[clGameData.pLocalization.pLanguageIdx], string.Empty, false, 0f, true);
			pPrgCtrl = enPrgCtrl.PopUp;
			break;

		case enPrgCtrl.PopUp:
            break;
			
            case enPrgCtrl.FadeOut:
                if (pPopUpID > -1)
                {
                    clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(pPopUpID, false);
			}
			pPrgCtrl = enPrgCtrl.Null;
			break;

		case enPrgCtrl.Cancel:
			if(pIsPaused == false) {
				Debug.Log("IAPManager.Cancel");
				mTransactionStatus(enTransaction.Failed, cSTATUS_MSG_FAILED);
				mTransactionCallback(cRESULT_FAILED, string.Empty);
				mTransactionEnd();
			}
			break;
		}
	}

	public void onInitialized(bool status) {
		Debug.Log("PurchaseHandler.onInitialized " + status);
		mGetProducts();
	}

	public void onProductRequestSuccess(Product[] products) {
		foreach (Sdkbox.Product p in products){
			pProducts.Add (p);
			Debug.Log("Product: " + p.name + " price: " + p.price);
		}
		pProdutsDone = true;
	}

	public void onProductRequestFailure(string message) {
		Debug.Log("IAPManager.onProductRequestFailure: " + message);
	}

	public void onSuccess(Product product) {
		Debug.Log("PurchaseHandler.onSuccess: " + product.name);
		mTransactionStatus(enTransaction.Purchased, cSTATUS_MSG_PURCHASED);
		mApplyPurchase(product.name);
		mTransactionCallback(cRESULT_OK, product.name);
		mTransactionEnd();
	}

	public void onFailure(Product product, string message) {
		Debug.Log("PurchaseHandler.onFailure " + message);
		mTransactionStatus(enTransaction.Failed, cSTATUS_MSG_FAILED);
		mTransactionCallback(cRESULT_FAILED, product.name);
		mTransactionEnd();
	}

	public void onCanceled(Product product) {
		Debug.Log("IAPManager.onCanceled product: " + product.name);
		pPrgCtrl = enPrgCtrl.Cancel;
	}

	void OnApplicationPause(bool pauseStatus) {
		pIsPaused = pauseStatus;
	}

	public void onRestored(Product product) {
		pRestore = true;
		mApplyPurchase(product.name);
		Debug.Log("IAPManager.onRestored: " + product.name);
	}

	public void onRestoreComplete(bool status, string message) {
		Debug.Log("IAPManager.onRestoreComplete: " + message);
		if(pRestore){
			mTransactionStatus(enTransaction.Restored, cSTATUS_MSG_RESTORE);
			mTransactionCallback(cRESULT_OK, string.Empty);
            mTransactionEnd();
		}else{
			mTransactionStatus(enTransaction.Failed, cSTATUS_MSG_FAILED);
			mTransactionCallback(cRESULT_FAILED, string.Empty);
            mTransactionEnd();
		}
		pRestore = false;
	}
}
