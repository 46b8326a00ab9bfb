// Stand-ins for the services the game reports to: the Amazon initializer's monitor log,
// the Heyzap ads service (isPlayingAd false unless set) and the GameAnalytics service.
using UnityEngine;

namespace Amazon {

	public class UnityInitializer {
		public static UnityInitializer Instance = new UnityInitializer();

		public void addToMonitorLog(string text) { Debug.Log("Amazon | " + text); }
	}
}

public static class HeyzapWrapper {
	public static bool isPlayingAd;
}

public static class GameAnalyticsWrapper {
	public static void ResourceEvent(bool gained, string currency, int amount, string itemType, string itemId) {
		Debug.Log("GameAnalytics | " + (gained ? "+" : "-") + amount + " " + currency + " (" + itemType + ", " + itemId + ")");
	}
}
