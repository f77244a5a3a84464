/*
 * String keys naming the connectivity and data services.
 */
namespace SmartHome.Common
{
    public static class ServiceConstants
    {
        public const string
            ConnectivityService = "ConnectivityService",
            DataService = "DataService";
    }
}
