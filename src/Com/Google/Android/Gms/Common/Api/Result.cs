namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Base class for an object holding the results of a grouped api operation (usually a
    /// call).
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// Returns the <see cref="Status"/> object for this <code>Result</code>.
        /// </summary>
        /// <returns>
        /// The <see cref="Status"/>.
        /// </returns>
        Status getStatus();
    }
}
