/*
 * Keeps one persistent ad manager that sets up AdMob, optional Facebook Audience Network
 * interstitial and rewarded scripts, and optional Unity Ads in Start, then serves ads through
 * numeric codes or public methods. AdMob interstitials are delayed: OnAdmobIntWait shows a popup
 * and sets PlayerPrefs "isWait" to 1, Update counts down to ShowAdmobInt, and a second countdown
 * hides the popup and resets "isWait" to 0. The fbInterTurn flag is shared state that decides
 * which network ShowSimpleAd tries next. Ads are reloaded after they close, after they show, or
 * after a show attempt fails.
 */
using System.Collections;
using System.Collections.Generic;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AudienceNetwork;

public class asliAdsController : MonoBehaviour
{
	Admob ad;
	public bool testAdmob;
	public string admobAppId;

	public bool isSmartBanner;
	public bool bannerOnTop;
	public bool useBanner;
	public string bannerId;
	public string interstitialId;
	public bool useRVideo;
	public string rVideoId;

	public bool useUAD;
	public string uadID;

	public GameObject popUp_;
	private bool isShowTimer = false;
	private bool isHideTimer = false;

	public bool useFbInter;
	public InterstitialAdScene fbInterads_script;
	public RewardedVideoAdScene fbRewardedVads_script;
	public bool useFbRV;

	bool fbInterTurn = false;


	/// <summary>
	/// The first instance to run Awake is kept across scene loads; any later copy destroys itself
	/// in Awake, so SDK setup and event subscriptions in Start happen only once.
	/// </summary>
	private static asliAdsController instanceRef;


	public GameObject nativefbAd;
	/// <summary>
	/// Holds the single spawned native ad. Unity's null check treats a destroyed object as null, so
	/// once the destroy from hideFbNativeAd completes, showFbNativeAd can spawn a new one.
	/// </summary>
	GameObject ObjFbNative = null;
	 float showTimeLeft = 1.5f;
	 float hideTimeLeft = 0.5f;

	void Awake()
	{
		if (instanceRef == null) {
			instanceRef = this;
			DontDestroyOnLoad (gameObject);
		} else {
			DestroyImmediate (gameObject);
		}
	}


	void OnDestroy(){
	}

	// Use this for initialization
	void Start ()
	{

		ad = Admob.Instance ();
		AdProperties properties = new AdProperties ();
		if(testAdmob)
		{
			properties.isTesting = true;
		}
		else{
			properties.isTesting = false;

		}


		if (useBanner) {
			ad.bannerEventHandler += onBannerEvent;
		}

		// Always subscribed, because onInterstitialEvent reloads the AdMob interstitial after each
		// close.
		ad.interstitialEventHandler += onInterstitialEvent;


		if (useRVideo)
			ad.rewardedVideoEventHandler += onRewardedVideoEvent;
		

		ad.initSDK (admobAppId, properties);


		ad.loadInterstitial (interstitialId);

		if (useBanner) {
			showAdmobBanner ();
		}
		if (useRVideo) {
			ad.loadRewardedVideo (rVideoId);
		}



		if (useFbInter) {
			LoadFbInterstitial ();
		}

		if (useFbRV) {
			LoadFbRewardedVideo ();
		}
		if (useUAD) {
			Advertisement.Initialize (uadID);
		}
		// PlayerPrefs persist between sessions, so a 1 left by a wait that was cut short would
		// otherwise remain set at launch.
		PlayerPrefs.SetInt ("isWait", 0);



	}


	/// <summary>
	/// Codes 1 to 6 map to interstitial rotation, show or hide native, rewarded, and hide or show
	/// banner. Any other value does nothing.
	/// </summary>
	void AdsCallReceive(int adsType){

		Debug.Log (adsType+"tttt");

		if (adsType == 1) {
			ShowSimpleAd ();
		} else if (adsType == 2) {
			showFbNativeAd ();
		} else if (adsType == 3) {
			hideFbNativeAd ();
		} else if (adsType == 4) {
			ShowRewardedAd ();
		}
		else if (adsType == 5) {
			HideAdmobbanner ();
		}
		else if (adsType == 6) {
			showAdmobBanner ();
		}


	}


