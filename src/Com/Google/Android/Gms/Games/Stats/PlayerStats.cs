namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Data container for stats about the current player.
    /// </summary>
    public interface PlayerStats
    {
        /// <summary>
        /// Get the average length we expect each this player's sessions to last (in minutes).
        /// </summary>
        /// <returns>
        /// The with the average session length.
        /// </returns>
        float getAverageSessionLength();

        /// <summary>
        /// Get the churn probability for this player, which is a value between 0 and 1 containing
        /// the probability that the player will not return to the game within 28 days.
        /// Closer to 1 means likely to churn.
        /// </summary>
        /// <returns>
        /// The with the probability of churning.
        /// </returns>
        float getChurnProbability();

        /// <summary>
        /// Get the number of days since the last time this player played the game.
        /// </summary>
        /// <returns>
        /// The number of days since the last time this player played the game,
        /// or -1 if unknown.
        /// </returns>
        int getDaysSinceLastPlayed();

        /// <summary>
        /// Get the number of purchases this player has made.
        /// </summary>
        /// <returns>
        /// The number of purchases this player has made.
        /// </returns>
        int getNumberOfPurchases();

        /// <summary>
        /// Get the number of sessions in which this player has played the game.
        /// </summary>
        /// <returns>
        /// The the number of sessions in which this player has played the game.
        /// </returns>
        int getNumberOfSessions();

        /// <summary>
        /// Get the percentile of player session length for this player relative to this game's
        /// other players. For example, a value of 10.0f for a player means the player's play
        /// session lengths are longer than those of 90% of the game's player's.
        /// The minimum percentile is 0.0f and maximum is 100.0f.
        /// </summary>
        /// <returns>
        /// The percentile of player session length for this player relative
        /// to this game's other players.
        /// </returns>
        float getSessionPercentile();

        /// <summary>
        /// Get the percentile of player spend for this player relative to this game's other
        /// players. For example, a value of 10.0f for a player means the player spends more
        /// than 90% of game players.
        /// The minimum percentile is 0.0f and maximum is 100.0f.
        /// </summary>
        /// <returns>
        /// The percentile of player spend for this player relative to this game's players.
        /// </returns>
        float getSpendPercentile();

        /// <summary>
        /// Get the spend probability for this player, which is a value between 0 and 1 containing
        /// a prediction of whether the player will spend money in the next 7 days.
        /// Closer to 1 means likely to spend.
        /// </summary>
        /// <returns>
        /// The with the probability of this player spending.
        /// </returns>
        float getSpendProbability();
    }
}
