namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a type that processes default in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        // Processes a default in-app purchase.
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        // Determines if a purchase request is a valid request.
        bool IsValidPurchase(string sku);

        // Gets the Android-only public key used for validating the purchase
        // signature. This value can still be provided when not on the
        // Android platform, but will be ignored.
        string AndroidPublicKey { get; }
    }
}
