namespace SmartHome.Resources
{
    /// <summary>
    /// Namespace key for the view-model texts.
    /// </summary>
    public static class Resources
    {
        public const string ViewModelResources = "ViewModelResources";
    }
}
