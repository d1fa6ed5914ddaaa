// Stand-in for the AdMob plugin: ads load at once, a shown interstitial is closed at once
// and a shown rewarded video is watched to the end.
using UnityEngine;

namespace admob
{
	public class AdProperties
	{
		public bool isTesting;
	}

	public enum AdSize { BANNER, SMART_BANNER }
	public enum AdPosition { TOP_CENTER, BOTTOM_CENTER }

	public static class AdmobEvent
	{
		public const string onAdClosed = "onAdClosed";
		public const string onRewardedVideoCompleted = "onRewardedVideoCompleted";
	}

	public class Admob
	{
		public event System.Action<string, string> bannerEventHandler, interstitialEventHandler, rewardedVideoEventHandler;
		string interstitial, rewardedVideo;

		// Each caller gets its own, so no handler outlives its controller.
		public static Admob Instance () => new Admob ();
		public void initSDK (string appId, AdProperties properties) => Debug.Log ("AdMob started: " + appId + (properties.isTesting ? " (test ads)" : ""));
		public void loadInterstitial (string adUnitId) => interstitial = adUnitId;
		public bool isInterstitialReady () => interstitial != null;

		public void showInterstitial ()
		{
			if (Show ("interstitial", ref interstitial)) {
				interstitialEventHandler?.Invoke (AdmobEvent.onAdClosed, "");
			}
		}

		public void loadRewardedVideo (string adUnitId) => rewardedVideo = adUnitId;
		public bool isRewardedVideoReady () => rewardedVideo != null;

		public void showRewardedVideo ()
		{
			if (Show ("rewarded video", ref rewardedVideo)) {
				rewardedVideoEventHandler?.Invoke (AdmobEvent.onRewardedVideoCompleted, "");
			}
		}

		static bool Show (string kind, ref string adUnitId)
		{
			if (adUnitId == null) {
				return false;
			}
			Debug.Log ("AdMob " + kind + " shown by " + adUnitId);
			adUnitId = null;
			return true;
		}

		/// <summary>
		/// marginY is ignored in this stub, whereas the plugin uses it to offset the banner from
		/// its anchored position.
		/// </summary>
		public void showBannerRelative (string adUnitId, AdSize size, AdPosition position, int marginY, string name) => Debug.Log ("AdMob banner " + name + " shown: " + size + " at " + position + " by " + adUnitId);
		public void removeBanner (string name) => Debug.Log ("AdMob banner " + name + " removed");
	}
}
