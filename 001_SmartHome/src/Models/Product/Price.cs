using Newtonsoft.Json;

namespace SmartHome.Models.Product
{
    /// <summary>
    /// Amounts in euro. Discount comes from the local product XML and is serialized, so it
    /// survives the JSON hop to the order confirmation.
    /// </summary>
    public class Price
    {
        #region Properties

        [JsonProperty("priceIncTax")]
        public double PriceIncTax { get; set; }

        [JsonProperty("discount")]
        public double Discount { get; set; }

        #endregion
    }
}
