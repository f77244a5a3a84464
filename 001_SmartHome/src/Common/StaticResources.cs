namespace SmartHome.Common
{
    /// <summary>
    /// Namespace key for the general texts.
    /// </summary>
    public static class StaticResources
    {
        public const string GeneralResourceName = "General";
    }
}
