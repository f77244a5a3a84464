/*
 * A single shipping method, value 0, so the default value is Default.
 */
namespace SmartHome.Common.Enums
{
    public enum ShippingMethod
    {
        Default,
    }
}
