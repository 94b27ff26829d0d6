namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies the gender of the user for demographic targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The user's gender is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The user is male.
        /// </summary>
        Male,

        /// <summary>
        /// The user is female.
        /// </summary>
        Female,
    }
}
