using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Product
{
    /// <summary>
    /// Reply to an order; the created order is under "data", and its id is the order id.
    /// </summary>
    public class OrderConfirmation : BaseModel
    {
        #region Properties

        [JsonProperty("data")]
        public BaseModelData Data { get; set; }

        /// <summary>
        /// Null when the reply holds no order.
        /// </summary>
        [JsonIgnore]
        public string OrderId
        {
            get
            {
                return Data?.Id;
            }
        }

        #endregion
    }
}
