using System.Collections.Generic;
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Product
{
    /// <summary>
    /// The products that can be ordered. Products starts empty, so a response without "data"
    /// still gives a usable list.
    /// </summary>
    public class OrderableProductList : BaseModel
    {
        #region Constructors

        public OrderableProductList()
        {
            Products = new List<OrderableProduct>();
        }

        #endregion

        #region Properties

        [JsonProperty("data")]
        public List<OrderableProduct> Products { get; set; }

        #endregion
    }
}
