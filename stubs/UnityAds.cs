// Stand-in for Unity Ads: an ad is ready once the service is started.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized;

		public static void Initialize (string gameId)
		{
			isInitialized = true;
			Debug.Log ("Unity Ads started: " + gameId);
		}

		public static bool IsReady () => isInitialized;

		public static void Show () => Debug.Log ("Unity ad shown");
	}
}
