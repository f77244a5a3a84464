namespace SmartHome
{
    /// <summary>
    /// Namespace key for texts shared by the services.
    /// </summary>
    public static class LanguageKeyConstants
    {
        public const string Generic = "Generic";
    }
}
