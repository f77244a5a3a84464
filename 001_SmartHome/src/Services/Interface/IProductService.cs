/*
 * Declares loading all connectable products asynchronously and fetching one synchronously by
 * integer id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SmartHome.Services.Interface
{
    public interface IProductService
    {
        Task<IEnumerable<ConnectableProduct>> GetConnectableProducts();
        ConnectableProduct GetConnectableProduct(int id);
    }
}
