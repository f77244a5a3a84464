using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using Newtonsoft.Json;
using SmartHome.Common.Enums;
using SmartHome.Messages;
using SmartHome.Models.Base;
using SmartHome.Models.Modem;
using SmartHome.Services.Implementation;
using SmartHome.Services.Interface;
using SmartHome.Navigation.Parameters;

namespace SmartHome.ViewModels
{
    /// <summary>
    /// ViewModel handling internet control
    /// </summary>
    public class InternetControlViewModel : BaseViewModel
    {
        private readonly IDataService _dataService;
        /// <summary>
        /// This lets a caller that has already set the busy state still start Load, which would
        /// otherwise return at once while IsBusy is true.
        /// </summary>
        private bool _ignoreBusy; // Must be set to true before calling setbusy to true again without going through 'Load()'
        private bool _isBlackListActivated;
        /// <summary>
        /// A single space, not an empty string, is used as a blank section header or footer.
        /// </summary>
        private const string EmptyText = " ";
        private readonly string _blacklistActiveText;
        private readonly string _blacklistInactiveText;
        private readonly string _headerBlockedDevicesText;

        /// <summary>
        /// Occurs when the black list was loaded (It is an event because page is a NIB and cannot bind commands)
        /// </summary>
        public event EventHandler<ModemBlackList> BlackListLoaded;

        /// <summary>
        /// Occurs when the items were loaded (It is an event because page is a NIB and cannot bind commands)
        /// </summary>
        public event EventHandler<IList<ModemClientViewModel>> ItemsLoaded;

        /// <summary>
        /// Gets the add command.
        /// </summary>
        public ICommand AddCommand { get; }

        /// <summary>
        /// Indicates if the modem blacklist is activated
        /// </summary>
        public bool IsBlackListActivated
        {
            get { return _isBlackListActivated; }
            // Only a real change calls the modem; Load writes the field directly and raises the
            // change itself, so a reload does not write back to the modem.
            set { if (SetProperty(ref _isBlackListActivated, value)) { ActivateBlackList(_isBlackListActivated); } }
        }

        /// <summary>
        /// Gets or sets the MAC adress of the main modem
        /// </summary>
        public string ModemMacAddress { get; set; }

