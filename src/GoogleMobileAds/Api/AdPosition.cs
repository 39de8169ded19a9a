namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions that an ad view can be placed on the screen automatically.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Preset screen anchors for an ad view. The menu banner uses Top.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
