/*
 * The application/json media type string as a constant.
 */
namespace SmartHome.Common
{
    public static class MediaConstants
    {
        public const string ApplicationJson = "application/json";
    }
}
