/*
 * String keys for product text and status names. The three Products fields drop their prefix in
 * the value, so ProductsObledexInternet holds ObledexInternet.
 */
namespace SmartHome.Common
{
    public static class ProductConstants
    {
        public const string
            Product = "Product",
            NotSignedInStatus = "NotSignedInStatus",
            ActivatedStatus = "ActivatedStatus",
            NotActivatedStatus = "NotActivatedStatus",
            PhilipsHueNotSignedInStatus = "PhilipsHueNotSignedInStatus",
            ProductsObledexInsight = "ObledexInsight",
            ProductsObledexInternet = "ObledexInternet",
            ProductsPhilipsHue = "PhilipsHue";
    }
}
