// Stand-in for the types of Google Play services and the Google Mobile Ads SDK that the game's
// API files name. Those services are not rebuilt here, and the game calls none of their members.
namespace Com.Google.Android.Gms.Common.Api {
	public class Status { }

	public class PendingResult<R> { }

	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats {
	public class Stats_LoadPlayerStatsResultObject { }
}

namespace GoogleMobileAds.Api {
	public enum PurchaseResolutionType { }
}
