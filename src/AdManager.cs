/*
 * Wraps the admob plugin in one object that persists across scenes. Awake initialises the plugin
 * with the banner and non-reward IDs and preloads both an interstitial and a rewarded video.
 * ShowVideo plays whichever ad is ready, and the two event handlers grant arrow bundles when an ad
 * finishes. Each grant raises SaveSystem's bundle count, refreshes the arrow text and closes the
 * refill menu. When a GameManager is present, the grant also resets the level state.
 */
using admob;
using UnityEngine;

public class AdManager : MonoBehaviour {

	public static AdManager s;

	public string bannerID_Android;
	public string videoID_Android;
	public string nonRewardVideoID_Android;
	public GameObject noAds;

	public void Start(){
		// Reward handlers are attached here and detached in OnDestroy, so bundles are granted only while this object exists.
		Admob.Instance ().interstitialEventHandler += OnInterstitialEvent;
		Admob.Instance ().rewardedVideoEventHandler +=  AdManager_rewardedVideoEventHandler;
	}

	void OnDestroy(){
		Admob.Instance ().interstitialEventHandler -= OnInterstitialEvent;
		Admob.Instance ().rewardedVideoEventHandler -=  AdManager_rewardedVideoEventHandler;
	}

	void Awake(){
		if (s == null) {
			s = this;
		} else {
			// A scene loaded again brings a second AdManager; the one kept across loads stays.
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (s.gameObject);

		Admob.Instance ().initAdmob (bannerID_Android, nonRewardVideoID_Android);

		RequestInterstitial ();

		RequestRewardVideo ();

	}

	void Update(){
	}

	public void RemoveBanners(){
		Admob.Instance ().removeBanner ("defaultBanner");
	}

	public void RequestRewardVideo(){
		Admob.Instance ().loadRewardedVideo (videoID_Android);
	}

	/// <summary>
	/// Prefers the rewarded video, then the interstitial, and requests a replacement for whichever
	/// one was just shown. If neither is loaded, a player holding 1 or fewer bundles gets 2 without
	/// watching an ad, so 0 becomes 2 while 3 stays 3.
	/// </summary>
	public void ShowVideo(){
		if (Admob.Instance ().isRewardedVideoReady()) {
			Admob.Instance ().showRewardedVideo ();
			RequestRewardVideo ();
			return;
		}
		if (Admob.Instance ().isInterstitialReady ()) {
			Admob.Instance ().showInterstitial ();
			RequestInterstitial ();
			return;
		}

		if (SaveSystem.s.GetBundles () <= 1) {
			SaveSystem.s.IncreaseBundles (2);
			ArrowsLeftTextGUI.s.UpdateInGameBundlesOfArrows ();
			BuyRefillMenu.s.gameObject.SetActive (false);
			if (GameManager.s != null) {
				GameManager.s.onResetMeta ();
				FireButton.s.gameObject.SetActive (true);
			}
		} 
		ArrowsLeftTextGUI.s.UpdateInGameBundlesOfArrows ();
	}

	void OnInterstitialEvent(string eventName,string msg)
	{
		Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);

		// Closing an interstitial gives 3 bundles. The build phase and fire button come back only
		// when ArrowCountDisplay reports a new arrow.
		if (eventName == AdmobEvent.onAdClosed) {
			SaveSystem.s.IncreaseBundles (3);
			ArrowsLeftTextGUI.s.UpdateInGameBundlesOfArrows ();
			BuyRefillMenu.s.gameObject.SetActive (false);
			if (GameManager.s != null) {
				GameManager.s.onResetMeta ();
				if (ArrowCountDisplay.s.IsNewArrow ()) {
					GameManager.s.onBuildPhase ();
					FireButton.s.gameObject.SetActive (true);
				}
			} 

		}
	}

	void AdManager_rewardedVideoEventHandler (string eventName, string msg)
	{
		// Only a completed reward pays out, and it gives 5 bundles against the 3 for an
		// interstitial.
		if (eventName == AdmobEvent.onRewarded) {
			SaveSystem.s.IncreaseBundles (5);
			ArrowsLeftTextGUI.s.UpdateInGameBundlesOfArrows ();
			BuyRefillMenu.s.gameObject.SetActive (false);
			if (GameManager.s != null) {
				GameManager.s.onResetMeta ();
				GameManager.s.onBuildPhase ();
				FireButton.s.gameObject.SetActive (true);
			} 
		}
	}




	/// <summary>
	/// The "defaultBanner" name is the key RemoveBanners uses to take this banner down.
	/// </summary>
	public void ShowBanner(){
		Admob.Instance ().showBannerRelative (AdSize.SmartBanner, AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
	}

	private void RequestInterstitial(){
		Admob.Instance ().loadInterstitial ();
	}
}
