namespace SmartHome.Common.Enums
{
    /// <summary>
    /// Product ids of the smart-home products beside Insight (DeltaProduct.ProductId).
    /// </summary>
    public enum SmartHomeProductType
    {
        Modem = 1002
    }
}
