using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The jobs of asliAdsController, through the scene that the example makes; they share the engine's
// static state, so they run one at a time.
public class JobTests : IDisposable
{
	StringWriter console = new StringWriter ();
	asliAdsController ads;

	public JobTests ()
	{
		Console.SetOut (console);
		Advertisement.isInitialized = false;
	}

	public void Dispose () => UnityEngine.Object.Destroy (ads.gameObject);

	void Load (params string[] args) => ads = Scene.Load (args);

	// Sends a message as a game script would, then plays that many seconds of frames.
	void Send (string message, object value = null, float seconds = 3)
	{
		ads.gameObject.SendMessage (message, value);
		for (int frame = 0; frame < seconds * 60; frame++) {
			GameObject.PlayFrame (1 / 60f);
		}
	}

	string Seen () => console.ToString ();

	[Fact]
	public void StartUpStartsAdmobAndLoadsEveryAdThatIsOn ()
	{
		PlayerPrefs.SetInt ("isWait", 1);
		Load ("useUAD=true", "uadID=uad");
		Assert.Contains ("AdMob started: admob-app (test ads)", Seen ());
		Assert.Contains ("Unity Ads started: uad", Seen ());
		Assert.Contains ("AdMob banner defaultBanner shown", Seen ());
		Assert.Equal (0, PlayerPrefs.GetInt ("isWait", 1));
		Assert.True (ads.fbInterads_script.isLoaded && ads.fbRewardedVads_script.isLoaded);
		Send ("AdmobInterstital");
		Send ("ShowAdmobRwdVideo");
		Assert.Contains ("AdMob interstitial shown by admob-interstitial", Seen ());
		Assert.Contains ("AdMob rewarded video shown by admob-rewarded", Seen ());
	}

	[Fact]
	public void ShowUADShowsAUnityAdOnceStarted ()
	{
		Load ("useUAD=true", "uadID=uad");
		Send ("showUAD");
		Assert.Contains ("Unity ad shown", Seen ());
	}
}
