/*
 * Adds no members, so implementers offer only IBaseViewModel's contract.
 */
namespace SmartHome.ViewModels.Interfaces
{
    public interface IAppInfoViewModel : IBaseViewModel
    {
    }
}
