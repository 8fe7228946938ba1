namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// The callback interface for results.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// Called with the result once the pending operation completes.
        /// </summary>
        void onResult(R arg_Result_1);
    }
}
