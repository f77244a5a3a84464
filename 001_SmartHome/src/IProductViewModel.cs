/*
 * A view model contract exposing a read-write ConnectableProduct, combining the base and MvvmCross
 * view model interfaces.
 */
using MvvmCross.Core.ViewModels;

using SmartHome.ViewModels.Interfaces;

namespace SmartHome
{
    public interface IProductViewModel : IBaseViewModel, IMvxViewModel
	{
        ConnectableProduct Product
        {
            get; set;
        }
	}
}
