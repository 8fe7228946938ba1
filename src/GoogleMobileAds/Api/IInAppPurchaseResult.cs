namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The result of a completed in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The product Id (or SKU) of the completed in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Finish the purchase and remove it from the local purchase cache.
        /// </summary>
        void FinishPurchase();
    }
}
