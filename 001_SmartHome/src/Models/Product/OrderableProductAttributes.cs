using Newtonsoft.Json;

namespace SmartHome.Models.Product
{
    /// <summary>
    /// DiscountText and Price.Discount are filled from the local product XML, not by the server,
    /// and are serialized so they survive the JSON hop between the product screens.
    /// </summary>
    public class OrderableProductAttributes
    {
        #region Properties

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Matched against the "reference" attribute of a product in the local product XML.
        /// </summary>
        [JsonProperty("reference")]
        public string Reference { get; set; }

        [JsonProperty("price")]
        public Price Price { get; set; }

        [JsonProperty("discountText")]
        public string DiscountText { get; set; }

        /// <summary>
        /// True for the discount line of an order, whose price counts negatively.
        /// </summary>
        [JsonProperty("isDiscount")]
        public bool IsDiscount { get; set; }

        #endregion
    }
}
