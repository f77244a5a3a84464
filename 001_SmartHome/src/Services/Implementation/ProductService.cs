using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Services.Interface;

namespace SmartHome.Services.Implementation
{
    /// <summary>
    /// The connectable products (Insight, Internet and the Philips Hue teaser), built from the
    /// current authentication state on every call, so no list has to be loaded first.
    /// </summary>
    public class ProductService : IProductService
    {
        public const int PhilipsHueProductId = 1003;

        private readonly IAuthenticationService _authenticationService;

        public ProductService(IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;
        }

        public Task<IEnumerable<ConnectableProduct>> GetConnectableProducts()
        {
            return Task.FromResult<IEnumerable<ConnectableProduct>>(CreateProducts());
        }

        public ConnectableProduct GetConnectableProduct(int id)
        {
            return CreateProducts().FirstOrDefault(product => product.Id == id);
        }

        private List<ConnectableProduct> CreateProducts()
        {
            var isAuthenticated = _authenticationService.IsAuthenticatedForDELTA;

            return new List<ConnectableProduct>
            {
                new ConnectableProduct
                {
                    Id = (int)DeltaProduct.ProductId.InsightLOS,
                    Name = GetName(ProductConstants.ProductsObledexInsight),
                    IsAuthenticated = isAuthenticated,
                    Connected = _authenticationService.IsAuthenticatedForInsight
                },
                new ConnectableProduct
                {
                    Id = (int)SmartHomeProductType.Modem,
                    Name = GetName(ProductConstants.ProductsObledexInternet),
                    IsAuthenticated = isAuthenticated,
                    Connected = _authenticationService.IsAuthenticatedForInternet
                },
                new ConnectableProduct
                {
                    Id = PhilipsHueProductId,
                    Name = GetName(ProductConstants.ProductsPhilipsHue),
                    IsAuthenticated = isAuthenticated,
                    Connected = _authenticationService.IsAuthenticatedForPhilips,
                    IsTeaser = true
                }
            };
        }

        private static string GetName(string key)
        {
            return App.LocalizationProvider.GetText(string.Empty, ProductConstants.Product, key);
        }
    }
}
