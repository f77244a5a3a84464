using Newtonsoft.Json;

namespace SmartHome.Models.Product
{
    /// <summary>
    /// Request body that orders one product.
    /// </summary>
    public class Order
    {
        [JsonProperty("productId")]
        public string ProductId { get; set; }
    }
}
