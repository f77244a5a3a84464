namespace SmartHome
{
    public static class DeltaProduct
    {
        /// <summary>
        /// Ids of the products that IProductService.GetConnectableProduct knows.
        /// </summary>
        public enum ProductId
        {
            InsightLOS = 1001
        }
    }
}
