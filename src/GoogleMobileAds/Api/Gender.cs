namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Constants used to indicate the gender of the user.
	/// </summary>
	public enum Gender
	{
		/// <summary>
		/// Unknown is 0, so an unset value means no gender given.
		/// </summary>
		Unknown = 0,
		Male,
		Female
	}
}
