using SmartHome.Common.Enums;
using SmartHome.Models.Profile;

namespace SmartHome.Messages
{
	public class AccountProfileUpdatedMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		/// <summary>
		/// The platform that the new profile data is retrieved from.
		/// </summary>
		public LoginPlatform Platform { get; set; }

		/// <summary>
		/// The new profile.
		/// </summary>
		public Profile Profile { get; set; }

		/// <summary>
		/// Indicates if all the profile state is valid.
		/// </summary>
		public bool? AllProfilesAreValid { get; set; }

		/// <summary>
		/// AllProfilesAreValid stays null when the validity is not known.
		/// </summary>
		public AccountProfileUpdatedMessage(object sender, LoginPlatform platform, Profile profile, bool? allProfilesAreValid = null)
			: base(sender)
		{
			Platform = platform;
			Profile = profile;
			AllProfilesAreValid = allProfilesAreValid;
		}
	}
}
