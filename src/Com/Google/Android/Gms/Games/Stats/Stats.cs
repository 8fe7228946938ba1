namespace Com.Google.Android.Gms.Games.Stats
{
    using Com.Google.Android.Gms.Common.Api;

    /// <summary>
    /// An interface for interacting with the Google Play games stats.
    /// Use <see cref="Games.Stats"/> to get an instance.
    /// <para>
    /// On player logout (or app shutdown), each user of this service must call
    /// GoogleApiClient.disconnect() to clear this application from the account's
    /// currently signed in apps.
    /// </para>
    /// </summary>
    public interface Stats
    {
        /// <summary>
        /// Get a <see cref="PlayerStats"/> instance which contains a summary of player activity
        /// in a game over time. If forceReload is true, this call will reload the instance
        /// even if one has already been loaded.  The results of this call will be reflected
        /// by <see cref="OnStatsLoadedListener.onStatsLoaded(int, PlayerStats, bool)"/>
        /// registered via
        /// <see cref="Games.Stats.registerStatsUpdateListener(GoogleApiClient, OnStatsLoadedListener)"/>.
        /// </summary>
        /// <param name="apiClient">
        /// </param>
        /// <param name="forceReload">
        /// </param>
        /// <returns>
        /// The API object that will receive the callback containing a
        /// <see cref="PlayerStats"/> object.
        /// </returns>
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }
}
