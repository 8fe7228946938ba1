using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A desired position for the ad view on screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Screen position top.
        /// </summary>
        Top,

        /// <summary>
        /// Screen position bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// Screen position top-left.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Screen position top-right.
        /// </summary>
        TopRight,

        /// <summary>
        /// Screen position bottom-left.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Screen position bottom-right.
        /// </summary>
        BottomRight,
    };
}
