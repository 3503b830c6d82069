namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the possible values returned from a call in GetGender () to determine a user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Indicates the user's gender was not determined.
        /// </summary>
        Unknown,

        /// <summary>
        /// Indicates the user is male.
        /// </summary>
        Male,

        /// <summary>
        /// Indicates the user is female.
        /// </summary>
        Female
    };
}