	/// <summary>
	/// fbInterTurn alternates networks: when true, Facebook is tried first and it is set to false;
	/// otherwise AdMob, then Unity Ads, is tried and it is set to true.
	/// </summary>
	void ShowSimpleAd(){
		// Trace from false: a ready AdMob interstitial is shown and the flag becomes true. On the
		// next call Facebook is shown if loaded, and the flag becomes false. If Facebook is not
		// loaded while the flag is true, the AdMob branch is skipped because it needs the flag
		// false, so Unity Ads is tried instead.
		if (useFbInter && fbInterads_script.isLoaded && fbInterTurn) {
			fbInterTurn = false;
			ShowFbInterstitial ();
		} else {
			if (ad.isInterstitialReady () && !fbInterTurn) {
				fbInterTurn = true;
				OnAdmobIntWait ();
				if (useFbInter) {
					LoadFbInterstitial ();
				}

			} else {
				if (Advertisement.IsReady ()) {
					if (useFbInter) {
						LoadFbInterstitial ();
					}
					ad.loadInterstitial (interstitialId);
					Advertisement.Show ();
					fbInterTurn = true;

				} else {
					fbInterTurn = true;
					if (useFbInter) {
						LoadFbInterstitial ();
					}
					ad.loadInterstitial (interstitialId);
				}
			}
		}

	}

	void Update(){

		if (isShowTimer) {
			// The check runs before the decrement, so the action fires on the first frame after
			// time drops below 0.02. Unscaled time lets the countdown run while Time.timeScale is
			// 0.
			if (showTimeLeft < 0.02f) {
				isShowTimer = false;
				ShowAdmobInt ();
			}
			showTimeLeft -= Time.unscaledDeltaTime;
		}
		if (isHideTimer) {
			if (hideTimeLeft < 0.02f) {
				isHideTimer = false;
				OffAdmobIntWait ();
			}
			hideTimeLeft -= Time.unscaledDeltaTime;
		}

	}

	void OnAdmobIntWait(){
		PlayerPrefs.SetInt ("isWait", 1);
		popUp_.SetActive (true);
		// Gives the popup two seconds on screen before the interstitial is requested.
		showTimeLeft = 2.0f;
		isShowTimer = true;
	}


	void ShowAdmobInt(){

		ad.showInterstitial ();
		hideTimeLeft = 0.5f;
		// Half a second after the show call, Update calls OffAdmobIntWait.
		isHideTimer = true;
	}


	void OffAdmobIntWait(){
		// Clearing both flags also cancels a show that is still pending.
		isShowTimer = false;
		isHideTimer = false;
		Debug.Log ("adsssssssssssss...44444");
		PlayerPrefs.SetInt ("isWait", 0);
		popUp_.SetActive (false);
	}




	void LoadFbInterstitial(){
		fbInterads_script.LoadInterstitial ();
	}
	void LoadFbRewardedVideo(){
		fbRewardedVads_script.LoadRewardedVideo ();
	}


	public void ShowFbInterstitial(){
		Debug.Log ("fb intertitial.... " + fbInterads_script.isLoaded);
		if (useFbInter && fbInterads_script.isLoaded) {
			fbInterads_script.ShowInterstitial ();
			// Two seconds later, TimerLoadFbAds reloads the type that was shown: 1 is the
			// interstitial, 2 is the rewarded video.
			StartCoroutine (TimerLoadFbAds(1));
		} else {
			LoadFbInterstitial ();
		}

	}
	public void ShowFbRewardedVideo(){
		Debug.Log ("fb rewarded.... " + fbRewardedVads_script.isLoaded);
		if (useFbRV && fbRewardedVads_script.isLoaded) {
			fbRewardedVads_script.ShowRewardedVideo ();
			StartCoroutine (TimerLoadFbAds (2));
		} else {
			LoadFbRewardedVideo ();
		}
	}

	public void showUAD(){
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
	}

