/*
 * String keys. Enum is the second argument EnumExtensions passes to GetText when it translates
 * enum values.
 */
namespace SmartHome.Common
{
    public static class EnumConstants
    {
        public const string
            Enum = "Enum",
            UsageUnitOfMeasure = "UsageUnitOfMeasure",
            LoginPlatform = "LoginPlatform",
            PaymentMethod = "PaymentMethod",
            ShippingMethod = "ShippingMethod";
    }
}
