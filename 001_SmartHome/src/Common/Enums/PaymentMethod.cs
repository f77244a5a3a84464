/*
 * A single payment method, value 0, so default(PaymentMethod) is InternetInvoice.
 */
namespace SmartHome.Common.Enums
{
    public enum PaymentMethod
    {
        InternetInvoice,
    }
}
