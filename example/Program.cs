// The program's start, in the engine's place: sends each input line to the controller as a message.
using System;
using AudienceNetwork;
using UnityEngine;

var game = Scene.Load (args).gameObject;
for (string line; (line = Console.ReadLine ()) != null;) {
	var words = line.Split (' ');
	game.SendMessage (words[0], words.Length > 1 ? int.Parse (words[1]) : null);
	for (int frame = 0; frame < 180; frame++) {
		GameObject.PlayFrame (1 / 60f);
	}
	Console.WriteLine ("rokra " + PlayerPrefs.GetInt ("rokra", 0) + ", isWait " + PlayerPrefs.GetInt ("isWait", 0));
}

public static class Scene
{
	// The scene: every network but Unity Ads on; a name=value argument sets a public field instead.
	public static asliAdsController Load (params string[] args)
	{
		var game = new GameObject ("asliAdsController");
		var ads = game.AddComponent<asliAdsController> ();
		ads.testAdmob = ads.useBanner = ads.useRVideo = ads.useFbInter = ads.useFbRV = true;
		ads.admobAppId = "admob-app";
		ads.bannerId = "admob-banner";
		ads.interstitialId = "admob-interstitial";
		ads.rVideoId = "admob-rewarded";
		UnityEngine.Object.DontDestroyOnLoad (ads.popUp_ = new GameObject ("popUp_"));
		UnityEngine.Object.DontDestroyOnLoad (ads.nativefbAd = new GameObject ("nativefbAd"));
		ads.nativefbAd.transform.position.y = -3;
		ads.fbInterads_script = game.AddComponent<InterstitialAdScene> ();
		ads.fbRewardedVads_script = game.AddComponent<RewardedVideoAdScene> ();
		foreach (var arg in args) {
			var field = typeof (asliAdsController).GetField (arg.Split ('=')[0]);
			field.SetValue (ads, Convert.ChangeType (arg.Split ('=')[1], field.FieldType));
		}
		game.SendMessage ("Awake");
		game.SendMessage ("Start");
		return ads;
	}
}
