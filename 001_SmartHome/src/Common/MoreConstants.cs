/*
 * The GroupInformation field holds the group key string Information.
 */
namespace SmartHome.Common
{
    public static class MoreConstants
    {
        public const string GroupInformation = "Information";
    }
}
