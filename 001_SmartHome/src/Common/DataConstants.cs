/*
 * Dotted names of two XML resource files: the tips and the WiFi product group.
 */
namespace SmartHome.Common
{
    public static class DataConstants
    {
        public const string
            TipsResourceFile = "SmartHome.Data.tips.xml",
            ProductGroupWiFiResourceFile = "SmartHome.Data.ProductGroup.wifi.xml";
    }
}
