/*
 * Exposes an account, section titles, and separate observable collections of connected and
 * disconnected products, with a command for requesting product details.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SmartHome.Models.Profile;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IAccountViewModel
    {
        AccountInfo DeltaAccount { get; set; }
        List<string> SectionTitles { get; set; }
		ObservableCollection<Product> ConnectedProducts { get; }
		ObservableCollection<Product> DisconnectedProducts { get; }
        ICommand OnProductDetailRequestedCommand { get; }
    }
}
