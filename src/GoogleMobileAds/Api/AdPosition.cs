namespace GoogleMobileAds.Api
{
    // AdPosition specifies the position of the ad.
    // 
    // AdPosition is used by AdSize and original API.
    public enum AdPosition
    {
	    /// <summary>
	    /// Indicates an ad placed at the top of the screen.
	    /// </summary>
        Top,

	    /// <summary>
	    /// Indicates an ad placed at the bottom of the screen.
	    /// </summary>
        Bottom,

	    /// <summary>
	    /// The ad is placed in the upper-left corner of the screen. 
	    /// </summary>
        TopLeft,

	    /// <summary>
	    /// The ad is placed in the upper-right corner of the screen. 
	    /// </summary>
        TopRight,

	    /// <summary>
	    /// The ad is placed in the lower-left corner of the screen. 
	    /// </summary>
        BottomLeft,

	    /// <summary>
	    /// The ad is placed in the lower-right corner of the screen. 
	    /// </summary>
        BottomRight,

	    /// <summary>
	    /// The ad is placed in the center of the screen. 
	    /// </summary>
        Center
    }
}
