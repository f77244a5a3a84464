using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Product
{
    /// <summary>
    /// One product that can be ordered; Id is the id sent back when the product is ordered.
    /// </summary>
    public class OrderableProduct : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public OrderableProductAttributes Attributes { get; set; }

        #endregion
    }
}
