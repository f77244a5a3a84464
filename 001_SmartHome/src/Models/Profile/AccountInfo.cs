namespace SmartHome.Models.Profile
{
    /// <summary>
    /// Login credentials, kept in the account store as JSON under this type's full name.
    /// </summary>
    public class AccountInfo
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
