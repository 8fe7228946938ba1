namespace Com.Google.Android.Gms.Games.Stats
{
	using Com.Google.Android.Gms.Common.Api;

    // Output type: RESULT_OBJECT_TYPE
    /// <summary>
    /// Result delivered via a callback method when a call to
    /// <see cref="Stats.loadPlayerStats(GoogleApiClient, bool)"/> completes.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        /// <summary>
        /// Get the <see cref="PlayerStats"/> object.
        /// </summary>
        /// <returns>
        /// The player stats.
        /// <para>
        /// NOTE: if the call fails, this is null.
        /// </para>
        /// </returns>
        PlayerStats getPlayerStats();
    }
}
