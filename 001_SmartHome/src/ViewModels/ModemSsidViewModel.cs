/*
 * Shows the clients connected to one Wi-Fi network of a modem and keeps that list current. Clients
 * first arrive as JSON in the navigation bundle. A refresh then fetches the modem state through
 * the parent view model's MAC address, rebuilds this list and publishes the new network data.
 * Other subscribed instances with a different network name receive it through the messenger and
 * rebuild their own lists from it. The subscription made in the constructor is released in
 * Dispose.
 */
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Messages;
using SmartHome.Models.Modem;
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Interface;

namespace SmartHome.ViewModels
{
  public class ModemSsidViewModel : BaseViewModel
  {
    private ModemSsidsViewModel _parentViewModel;
    private string _ssidName;
    private ObservableCollection<ModemSsidClientViewModel> _ssidClients;
    private MvxCommand<ModemSsidClientViewModel> _onClientSelected;
    /// <summary>
    /// Kept so that Dispose can unsubscribe; an MvvmCross messenger subscription lasts only while
    /// its token is referenced.
    /// </summary>
    private MvxSubscriptionToken modemSsidsRefreshedMessageToken;
    public ModemSsidViewModel()
    {
      SsidClients = new ObservableCollection<ModemSsidClientViewModel>();
      modemSsidsRefreshedMessageToken = Messenger.Subscribe<ModemSsidsRefreshedMessage>(OnModemSsidsRefreshedMessage);
    }

    public ModemSsidsViewModel ParentViewModel
    {
      get { return _parentViewModel; }
      set { SetProperty(ref _parentViewModel, value); }
    }

    public string SsidName
    {
      get { return _ssidName; }
      set { SetProperty(ref _ssidName, value); }
    }


    bool SsidHasConnectedClients
    {
      get { return SsidClients != null && SsidClients.Any(); }
    }

    /// <summary>
    /// Chooses between two localized format strings, each filled with SsidName, depending on
    /// whether any client is listed.
    /// </summary>
    public string PageDescription
    {
      get
      {
        if (SsidClients == null || !SsidClients.Any())
        {
          return string.Format(App.LocalizationProvider.GetText(StaticResources.GeneralResourceName, "ModemSsidViewModel", "PageDescriptionNoClients"), SsidName);
        }
        else
        {
          return string.Format(App.LocalizationProvider.GetText(StaticResources.GeneralResourceName, "ModemSsidViewModel", "PageDescription"), SsidName);
        }
      }
    }

    public ObservableCollection<ModemSsidClientViewModel> SsidClients
    {
      get { return _ssidClients; }
      set
      {
        SetProperty(ref _ssidClients, value);
        // SsidHasConnectedClients and PageDescription are derived from the collection instance, so
        // they are raised when the collection is replaced, not when items are added.
        RaisePropertyChanged(() => SsidHasConnectedClients);
        RaisePropertyChanged(() => PageDescription);
      }
    }

    /// <summary>
    /// Reads two optional bundle entries. The first is a JSON list of clients, each wrapped in a
    /// ModemSsidClientViewModel and appended to the existing collection. The second is the network
    /// name used as the title.
    /// </summary>
    protected override void InitFromBundle(IMvxBundle parameters)
    {
      try
      {
        if (parameters.Data.ContainsKey("ModemSsidKey"))
        {
          var modemClients = JsonConvert.DeserializeObject<System.Collections.Generic.List<ModemSsidClient>>(parameters.Data["ModemSsidKey"]);

          foreach (var client in modemClients)
          {
            SsidClients.Add(new ModemSsidClientViewModel { ModemSsidClient = client });
          }
        }

        if (parameters.Data.ContainsKey("ModemSsidPageTitleKey"))
        {
          SsidName = parameters.Data["ModemSsidPageTitleKey"];
        }
      }
      catch (System.Exception ex)
      {

      }
    }


    /// <summary>
    /// Each read builds a new command. Tapping a client flips its ShowDetail flag, so a second tap
    /// hides the details again.
    /// </summary>
    public IMvxCommand OnClientSelected
    {
      get
      {
        return new MvxCommand<ModemSsidClientViewModel>(client =>
        {
          client.ShowDetail = !client.ShowDetail;
        });
      }
    }

    /// <summary>
    /// Navigates to the product group page with ProductGroup.WiFi as the navigation parameter.
    /// </summary>
    public IMvxCommand OrderHardwareCommand
    {
      get
      {
        return new MvxCommand(() =>
          {
            ShowViewModel<ProductGroupViewModel>(new { productGroup = ProductGroup.WiFi });
          });
      }
    }

    /// <summary>
    /// The request runs on a thread-pool task and needs ParentViewModel to be set, because it
    /// supplies the MAC address. Nothing changes when the response has no SSID list. Example:
    /// refreshing the page for network Home rebuilds its own clients, then publishes the list
    /// tagged Home, so the page for Guest rebuilds from the same data.
    /// </summary>
    protected override async Task OnRefresh()
    {
      base.OnRefresh();
      await Task.Run(async () =>
      {
        var modemState = await Mvx.Resolve<IDataService>().GetModemState(ParentViewModel.ModemMacAddress);

        if (modemState?.Attributes?.Ssids != null)
        {
          var updatedSsids = new ModemSsidsList { Ssids = modemState.Attributes.Ssids };
          RefreshClients(updatedSsids);
          Messenger.Publish(new ModemSsidsRefreshedMessage(this, updatedSsids, SsidName));

        }
      });
    }

    void RefreshClients(ModemSsidsList modemSsids)
    {
      // A fresh collection is filled first and then assigned, so bindings, SsidHasConnectedClients
      // and PageDescription are notified of the full list and the bound collection is not changed
      // off the UI thread; a network name that is absent gives an empty list.
      var ssidClients = new ObservableCollection<ModemSsidClientViewModel>();
      var updatedClients = modemSsids.GetClientsForSsid(SsidName);

      foreach (var client in updatedClients)
      {
        ssidClients.Add(new ModemSsidClientViewModel { ModemSsidClient = client });
      }
      SsidClients = ssidClients;
    }

    /// <summary>
    /// Skips messages tagged with this page's own network name, since OnRefresh already rebuilt the
    /// list before publishing. Other pages each pick their own clients out of the shared list.
    /// </summary>
    void OnModemSsidsRefreshedMessage(ModemSsidsRefreshedMessage message)
    {
      if (message.TriggeredBySsid != SsidName)
        RefreshClients(message.ModemSsidsList);
    }

    public override void Dispose()
    {
      Messenger.Unsubscribe<ModemSsidsRefreshedMessage>(modemSsidsRefreshedMessageToken);
      base.Dispose();
    }
  }
}