	public void AdmobInterstital(){
		if (ad.isInterstitialReady ()) {
			OnAdmobIntWait ();
		} else {
			Debug.Log ("No Admob Inter");
			ad.loadInterstitial (interstitialId);
		}
	}
	/// <summary>
	/// Tries Facebook rewarded, then AdMob rewarded, then a Facebook interstitial while requesting
	/// a new AdMob rewarded video. If none is ready, it only logs.
	/// </summary>
	public void ShowRewardedAd(){

		if (useFbRV && fbRewardedVads_script.isLoaded) {
			fbRewardedVads_script.ShowRewardedVideo ();
		} else if (ad.isRewardedVideoReady ()) {
			ad.showRewardedVideo ();
			Debug.Log ("Admob Rewarded Chal Gai");
		} else if (useFbInter && fbInterads_script.isLoaded) {
			ad.loadRewardedVideo (rVideoId);
			fbInterads_script.ShowInterstitial ();
			Debug.Log ("Fb iter Ad Chal Gya");
		} else {
			Debug.Log ("Koi Ishtehaar Nai hy");
		}
	}

	IEnumerator TimerLoadFbAds(int val){
		yield return new WaitForSeconds (2.0f);
		if (val == 2) {
			fbRewardedVads_script.LoadRewardedVideo ();
		}
		if (val == 1) {
			fbInterads_script.LoadInterstitial ();
		}
	}


	public void ShowAdmobRwdVideo(){
		if (ad.isRewardedVideoReady ()) {
			ad.showRewardedVideo ();
		} else {
			ad.loadRewardedVideo (rVideoId);
		}
	}
	public void showAdmobBanner(){
		// Each of the four size and position combinations uses the name "defaultBanner", which
		// HideAdmobbanner removes.
		if (isSmartBanner) {
			if (bannerOnTop) {
				ad.showBannerRelative (bannerId, AdSize.SMART_BANNER, AdPosition.TOP_CENTER, 0, "defaultBanner");
			} else {
				ad.showBannerRelative (bannerId, AdSize.SMART_BANNER, AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
			}
		} else {
			if (bannerOnTop) {
				ad.showBannerRelative (bannerId, AdSize.BANNER, AdPosition.TOP_CENTER, 0, "defaultBanner");
			} else {
				ad.showBannerRelative (bannerId, AdSize.BANNER, AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
			}
		}


	}

	public void HideAdmobbanner(){
		ad.removeBanner("defaultBanner");
	}
		

	private void onInterstitialEvent (string eventName, string msg){
		Debug.Log ("handler onAdmobEvent---" + eventName + "   " + msg);
		if (eventName == AdmobEvent.onAdClosed) {
			ad.loadInterstitial (interstitialId);
		}
	}

	private void onBannerEvent (string eventName, string msg){
		Debug.Log ("handler onAdmobBannerEvent---" + eventName + "   " + msg);
	}
	private void onRewardedVideoEvent (string eventName, string msg){
		Debug.Log ("handler onRewardedVideoEvent---" + eventName + "  rewarded: " + msg);
		// Only AdMob rewarded events reach this handler. Each completion adds 1000 to the "rokra"
		// integer, starting from 0 if it is unset.
		if (eventName == AdmobEvent.onRewardedVideoCompleted) {
			PlayerPrefs.SetInt ("rokra", PlayerPrefs.GetInt ("rokra", 0) + 1000);

		}

	}
	public static event OnCoinPurchaseEvent OnCoinPurchaseCall;
	public delegate void OnCoinPurchaseEvent (long coins);


	public void showFbNativeAd(){
		if (ObjFbNative != null) {
			return;
		}
		ObjFbNative = Instantiate (nativefbAd, nativefbAd.transform.position, Quaternion.identity);
	}

	public void hideFbNativeAd(){
		if (ObjFbNative != null) {
			Destroy (ObjFbNative);
		}
	}
	public void ChangeScene(int val){
		// Loads the scene by build index. This object survives the load because of
		// DontDestroyOnLoad.
		SceneManager.LoadScene (val);
	}
}
