/*
 * One product group, value 0, reachable by three differently cased names.
 */
namespace SmartHome.Common.Enums{
    public enum ProductGroup {
        WiFi,
        Wifi = WiFi,
        wifi = WiFi,
    }
}