        /// <summary>
        /// The modem chosen by the caller; without one the main modem is used.
        /// </summary>
        public void Init(string modemMacAddress)
        {
            ModemMacAddress = modemMacAddress;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public ObservableCollection<ModemClientViewModel> Items { get; }

        /// <summary>
        /// Gets the section titles.
        /// </summary>
        public string[] SectionTitles => new[] { EmptyText, _headerBlockedDevicesText };

        /// <summary>
        /// Gets the section footer titles.
        /// </summary>
        public string[] SectionFooterTitles => new[]
        {
            Items.Any() ? (IsBlackListActivated ? _blacklistActiveText : _blacklistInactiveText) : EmptyText,
            EmptyText
        };

        //--------------------------------------------------
        // Constructor
        //--------------------------------------------------
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InternetControlViewModel"/> class.
        /// </summary>
        /// <param name="dataService">The data service.</param>
        public InternetControlViewModel(IDataService dataService)
        {
            // Injection

            _dataService = dataService;

            // Commands

            AddCommand = new MvxCommand(Add);

            // Other

            Items = new MvxObservableCollection<ModemClientViewModel>();

            var textProvider = App.LocalizationProvider;
            // The texts are fetched once here, so a later language change is not picked up by this
            // instance.
            _blacklistActiveText = textProvider.GetText("", "InternetControlViewModel", "BlackListActiveDescription");
            _blacklistInactiveText = textProvider.GetText("", "InternetControlViewModel", "BlackListInActiveDescription");
            _headerBlockedDevicesText = textProvider.GetText("", "InternetControlViewModel", "HeaderBlockedDevices");
        }

        #endregion

        /// <summary>
        /// Loads this instance.
        /// </summary>
        public void Load()
        {
            // Must be invoked from non-UI. A load that fails still clears the busy state, so later
            // loads are not dropped.
            Task.Run(async () =>
            {
                // A second Load started while one is busy is dropped unless _ignoreBusy was set by
                // the caller that set the busy state.
                if (IsBusy && !_ignoreBusy)
                {
                    return;
                }
                SetBusyState(true);
                _ignoreBusy = false;

                // Collect clients from black list

                var clients = new List<ModemClientViewModel>();

                // The main modem's address is looked up only while none is known; once set it is
                // reused.
                ModemMacAddress = string.IsNullOrEmpty(ModemMacAddress) ? (await _dataService.GetMainModem())?.Attributes?.MacAddress : ModemMacAddress;

                // Get black list

                var blackList = await _dataService.GetModemBlackList(ModemMacAddress);

                // Manage activation

                _isBlackListActivated = blackList?.Data?.Attributes?.On ?? false;
                // The setter is bypassed so that reading the modem's state does not call
                // ActivateBlackList and write it back.
                RaisePropertyChanged(() => IsBlackListActivated);
                
                if (blackList != null)
                {
                    // Add all in the black list

                    var toBeAdded = blackList.Data?.Attributes?.Clients?.Blocked;

                    if (toBeAdded != null)
                    {
                        foreach (var client in toBeAdded)
                        {
                            clients.Add(new ModemClientViewModel(client, ModemMacAddress)
                            {
                                State = IsBlackListActivated ? ModemClientState.Selected : ModemClientState.NotSelected
                            });
                        }
                    }

                    // Remove obsolete clients

                    for (var i = Items.Count - 1; i >= 0; i--)
                    {
                        // The loop index is copied so each queued UI action uses its own index,
                        // not the loop variable as it is when the action runs.
                        var local = i;
                        // Items are compared by client MAC address; SingleOrDefault throws if the
                        // block list holds the same MAC twice.
                        if (clients.SingleOrDefault(c => c.Client.MacAddress.Equals(Items[local].Client.MacAddress)) != null)
                        {
                            // Client still in black list
                            InvokeOnMainThread(() =>
                            {
                                Items[local].State = IsBlackListActivated
                                    ? ModemClientState.Selected
                                    : ModemClientState.NotSelected;
                            });
                            // A client still present keeps its view model, and only its state
                            // follows the activation flag.
                            continue;
                        }
                        // The handler is detached before removal so a removed item can no longer
                        // trigger a blacklist change.
                        Items[local].Released -= ItemOnReleased;
                        InvokeOnMainThread(() =>
                        {
                            Items.RemoveAt(local);
                        });
                    }

                    // Add new clients to the black list

                    foreach (var client in clients)
                    {
                        // Items is read on the main thread, after the removals queued above, not
                        // on this worker thread while they run.
                        InvokeOnMainThread(() =>
                        {
                            if (Items.SingleOrDefault(c => c.Client.MacAddress.Equals(client.Client.MacAddress)) != null)
                            {
                                // Client already there
                                return;
                            }
                            // Only newly added items are subscribed, so each item in Items carries
                            // the handler once.
                            client.Released += ItemOnReleased;
                            Items.Add(client);
                        });
                    }
                }
                SetBusyState(false);
            }).ContinueWith(load => SetBusyState(false), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Activates the black list.
        /// </summary>
        /// <param name="isBlackListActivated">if set to <c>true</c> [is black list activated].</param>
        public async void ActivateBlackList(bool isBlackListActivated)
        {
            SetBusyState(true);
            // The busy state is set here, so the flag lets the following Load run instead of
            // returning early.
            _ignoreBusy = true;
            await _dataService.SetModemBlackList(ModemMacAddress, isBlackListActivated);
            // The result of the modem call is not checked; the message and the reload follow
            // whether or not it succeeded.
            Messenger.Publish(new BlackListStateChangedMessage(this));
            Load();
        }

        /// <summary>
        /// Adds this instance.
        /// </summary>
        private void Add()
        {
            // The busy state is cleared before navigating away so the spinner does not stay on
            // this page.
            SetBusyState(false);
            ShowViewModel<ModemClientSelectionViewModel>(new
            {
                modemMacAddress = ModemMacAddress,
                isBlackListSelector = false
            });
        }

        /// <summary>
        /// Items the on released.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="client">The client.</param>
        private async void ItemOnReleased(object sender, ModemClientViewModel client)
        {
            InvokeOnMainThread(() =>
            {
                // The client is shown as selected at once, before the modem confirms the change.
                client.State = ModemClientState.Selected;
            });

            SetBusyState(true);
            _ignoreBusy = true;
            // Only a successful removal reloads the list; on failure the busy state is cleared and
            // the item keeps its Selected state.
            if (await _dataService.SetModemBlackListClient(ModemMacAddress, client.Client.MacAddress, false))
            {
                Load();
            }
            else
            {
                SetBusyState(false);
            }
        }

        /// <summary>
        /// Handle 'force a reload' e.g after a setting change has been made elsewhere
        /// </summary>
        /// <returns></returns>
        protected override Task OnRefresh()
        {
            Load();
            // Load only starts work in the background, so this completed task does not wait for
            // the reload.
            return Task.FromResult((Task)null);
        }
    }
}
