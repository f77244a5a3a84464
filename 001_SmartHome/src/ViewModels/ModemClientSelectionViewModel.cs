/*
 * Lists the devices connected to a modem and lets the user pick one, which sends a blacklist
 * request for it. Load fetches the modem's blacklist data on a background task, first resolving
 * the main modem when Init gave no MAC address. It then reconciles Items by MAC address instead of
 * rebuilding the list, and list changes are marshalled to the main thread. Choosing an item
 * through ItemSelectedCommand or raising its Blocked event both lead to ProcessItem, which closes
 * the view once the request succeeds.
 */
using MvvmCross.Core.ViewModels;
using SmartHome.Common.Enums;
using SmartHome.Models.Modem;
using SmartHome.Services.Interface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SmartHome.ViewModels
{
    public class ModemClientSelectionViewModel : BaseViewModel
    {
        private readonly IDataService _dataService;

        public ModemClientSelectionViewModel(IDataService dataService)
        {
            _dataService = dataService;
            ItemSelectedCommand = new MvxCommand<ModemClientViewModel>(ItemSelected);
            Items = new MvxObservableCollection<ModemClientViewModel>();
        }



        public virtual void Load()
        {
            Task.Run(async () =>
            {
                if (IsBusy) return;
                SetBusyState(true);
                var clients = new List<ModemClientViewModel>();
                // Init may leave the address empty; the main modem's address is then stored so
                // later loads and ProcessItem reuse it, and it stays null if no modem or
                // attributes come back.
                if (string.IsNullOrEmpty(ModemMacAddress))
                {
                    var modem = await _dataService.GetMainModem();
                    ModemMacAddress = modem?.Attributes?.MacAddress;
                }

                var blackList = await _dataService.GetModemBlackList(ModemMacAddress);

                if (blackList != null)
                {
                    // add the none blocked
                    if (blackList.Data?.Attributes?.Clients?.Connected != null)
                    {
                        // Only the Connected clients of the blacklist data are turned into items,
                        // and each starts as Enabled.
                        foreach (var client in blackList.Data.Attributes.Clients.Connected)
                        {
                            clients.Add(new ModemClientViewModel(client, ModemMacAddress)
                            {
                                State = ModemClientState.Enabled
                            });
                        }
                    }
                    // remove if not in the list
                    for (var index = Items.Count - 1; index >= 0; index--)
                    {
                        // The index is copied so each queued RemoveAt uses its own value, and
                        // walking backwards keeps lower indexes valid as items are removed.
                        // SingleOrDefault throws if two fetched clients share a MAC address.
                        var i = index;
                        if (clients.SingleOrDefault(c => c.Client.MacAddress.Equals(Items[i].Client.MacAddress)) != null) continue;
                        // Unsubscribing before removal keeps a dropped item from still reaching
                        // ProcessItem.
                        Items[index].Blocked -= ItemOnBlocked;
                        InvokeOnMainThread(() => Items.RemoveAt(i));
                    }


                    // add new items if not contained
                    foreach (var client in clients)
                    {
                        // Existing items are kept as they are: with Items A,B and fetched A,C, B
                        // is removed, C is added, and A keeps its old view model and state.
                        if (Items.SingleOrDefault(c => c.Client.MacAddress.Equals(client.Client.MacAddress)) != null) continue;
                        client.Blocked += ItemOnBlocked;
                        InvokeOnMainThread(() => Items.Add(client));
                    }

                }
                SetBusyState(false);
            });
        }

        private async void ItemSelected(ModemClientViewModel client)
        {
            await ProcessItem(client);
        }

        private async void ItemOnBlocked(object sender, ModemClientViewModel client)
        {
            await ProcessItem(client);
        }

        private async Task ProcessItem(ModemClientViewModel client)
        {
            // The item shows Selected while the request runs and returns to Enabled whatever the
            // result; only a true result closes the view.
            InvokeOnMainThread(() => client.State = ModemClientState.Selected);
            SetBusyState(true);
            var result = await _dataService.SetModemBlackListClient(ModemMacAddress, client.Client.MacAddress, true);
            InvokeOnMainThread(() => { client.State = ModemClientState.Enabled; });
            SetBusyState(false);
            if (result)
            {
                Close(this);
            }
        }

        protected override Task OnRefresh()
        {
            Load();
            // Load starts its own background task and is not awaited, so the refresh completes at
            // once, before the data arrives.
            return Task.FromResult(default(Task));
        }

        public ICommand ItemSelectedCommand { get; }

        public string ModemMacAddress { get; set; }

        /// <summary>
        /// The modem chosen by the caller; without one the main modem is used.
        /// </summary>
        public void Init(string modemMacAddress)
        {
            ModemMacAddress = modemMacAddress;
        }

        public ObservableCollection<ModemClientViewModel> Items { get; }
    }
}
