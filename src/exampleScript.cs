using UnityEngine;

/// <summary>
/// Implementing IGSSInAppPurchases lets this object be handed to PurchaseItem so it receives the
/// success and failure callbacks below.
/// </summary>
public class exampleScript :MonoBehaviour ,IGSSInAppPurchases{
	/// <summary>
	/// Set only by PurchaseSuccessful and never reset here.
	/// </summary>
	bool purchaseSuccess = false;

	/// <summary>
	/// Subscribes for the object's lifetime; nothing here unsubscribes.
	/// </summary>
	void Start(){
		
		// ADD onRewardedVideoAdCompleted() as a delegate
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
	}

	// Calling InAppPurchase Function
	public void purchaseIAppItem(){

		// Passing the skuID
		GSSInAppPurchases.PurchaseItem("com.gss.policesniperguard.unlockallguns", this as IGSSInAppPurchases);
	}

	// Show Banner
	public void showBanner(){
		Debug.Log ("Showing Banner.");
		ConsoliGSSUtills.showBanner ();
	}

	// Hide Banner
	public void hideBanner(){
		Debug.Log ("Hiding Banner.");
		ConsoliGSSUtills.hideBanner ();
	}

	// Show Exit Ad
	public void showExitAd(){
		ConsoliGSSUtills.showExitAd ();
		// The screen is logged after the exit ad is requested, under the name "showExitAd".
		ConsoliGSSUtills.logScreen ("showExitAd");
	}

	// Show Rewarded Video
	public void showRewardedVideo(){
		ConsoliGSSUtills.showRewardedVideo ();
	}

	// Show Pause AD
	public void showPauseAd(){
		// The AdTypes value selects which placement is shown; the same call serves pause, gameplay
		// and main menu.
		ConsoliGSSUtills.showAd (AdTypes.PAUSE);
	}
	// Show Gameplay AD
	public void showGamePlayAd(){
		ConsoliGSSUtills.showAd (AdTypes.GAMEPLAY);
	}

	// Show Main menu AD
	public void showMainMenu () {
		ConsoliGSSUtills.showAd (AdTypes.MAINMENU);
	}

	// Logging Events
	public void logEvent(){
		ConsoliGSSUtills.logScreen ("testScene");
	}

	// Send feedback
	public void sendFeedbackEmail(){
		ConsoliGSSUtills.sendFeedbackEmail ();
	}

	// Rate App
	public void rateApp(){
		ConsoliGSSUtills.openRateApp ();
	}

	// Show Achievement
	public void showAcievements(){

	}

	// Show Leaderboard
	public void showLeaderboard(){

	}

	// Show Panel View
	public void showPanelView(){
		ConsoliGSSUtills.showPanelView (PanelViewType.MASTERVIEW);
	}

	// In App Purchase Successful Delegate - Will be fired after purahse do required acitivty here
	public void PurchaseSuccessful(string sku){

		// Grant the purchased item here; this flag alone unlocks nothing.
		purchaseSuccess = true;
		Debug.Log ("Purchase Success with SKU::"+sku);
	}

	//In App Purchase Failed Delegate - Will be fired after purchase failed.
	public void PurchaseFailed(string sku){
		// Failure and cancellation both arrive here, with the SKU that was attempted.
		Debug.Log ("Purchase Cancelled with SKU::"+sku);
	}

	// Rewared Video Shown Delegate - Will be fired after Ad is shown sucessfully.
	public void onRewardedVideoAdCompleted(){
		Debug.Log ("Rewarded Video Ad Shown...User shall be reawarded Here.");
	}

	// Google Game Center Signed Success
	public void signinSuccess(){
		Debug.Log ("Google Game Center SIgned in Success Client.");
	}
	// Google Game Center Signed Fail
	public void signinFail(){
		Debug.Log ("Google Game Center SIgned in FAIL Client.");
	}
}
