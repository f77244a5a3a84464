/*
 * Shows the main modem as a widget with three status lines (WiFi, router, block) and commands that
 * open detail screens or alerts. Initialize loads the modem from the data service and then starts
 * LoadModemState. LoadModemState fetches the modem state and the blacklist together and stores
 * both on the Modem object. The status texts and RouterHasOptimalSettings are computed from Modem
 * and IsBusy on each read. For that reason the Modem setter, LoadModemState and SetBusyState raise
 * change notifications for them. Each command first passes ensureWidgetIsReady, which waits for
 * loading to end and requires internet authentication.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Acr.UserDialogs;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using MvvmCross.Platform;
using Newtonsoft.Json;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Messages;
using SmartHome.Models.Modem;
using SmartHome.Navigation;
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Interface;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels
{
    public class ModemViewModel : BaseViewModel, IModemViewModel
    {
        private readonly IDataService _dataService;
        private readonly IMvxTextProvider _textProvider;
        /// <summary>
        /// The backing field is read directly by the commands and by ensureWidgetIsReady.
        /// </summary>
        private Modem _modem;

        public Modem Modem
        {
            get { return _modem; }
            set
            {
                SetProperty(ref _modem, value);
                // The texts derived from Modem have no setters, so they are notified here whenever
                // a new modem is assigned.
                NotifyModemChanges();
            }
        }

        public bool IsOffline
        {
            // A missing modem or missing attributes count as offline, so getters that pass this
            // check can dereference Modem.
            get { return Modem?.Attributes == null || !Modem.Attributes.IsOnline; }
        }

        public string WifiTitle
        {
            get { return _textProvider.GetText("", "ModemViewModel", "WifiTitle"); }
        }

        public string RouterTitle
        {
            get { return _textProvider.GetText("", "ModemViewModel", "RouterTitle"); }
        }

        public string BlockTitle
        {
            get { return _textProvider.GetText("", "ModemViewModel", "BlockTitle"); }
        }

        public string WifiStatusText
        {
            // The checks run in a fixed order: loading wins over offline, then not supported, then
            // no access points, then client count. For example, 3 active clients gives
            // ConnectedDevices with 3, 1 gives SingleConnectedDevice, and 0 with access points
            // gives OK.
            get
            {
                if (IsBusy)
                {
                    return ModemStatus.Loading.GetTranslatedEnumValue();
                }

                if (IsOffline)
                {
                    return ModemStatus.Offline.GetTranslatedEnumValue();
                }

                if (Modem.IsWifiCapable == false)
                {
                    return ModemStatus.NotSupported.GetTranslatedEnumValue();
                }

                if (AmountOfAccessPoints == 0)
                {
                    return ModemStatus.NotAvailable.GetTranslatedEnumValue();
                }

                if (AmountOfActiveWifiClients > 0)
                {
                    return AmountOfActiveWifiClients == 1
                        ? ModemWifiStatus.SingleConnectedDevice.GetTranslatedEnumValue()
                        : ModemWifiStatus.ConnectedDevices.GetTranslatedEnumValue(
                            AmountOfActiveWifiClients);
                }

                return ModemWifiStatus.OK.GetTranslatedEnumValue( AmountOfActiveWifiClients);
            }
        }

        public string RouterStatusText
        {
            // Example: 2 advices give Advices with 2, 1 gives SingleAdvice, and 0 with a loaded
            // state gives OK.
            get
            {
                if (IsBusy)
                {
                    return ModemStatus.Loading.GetTranslatedEnumValue();
                }

                if (IsOffline)
                {
                    return ModemStatus.Offline.GetTranslatedEnumValue();
                }

                // Until LoadModemState stores a state, the router line reads as not available.
                if (Modem?.ModemState == null)
                {
                    return ModemStatus.NotAvailable.GetTranslatedEnumValue();
                }

                if (TotalAmountOfAdvices > 0)
                {
                    return TotalAmountOfAdvices == 1
                        ? ModemRouterStatus.SingleAdvice.GetTranslatedEnumValue()
                        : ModemRouterStatus.Advices.GetTranslatedEnumValue(TotalAmountOfAdvices);
                }

                return ModemRouterStatus.OK.GetTranslatedEnumValue();
            }
        }

        public string BlockStatusText
        {
            get
            {
                if (IsBusy)
                {
                    return ModemStatus.Loading.GetTranslatedEnumValue();
                }

                if (IsOffline)
                {
                    return ModemStatus.Offline.GetTranslatedEnumValue();
                }

                // Missing blacklist data at any level gives NotAvailable.
                var attributes = Modem.ModemBlacklistState?.Data?.Attributes;

                if (attributes == null)
                {
                    return ModemStatus.NotAvailable.GetTranslatedEnumValue();
                }

                // Blocked clients are counted only while blocking is on. This check comes before
                // the WiFi-capability check, so a modem without WiFi that has blocked clients
                // still shows the count. With blocking on, 0 blocked and WiFi support, the line
                // falls through to Active.
                if (attributes.On)
                {
                    var blockedClients = attributes.Clients?.Blocked?.Count ?? 0;

                    if (blockedClients > 0)
                    {
                        return blockedClients == 1
                            ? ModemBlockStatus.BlockedClientsSingle.GetTranslatedEnumValue()
                            : ModemBlockStatus.BlockedClients.GetTranslatedEnumValue(blockedClients);
                    }
                }

                if (Modem.IsWifiCapable == false)
                {
                    return ModemStatus.NotSupported.GetTranslatedEnumValue();
                }

                return attributes.On
                    ? ModemBlockStatus.Active.GetTranslatedEnumValue()
                    : ModemBlockStatus.Inactive.GetTranslatedEnumValue();
            }
        }

        /// <summary>
        /// Each count helper falls back to 0 when there is no modem.
        /// </summary>
        private int AmountOfActiveWifiClients => Modem?.AmountOfActiveWifiClients ?? 0;

        public int TotalAmountOfAdvices => Modem?.TotalAmountOfAdvices ?? 0;

        public int AmountOfDistinctWifiAdvices => Modem?.AmountOfDistinctWifiAdvices ?? 0;

        public int AmountOfWifiAdvices => Modem?.AmountOfWifiAdvices ?? 0;

        public int AmountOfAccessPoints => Modem?.AmountOfAccessPoints ?? 0;

        /// <summary>
        /// Set while a command waits in ensureWidgetIsReady, so further taps during that wait
        /// return false at once.
        /// </summary>
        private bool _modemViewRequested = false;

        public ModemViewModel(IDataService dataService, IMvxTextProvider textProvider)
        {
            _dataService = dataService;
            _textProvider = textProvider;

            // The widget starts visible and locked, and Initialize later sets both from the
            // authentication state.
            IsVisible = true;
            IsLocked = true;
        }

        public bool RouterHasOptimalSettings
        {
            // Matches the OK case of RouterStatusText but ignores IsBusy: it is false when
            // offline, without a state, or with any advice.
            get
            {
                if (IsOffline)
                {
                    return false;
                }

                if (Modem?.ModemState == null)
                {
                    return false;
                }

                if (TotalAmountOfAdvices > 0)
                {
                    return false;
                }

                return true;
            }
        }

        public async Task LoadModemState()
        {
            // A call made while another load or Initialize is busy returns without fetching.
            if (IsBusy) { return; }
            SetBusyState(true);

            try
            {
                // Only online, non-teaser modems with a MAC address are queried. In every other
                // case the stored state stays as it is.
                if (Modem != null && !IsOffline && Modem.Attributes?.IsTeaser == false && Modem.Attributes?.MacAddress != null)
                {
                    var stateTask = _dataService.GetModemState(Modem.Attributes.MacAddress);
                    var blacklistTask = _dataService.GetModemBlackList(Modem.Attributes.MacAddress);
                    
                    // Both requests run at the same time. After WhenAll both tasks have completed,
                    // so .Result returns without blocking.
                    await Task.WhenAll(stateTask, blacklistTask);
                    
                    Modem.ModemState = stateTask.Result;
                    Modem.ModemBlacklistState = blacklistTask.Result;
                    
                    // Assigning properties on the existing Modem does not go through the setter,
                    // so notifications are raised here.
                    NotifyModemChanges();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Clearing busy also re-raises the three status texts through the override below.
                SetBusyState(false);
            }
        }

        private void NotifyModemChanges()
        {
            RaisePropertyChanged(() => Modem);
            RaisePropertyChanged(() => IsOffline);
            RaisePropertyChanged(() => WifiStatusText);
            RaisePropertyChanged(() => RouterStatusText);
            RaisePropertyChanged(() => BlockStatusText);
            RaisePropertyChanged(() => RouterHasOptimalSettings);
        }

        /// <summary>
        /// Each status text begins with an IsBusy check, so each busy change must refresh them.
        /// </summary>
        protected override void SetBusyState(bool isBusy, string busyMessage = null, bool showVisualProgress = false)
        {
            base.SetBusyState(isBusy, busyMessage, showVisualProgress);
            RaisePropertyChanged(() => WifiStatusText);
            RaisePropertyChanged(() => BlockStatusText);
            RaisePropertyChanged(() => RouterStatusText);
        }

        public async Task Initialize()
        {
            SetBusyState(true);

            try
            {
                Modem = await _dataService.GetMainModem();
                // Busy must be cleared before LoadModemState, because that method returns at once
                // while IsBusy is true.
                SetBusyState(false);

                // The state load starts without being awaited, so lock and visibility are set
                // while it is still running.
                LoadModemState();
                IsLocked = !_authenticationService.IsAuthenticatedForInternet;
                IsVisible = (IsLocked || (!IsLocked && _authenticationService.IsAuthenticatedForInternet)) && IsEnabled;
            }
            catch (Exception)
            {
                SetBusyState(false);
            }
        }

        /// <summary>
        /// Returns false if another request is already waiting or no modem is loaded. Otherwise it
        /// polls IsBusy every 250 ms until loading ends, then requires internet authentication.
        /// </summary>
        private async Task<bool> ensureWidgetIsReady()
        {
            if (_modemViewRequested)
            {
                return false;
            }

            if (_modem == null)
            {
                return false;
            }

            _modemViewRequested = true;

            if (IsBusy)
            {
                while (IsBusy)
                {
                    await Task.Delay(250);
                }
            }

            // The flag is reset before the authentication check, so a later tap can try again even
            // if this one fails.
            _modemViewRequested = false;
            if (!_authenticationService.IsAuthenticatedForInternet)
            {
                return false;
            }

            return true;
        }

        public IMvxCommand ShowModemAdviceCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // After readiness, the order is: offline gives an alert, optimal settings give
                    // an alert, and pending advices open the advice list.
                    if (await ensureWidgetIsReady() == false) { return; }

                        if (IsOffline)
                        {
                            ShowAlert("Informatie over de verbinding is niet beschikbaar, is je modem uitgeschakeld?\n\nkijk op www.provider.example/WiFi voor meer informatie",
                                     "Verbinding", "Sluiten");
                            return;
                        }

                        if (RouterHasOptimalSettings)
                        {
                            // The alert mentions WiFi as well only when the modem has access
                            // points.
                            var what = (Modem?.AmountOfAccessPoints ?? 0) > 0 ? "modem en WiFi" : "modem";
                            ShowAlert($"Dit houdt in dat alle {what}-instellingen optimaal zijn ingesteld.\n\nGoed bezig!",
                                    "Verbinding optimaal", "Sluiten");

                            return;
                        }

                        if (TotalAmountOfAdvices > 0)
                        {
                            if (Modem?.ModemState?.Attributes?.RouterAndClientAdvicesPerCategory != null)
                            {
                                // Only categories with advices are serialized, and they are passed
                                // as a JSON string together with the modem's MAC address.
                                var serializedAdviceCategories = JsonConvert.SerializeObject(Modem.ModemState.Attributes.RouterAndClientAdvicesPerCategory.Where(advcat => advcat.HasAdvices));

                                ShowViewModel<ModemAdvicesViewModel>(new ModemAdvicesPerCategoryParameter
                                {
                                    ModemMacAddress = Modem.Attributes.MacAddress,
                                    SerializedListOfModemAdviceCategories = serializedAdviceCategories
                                });
                            }
                        }
                });
            }
        }


        public IMvxCommand ShowModemBlockCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    if (await ensureWidgetIsReady() == false)
                    {
                        return;
                    }

                    // A locked widget does nothing here; unlocking goes through UnLockAction.
                    if (IsLocked) { return; }

                    if (_modem.IsWifiCapable == false)
                    {
                        ShowAlert("Uw modem ondersteunt geen blokkade-functie", "Geen ondersteuning",
                            "Sluiten");
                        return;
                    }

                    // The parameters are passed as an anonymous object, and the MAC address may be
                    // null.
                    ShowViewModel<InternetControlViewModel>(new
                    {
                        modemMacAddress = _modem?.Attributes?.MacAddress,
                        PopupMenuRequested = true
                    });

                });
            }
        }


        public IMvxCommand ShowModemSsidsCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    if (await ensureWidgetIsReady() == false)
                    {
                        return;
                    }
                    if (Modem.IsWifiCapable == false)
                    {
                        ShowAlert("Uw modem ondersteunt geen draadloos internet",
                             "Geen ondersteuning", "Sluiten");
                        return;
                    }

                    if (_modem.IsWifiAvailable == false)
                    {
                        // Choosing "Meer informatie" opens the WiFi support URL and records the
                        // click with this screen name.
                        _userDialogs.Confirm(new ConfirmConfig
                        {
                            Title = "WiFi niet beschikbaar",
                            Message = "Uw WiFi is niet beschikbaar, kijk op www.provider.example/WiFi voor meer informatie",
                            OkText = "Meer informatie",
                            CancelText = "Sluiten",
                            OnAction = confirmed =>
                            {
                                if (confirmed)
                                {
                                    WebBrowser.OpenUrl(GlobalSettings.WifiSupportUrl, new MeasurementParameter(
                                            ScreenName, "buttons", "click", GlobalSettings.WifiSupportUrl.ToString()));
                                }
                            }
                        });
                        return;
                    }

                    // Without a MAC address or with no access points, the command ends without any
                    // message.
                    if (_modem.Attributes.MacAddress == null)
                    {
                        return;
                    }

                    if (_modem.AmountOfAccessPoints == 0)
                    {
                        return;
                    }


                    ShowViewModel<ModemSsidsViewModel>(new ModemSsidsParameter
                    {
                        ModemMacAddress = Modem.Attributes.MacAddress,
                        SerializedListOfSsids = JsonConvert.SerializeObject(Modem.ModemState.Attributes.Ssids)
                    });
                });
            }
        }

        /// <summary>
        /// A new command is built on every read. A user authenticated for DELTA opens the product
        /// page for the Modem product id; otherwise a message asks the tab bar to switch to
        /// Account.
        /// </summary>
        public override MvxCommand UnLockAction => new MvxCommand(() =>
        {
            if (_authenticationService.IsAuthenticatedForDELTA)
            {
                ShowViewModel<ProductViewModel>(new ProductParameter
                {
                    ProductId = (int) SmartHomeProductType.Modem
                });
            }
            else
            {
                Messenger.Publish(new RequestTabbarNavigationMessage(this)
                    {TabbarItemToNavigate = TabbarItem.Account});
            }
        });
    }
}
