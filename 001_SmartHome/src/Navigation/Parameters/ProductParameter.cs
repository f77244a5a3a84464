namespace SmartHome.Navigation.Parameters
{
    public class ProductParameter
    {
        public int ProductId { get; set; }
    }
}
