/*
 * Init takes the product id from the navigation parameter, fetches that product from the product
 * service and stores it through SetProperty, so bound views refresh.
 */
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Interface;

namespace SmartHome.ViewModels
{
    /// <summary>
    /// Shows one connectable product, chosen by its id on navigation.
    /// </summary>
    public class ProductViewModel : BaseViewModel, IProductViewModel
    {
        private readonly IProductService _productService;
        private ConnectableProduct _product;

        public ProductViewModel(IProductService productService)
        {
            _productService = productService;
        }

        public ConnectableProduct Product
        {
            get { return _product; }
            set { SetProperty(ref _product, value); }
        }

        /// <summary>
        /// Product stays null until this runs, and the parameter must not be null.
        /// </summary>
        public void Init(ProductParameter parameter)
        {
            Product = _productService.GetConnectableProduct(parameter.ProductId);
        }
    }
}
