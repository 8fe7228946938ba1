namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a purchase sent via the custom in-app purchase mechanism.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The product ID (SKU) of the purchased item.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Indicates the resolution type of the purchase.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
