using System.Collections.Generic;
using System.Threading.Tasks;
using SmartHome.Services.Implementation;

namespace SmartHome.Services.Interface
{
    /// <summary>
    /// This interface is being used to navigate through the rest of the infernhole world. All calls to the server goes through this interface
    /// </summary>
    public interface IRestService
    {
        /// <summary>
        /// Every call names a RestRequestType; the optional filters narrow the request, and T needs
        /// a public parameterless constructor.
        /// </summary>
        Task<T> PostData<T>(RestRequestType requestType, string serializedData, List<RestFilter> restFilters = null) where T : class, new ();
        Task<T> PutData<T>(RestRequestType requestType, string serializedData, List<RestFilter> restFilters = null) where T : class, new ();
        Task<T> GetData<T>(RestRequestType requestType, List<RestFilter> restFilters = null) where T : class, new ();
        /// <summary>
        /// Update and delete take no filters, so their target has to be carried inside
        /// serializedData.
        /// </summary>
        Task<T> UpdateData<T>(RestRequestType requestType, string serializedData) where T : class, new ();
        Task<T> DeleteData<T>(RestRequestType requestType, string serializedData) where T : class, new ();
        /// <summary>
        /// Returns only the method path for the request type and filters, without sending anything.
        /// </summary>
        string BuildRestMethod(RestRequestType requestType, List<RestFilter> restFilters = null);
    }
}
