// Stand-in for the Audience Network SDK's scene scripts: a load fills at once, a show uses the ad up.
using UnityEngine;

namespace AudienceNetwork
{
	public class InterstitialAdScene : MonoBehaviour
	{
		public bool isLoaded;
		public void LoadInterstitial () => isLoaded = true;
		public void ShowInterstitial ()
		{
			Debug.Log ("Audience Network interstitial shown");
			isLoaded = false;
		}
	}

	public class RewardedVideoAdScene : MonoBehaviour
	{
		public bool isLoaded;
		public void LoadRewardedVideo () => isLoaded = true;
		public void ShowRewardedVideo ()
		{
			Debug.Log ("Audience Network rewarded video shown");
			isLoaded = false;
		}
	}
}
