/*
 * Each test builds the example scene with Scene.Load, sends messages to the controller as a game
 * script would, and steps 60-frames-per-second frames so its coroutines run. It then checks the
 * captured console text or the controller's fields. PlayerPrefs, the object list and the coroutine
 * list are static and outlive a test. The constructor resets the console and the Unity Ads flag,
 * and Dispose destroys the test's controller so it stops getting Update and its pending coroutines
 * are dropped.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The jobs, through the example's scene; one class, so they run one at a time.
public class JobTests : IDisposable
{
	/// <summary>
	/// Matches the network and kind in each "shown" log line, such as "AdMob interstitial",
	/// "Network rewarded" from "Audience Network rewarded video shown", or "Unity ad" from "Unity
	/// ad shown".
	/// </summary>
	const string Ads = "(AdMob|Network|Unity) (interstitial|rewarded|ad)";
	StringWriter console = new StringWriter ();
	asliAdsController ads;

	public JobTests ()
	{
		// Debug.Log writes to Console, so from here on everything the scene logs in this test
		// lands in this writer.
		Console.SetOut (console);
		// The stub's Unity Ads flag is static, so without this a test that started Unity Ads would
		// make ads ready in the next one.
		Advertisement.isInitialized = false;
	}

	public void Dispose () => UnityEngine.Object.Destroy (ads.gameObject);

	void Load (params string[] args) => ads = Scene.Load (args);

	// Sends a message as a game script would, then plays that many seconds of frames.
	void Send (string message, object value = null, float seconds = 3)
	{
		ads.gameObject.SendMessage (message, value);
		Play (seconds);
	}

	void Play (float seconds)
	{
		// Three seconds gives 180 frames of 1/60 s each.
		for (int frame = 0; frame < seconds * 60; frame++) {
			GameObject.PlayFrame (1 / 60f);
		}
	}

	string Seen () => console.ToString ();

	/// <summary>
	/// Joins every match in log order with ", ", so Seen(Ads) lists the ads in the order they were
	/// shown.
	/// </summary>
	string Seen (string pattern) => string.Join (", ", Regex.Matches (Seen (), pattern).Select (m => m.Value));

	[Fact]
	public void OnlyTheFirstControllerLivesAndStarts ()
	{
		Load ();
		var first = ads;
		Load ();
		// A destroyed object compares equal to null, yet its fields still read normally, so this
		// checks that the second controller was destroyed and did not load an Audience Network
		// interstitial.
		Assert.True (ads == null && !ads.fbInterads_script.isLoaded);
		// Puts the live controller back so Dispose destroys it.
		ads = first;
	}

	[Fact]
	public void StartUpStartsAdmobAndLoadsEveryAdThatIsOn ()
	{
		// Set beforehand so the assertion below shows that start-up resets it to 0.
		PlayerPrefs.SetInt ("isWait", 1);
		Load ("useUAD=true", "uadID=uad");
		Assert.Contains ("AdMob started: admob-app (test ads)", Seen ());
		Assert.Contains ("Unity Ads started: uad", Seen ());
		Assert.Contains ("AdMob banner defaultBanner shown", Seen ());
		Assert.Equal (0, PlayerPrefs.GetInt ("isWait", 1));
		Assert.True (ads.fbInterads_script.isLoaded && ads.fbRewardedVads_script.isLoaded);
		Send ("AdmobInterstital");
		Send ("ShowAdmobRwdVideo");
		Assert.Equal ("AdMob interstitial, AdMob rewarded", Seen (Ads));
	}

	[Theory]
	[InlineData (1, "popUp_ shown")]
	[InlineData (4, "Audience Network rewarded video shown")]
	[InlineData (7, "")]
	public void AdsCallReceiveRoutesEachCode (int code, string seen)
	{
		Load ();
		console.GetStringBuilder ().Clear ();
		Send ("AdsCallReceive", code);
		// Compares only the second console line written after the message.
		Assert.Equal (seen, Seen ().Split ('\n')[1]);
	}

	[Fact]
	public void InterstitialsAlternateThenUnityAdsThenOnlyNewLoads ()
	{
		Load ("useUAD=true");
		Send ("AdsCallReceive", 1);
		Send ("AdsCallReceive", 1);
		Send ("AdsCallReceive", 1);
		// After AdMob, Network, AdMob, the Network interstitial is made unavailable, so the fourth
		// request shows the Unity ad.
		ads.fbInterads_script.isLoaded = false;
		Send ("AdsCallReceive", 1);
		// With neither fallback ready, the fifth request shows nothing but loads the Network
		// interstitial again, as asserted below.
		Advertisement.isInitialized = ads.fbInterads_script.isLoaded = false;
		Send ("AdsCallReceive", 1);
		Assert.Equal ("AdMob interstitial, Network interstitial, AdMob interstitial, Unity ad", Seen (Ads));
		Assert.True (ads.fbInterads_script.isLoaded);
	}

	[Fact]
	public void AdmobInterstitialWaitsTwoSecondsBehindTheOverlay ()
	{
		Load ();
		// At 1.9 s the overlay is up and isWait is 1, but the ad is not yet shown. By 2.1 s it is,
		// and by 2.6 s the overlay and isWait are cleared.
		Send ("AdmobInterstital", null, 1.9f);
		Assert.True (ads.popUp_.activeSelf && PlayerPrefs.GetInt ("isWait", 0) == 1);
		Assert.Equal ("", Seen (Ads));
		Play (0.2f);
		Assert.Equal ("AdMob interstitial", Seen (Ads));
		Assert.True (ads.popUp_.activeSelf && PlayerPrefs.GetInt ("isWait", 0) == 1);
		Play (0.5f);
		Assert.False (ads.popUp_.activeSelf || PlayerPrefs.GetInt ("isWait", 1) == 1);
		Send ("AdmobInterstital");
		Assert.Equal ("AdMob interstitial, AdMob interstitial", Seen (Ads));
	}

	[Theory]
	[InlineData ("ShowFbInterstitial", "Network interstitial")]
	[InlineData ("ShowFbRewardedVideo", "Network rewarded")]
	public void FbAdIsShownAndLoadedAgainTwoSecondsLaterOrElseLoaded (string message, string shown)
	{
		Load ();
		Send (message, null, 1.9f);
		// The ad just shown is used up, and it is not yet loaded again before two seconds.
		Assert.False (ads.fbInterads_script.isLoaded && ads.fbRewardedVads_script.isLoaded);
		Play (0.1f);
		Assert.True (ads.fbInterads_script.isLoaded && ads.fbRewardedVads_script.isLoaded);
		// With both unloaded, the first send only loads, and the second shows, so two ads are
		// shown in all.
		ads.fbInterads_script.isLoaded = ads.fbRewardedVads_script.isLoaded = false;
		Send (message);
		Send (message);
		Assert.Equal (shown + ", " + shown, Seen (Ads));
	}

	[Fact]
	public void RewardedAdFallsBackFromFbToAdmobToFbInterstitial ()
	{
		Load ();
		for (int i = 0; i < 5; i++) {
			Send ("AdsCallReceive", 4);
		}
		// Five requests give four ads, so one of them finds nothing to show and logs the message
		// checked next.
		Assert.Equal ("Network rewarded, AdMob rewarded, Network interstitial, AdMob rewarded", Seen (Ads));
		Assert.Contains ("Koi Ishtehaar Nai hy", Seen ());
	}

	[Fact]
	public void EachFinishedAdmobVideoAddsAThousandCoins ()
	{
		PlayerPrefs.SetInt ("rokra", 250);
		Load ();
		Send ("ShowAdmobRwdVideo");
		Send ("ShowAdmobRwdVideo");
		Send ("ShowAdmobRwdVideo");
		Assert.Equal ("AdMob rewarded, AdMob rewarded", Seen (Ads));
		// Two of the three requests show a video: 250 + 2 × 1000 = 2250.
		Assert.Equal (2250, PlayerPrefs.GetInt ("rokra", 0));
	}

	[Theory]
	[InlineData (false, false, "BANNER at BOTTOM_CENTER")]
	[InlineData (false, true, "BANNER at TOP_CENTER")]
	[InlineData (true, false, "SMART_BANNER at BOTTOM_CENTER")]
	[InlineData (true, true, "SMART_BANNER at TOP_CENTER")]
	public void BannerIsPlacedAndRemovedByName (bool smart, bool top, string placed)
	{
		// useBanner=false keeps start-up from placing a banner, so the only banner lines come from
		// codes 6 and 5.
		Load ("useBanner=false", "isSmartBanner=" + smart, "bannerOnTop=" + top);
		Send ("AdsCallReceive", 6);
		Send ("AdsCallReceive", 5);
		Assert.Equal ("shown: " + placed + " by admob-banner, removed", Seen ("(?<=defaultBanner ).*"));
	}

	[Fact]
	public void NativeAdIsShownOnceAndCanBeShownAgainOnceHidden ()
	{
		Load ();
		Send ("AdsCallReceive", 2);
		Send ("AdsCallReceive", 2);
		Send ("AdsCallReceive", 3);
		Send ("AdsCallReceive", 2);
		// The second code 2 does nothing while the ad is up. Code 3 destroys it, and the next code
		// 2 places a new one at nativefbAd's y of -3 from Scene.Load.
		Assert.Equal ("placed at (0, -3, 0), destroyed, placed at (0, -3, 0)", Seen (@"(?<=nativefbAd\(Clone\) ).*"));
	}

	[Fact]
	public void ShowUADShowsAUnityAdOnceStarted ()
	{
		Load ("useUAD=true", "uadID=uad");
		Send ("showUAD");
		Assert.Contains ("Unity ad shown", Seen ());
	}

	[Fact]
	public void ChangeSceneLoadsTheSceneAndTheControllerStays ()
	{
		Load ();
		Send ("ChangeScene", 2);
		Assert.Contains ("Scene 2 loaded", Seen ());
		// LoadScene destroys every object not marked by DontDestroyOnLoad, and Scene.Load does not
		// mark the controller, so this passes only if the controller marks its own object.
		Assert.False (ads == null);
	}
}
