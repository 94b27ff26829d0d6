namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a banner ad's position on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// The bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// The top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// The bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// The center of the screen.
        /// </summary>
        Center,
    }
}
