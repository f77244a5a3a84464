/*
 * Lets a model carry an error flag and error text, both settable.
 */
namespace SmartHome.Models.Base
{
    public interface IHasErrorData{
        bool HasError { get; set; }
        string ErrorInfo { get; set; }
    }
}
