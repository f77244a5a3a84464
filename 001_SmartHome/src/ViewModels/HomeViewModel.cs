/*
 * Drives the home screen by composing child view models for weather, modem, thermostat, smart
 * plugs, live usage and tips, plus two banners. The constructor subscribes to login, logout,
 * profile, token and blacklist messages, builds every child and the banners, and Dispose later
 * unsubscribes. On the first OnNavigatedTo it sets up feedback and loads all widgets in the
 * background. Later visits resume live usage and tips and reload device states after a short
 * delay. Each visit applies the home settings that enable or hide widgets. Authentication flags
 * combined with device state feed the boolean properties and banner visibility.
 */
namespace SmartHome.ViewModels
{
    using System.Linq;
    using System.Threading.Tasks;
    using Common;
    using Common.Enums;
    using Feedback;
    using Messages;
    using MvvmCross.Plugins.Messenger;
    using Navigation;
    using Navigation.Parameters;
    using Services.Interface;
    using Interfaces;
    using Localization;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using MvvmCross.Plugins.WebBrowser;

    public class HomeViewModel : BaseViewModel, IHomeViewModel
    {
        /// <summary>
        /// Each token pairs with one Subscribe call in the constructor and is kept only so that
        /// Dispose can unsubscribe it.
        /// </summary>
        private readonly MvxSubscriptionToken _loginMessageToken;
        private readonly MvxSubscriptionToken _logoutMessageToken;
        private readonly MvxSubscriptionToken _accountProfileUpdatedToken;
        private readonly MvxSubscriptionToken _accessTokenRefreshedToken;
        private readonly MvxSubscriptionToken _blacklistStateChangedToken;

        #region Viewmodels

        /// <summary>
        /// Created in InitializeViewModels; its visibility flags are read again by LoadSettings on
        /// every navigation, so changes made on the settings screen apply when the user returns.
        /// </summary>
        private HomeSettingsViewModel HomeSettings { get; set; }

        #endregion

        #region Variables

        private IWeatherViewModel _weatherInfoViewModel;
        private IModemViewModel _modemViewModel;
        private IBannerViewModel _thermostatOfflineBannerViewModel;
        private IBannerViewModel _notAuthenticatedBannerViewModel;
        private ISmartPlugCollectionViewModel _smartPlugCollectionViewModel;
        private ILiveUsageViewModel _liveUsageViewModel;
        private ITipsViewModel _tipsViewModel;
        private IThermostatViewModel _thermostatViewModel;
        /// <summary>
        /// Lets the first OnNavigatedTo do the full initialization, while later calls only resume
        /// and reload; it is cleared right after the background task is started, not when that task
        /// finishes.
        /// </summary>
        private bool _isFirstNavigation = true;
        /// <summary>
        /// A thermostat counts as active only when one is loaded and it is not a teaser; a null
        /// child or a null Thermostat gives false.
        /// </summary>
        private bool HasActiveThermostat => _thermostatViewModel?.Thermostat != null && !_thermostatViewModel.Thermostat.IsTeaser;
        /// <summary>
        /// Smart plugs count as active only when the collection is non-empty and none of them is a
        /// teaser, so a single teaser plug makes the whole set inactive and an empty collection
        /// gives false.
        /// </summary>
        private bool HasActiveSmartPlugs => SmartPlugCollectionViewModel?.SmartPlugsCollection != null
                                            && SmartPlugCollectionViewModel.SmartPlugsCollection.Any()
                                            && !SmartPlugCollectionViewModel.SmartPlugsCollection.Any(sp => sp.SmartPlug.IsTeaser);

        #endregion

        #region Properties

        /// <summary>
        /// These read the authentication service on every get, so bound values reflect the current
        /// login state only when a change notification makes the view read them again.
        /// </summary>
        public bool IsAuthenticatedForDelta => _authenticationService.IsAuthenticatedForDELTA;
        public bool IsAuthenticatedForInsight => _authenticationService.IsAuthenticatedForInsight;
        public bool IsAuthenticatedForDeltaAndHasNoInsights => IsAuthenticatedForDelta && !IsAuthenticatedForInsight;

        /// <summary>
        /// Example: with Insight access, two non-teaser plugs and a teaser thermostat,
        /// OnlyActiveSmartPlugs, HasActiveSmartPlugs and HasNoActiveThermostat are true, while
        /// NoActiveDevices, OnlyActiveThermostat and HasNoActiveSmartPlugs are false.
        /// </summary>
        public bool IsAuthenticatedForInsightAndHasNoActiveDevices => IsAuthenticatedForInsight && !HasActiveSmartPlugs && !HasActiveThermostat;
        public bool IsAuthenticatedForInsightAndHasOnlyActiveSmartPlugs => IsAuthenticatedForInsight && HasActiveSmartPlugs && !HasActiveThermostat;
        public bool IsAuthenticatedForInsightAndHasOnlyActiveThermostat => IsAuthenticatedForInsight && !HasActiveSmartPlugs && HasActiveThermostat;
        public bool IsAuthenticatedForInsightAndHasActiveSmartPlugs => IsAuthenticatedForInsight && HasActiveSmartPlugs;
        public bool IsAuthenticatedForInsightAndHasNoActiveSmartPlugs => IsAuthenticatedForInsight && !HasActiveSmartPlugs;
        public bool IsAuthenticatedForInsightAndHasNoActiveThermostat => IsAuthenticatedForInsight && !HasActiveThermostat;

        public IWeatherViewModel WeatherInfoViewModel 
        { 
            get { return _weatherInfoViewModel; } 
            set { SetProperty(ref _weatherInfoViewModel, value); }
        }

        public IThermostatViewModel ThermostatViewModel
        {
            get { return _thermostatViewModel; }
            set { SetProperty(ref _thermostatViewModel, value); }
        }

        public ISmartPlugCollectionViewModel SmartPlugCollectionViewModel
        {
            get { return _smartPlugCollectionViewModel; }
            set { SetProperty(ref _smartPlugCollectionViewModel, value); }
        }

        public IModemViewModel ModemViewModel
        {
            get { return _modemViewModel; }
            set { SetProperty(ref _modemViewModel, value); }
        }

        public ILiveUsageViewModel LiveUsageViewModel
        {
            get { return _liveUsageViewModel; }
            set { SetProperty(ref _liveUsageViewModel, value); }
        }

        public ITipsViewModel TipsViewModel
        {
            get { return _tipsViewModel; }
            set { SetProperty(ref _tipsViewModel, value); }
        }

        public IBannerViewModel ThermostatOfflineBannerViewModel
        {
            get { return _thermostatOfflineBannerViewModel; }
            set { SetProperty(ref _thermostatOfflineBannerViewModel, value); }
        }

        /// <summary>
        /// The setter assigns the field directly rather than going through SetProperty, so
        /// assigning it raises no property-changed notification; the instance is created in
        /// InitializeBanners.
        /// </summary>
        public IBannerViewModel NotAuthenticatedBannerViewModel
        {
            get { return _notAuthenticatedBannerViewModel; }
            set { _notAuthenticatedBannerViewModel = value; }
        }
        #endregion

        #region Construction

        /// <summary>
        /// Children are created here, before any navigation, so LoadSettings and the reload methods
        /// can dereference them without null checks; InitializeBanners comes last and reads
        /// FixThermostatCommand.
        /// </summary>
        public HomeViewModel()
        {
            _loginMessageToken = Messenger.Subscribe<SuccesfulLoginMessage>(OnSuccesfulLogin);
            _logoutMessageToken = Messenger.Subscribe<SuccesfulLogoutMessage>(OnSuccesfulLogout);

            _accountProfileUpdatedToken = Messenger.Subscribe<AccountProfileUpdatedMessage>(OnAccountProfileUpdated);
            _accessTokenRefreshedToken = Messenger.Subscribe<AccessTokenRefreshedMessage>(OnAccessTokenRefreshed);
            _blacklistStateChangedToken = Messenger.Subscribe<BlackListStateChangedMessage>(OnBlacklistStateChanged);

            InitializeViewModels();
            InitializeBanners();
        }
        #endregion

        #region ViewModel-Lifecycle

            /// <summary>
            /// True whenever the weather child exists, which InitializeViewModels ensures,
            /// regardless of the home settings.
            /// </summary>
            public bool IsOutSideTemperatureWidgetVisible => WeatherInfoViewModel != null;

        /// <summary>
        /// LoadSettings runs first so that IsEnabled is set before the Reload methods started by
        /// ReloadHome test it.
        /// </summary>
        public override void OnNavigatedTo()
        {
            LoadSettings();

            if (_isFirstNavigation)
            {
                // Not awaited, so navigation completes while feedback setup and data loading
                // continue on a worker thread.
                Task.Run(async () =>
                {
                    InitializeFeedback(); // Initialize feedback directly after login, instead of after a page has navigated to
                    await InitializeHome();
                });
                _isFirstNavigation = false;
            }
            else
            {
                // Resuming runs on a worker thread, and ReloadHome starts its own background work,
                // so neither blocks the navigation.
                Task.Run(() =>
                {
                    LiveUsageViewModel.Resume();
                    TipsViewModel.Resume();
                });
                ReloadHome();
            }

            base.OnNavigatedTo();
        }

        /// <summary>
        /// Pauses live usage and tips while the page is away; a later OnNavigatedTo resumes them.
        /// </summary>
        public override void OnNavigatedFrom()
        {
            LiveUsageViewModel.Pause();
            TipsViewModel.Pause();
            base.OnNavigatedFrom();
        }
        #endregion

        #region Mothods

        #region Initialization

        /// <summary>
        /// Settings are copied to IsEnabled on the calling thread, and IsVisible is then mirrored
        /// on the main thread because the view binds to it; a widget switched off in settings is
        /// hidden and is skipped by the Reload methods.
        /// </summary>
        private void LoadSettings()
        {
            WeatherInfoViewModel.IsEnabled = HomeSettings.OutSideTemperatureIsVisible;
            LiveUsageViewModel.IsEnabled = HomeSettings.LiveUsageIsVisible;
            SmartPlugCollectionViewModel.IsEnabled = HomeSettings.SmartPlugsAreVisible;
            ModemViewModel.IsEnabled = HomeSettings.WiFiIsVisible;
            ThermostatViewModel.IsEnabled = HomeSettings.ThermostatIsVisible;

            InvokeOnMainThread(() =>
            {
                WeatherInfoViewModel.IsVisible = WeatherInfoViewModel.IsEnabled;
                LiveUsageViewModel.IsVisible = LiveUsageViewModel.IsEnabled;
                SmartPlugCollectionViewModel.IsVisible = SmartPlugCollectionViewModel.IsEnabled;
                ModemViewModel.IsVisible = ModemViewModel.IsEnabled;
                ThermostatViewModel.IsVisible = ThermostatViewModel.IsEnabled;
            });
        }

        /// <summary>
        /// Gives up without touching the feedback helper when there is no Insight access or the
        /// profile has no Insight attributes; a missing email becomes an empty string, while the
        /// full name is passed as it is.
        /// </summary>
        private void InitializeFeedback()
        {
            if (!IsAuthenticatedForInsight)
                return;

            var profile = _authenticationService.GetAccountInfo<Models.Profile.Profile>(LoginPlatform.DeltaInsight);
            if (profile.Attributes?.Insight == null)
                return;

            var feedbackHelper = Mvx.Resolve<IFeedbackHelper>();
                
            feedbackHelper.SetUserEmail = profile.Attributes.Insight.EmailAddress ?? string.Empty;
            feedbackHelper.SetUserName = profile.Attributes.Insight.FullName;
        }

        /// <summary>
        /// The modem, thermostat, smart plug and live usage children share one resolved
        /// IDataService, while weather and tips each resolve their own service.
        /// </summary>
        private void InitializeViewModels()
        {
            var dataService = Mvx.Resolve<IDataService>();
            ModemViewModel = new ModemViewModel(dataService, App.LocalizationProvider);
            ThermostatViewModel = new ThermostatViewModel(dataService);
            SmartPlugCollectionViewModel = new SmartPlugCollectionViewModel(dataService);
            WeatherInfoViewModel = new WeatherViewModel(Mvx.Resolve<IWeatherService>());
            LiveUsageViewModel = new LiveUsageViewModel(dataService);
            TipsViewModel = new TipsViewModel(Mvx.Resolve<IRssService>());
            HomeSettings = new HomeSettingsViewModel();
        }
        #endregion

        /// <summary>
        /// Without Insight access the account profiles are refreshed first, so that a newly granted
        /// authorization is already known before InitializeHome runs.
        /// </summary>
        protected override async Task OnRefresh()
        {
            base.OnRefresh();

            if (!IsAuthenticatedForInsight)
            {
                await Task.Run(async () => await _authenticationService.RefreshAccountProfiles(false));
            }

            await Task.Run(async () => await InitializeHome());
        }

        #region Callbacks
        private void OnSuccesfulLogin(SuccesfulLoginMessage loginMessage)
        {
        }

        /// <summary>
        /// The returned task of InitializeHome is not awaited, and tips reload on a worker thread,
        /// so the handler returns at once.
        /// </summary>
        private void OnSuccesfulLogout(SuccesfulLogoutMessage logoutMessage)
        {
            InitializeHome();
            
            Task.Run(() => TipsViewModel.Reload());
        }


        #endregion

        #region Initialize data

        /// <summary>
        /// Weather starts synchronously, and smart plugs, thermostat and live usage then load
        /// concurrently; the banners are updated only after all three finish, because the offline
        /// banner reads ThermostatViewModel.IsOffline.
        /// </summary>
        private async Task InitializeInsightWidgets()
        {
            InitializeOutSideTemperature();

            await Task.WhenAll(
                InitializeSmartPlugs(),
                InitializeThermostat(),
                InitializeLiveUsage());

            NotifyAboutInsightChanges();
        }

        /// <summary>
        /// The modem loads on a worker thread, and only the general banner is refreshed afterwards.
        /// </summary>
        private async Task InitializeInternetWidgets()
        {
            await Task.Run(InitializeModem);

            NotifyAboutInternetChanges();
        }

        /// <summary>
        /// Without an internet connection it returns before showing the busy indicator; tips are
        /// started without being awaited, so they are not covered by the busy state, which ends
        /// once the insight and internet groups both finish.
        /// </summary>
        private async Task InitializeHome()
        {
            if (!_connectivityService.InternetConnectionAvailable)
            {
                return;
            }

            SetBusyState(true);

            Task.Run(async () => await TipsViewModel.Initialize());
            await Task.WhenAll(InitializeInsightWidgets(), InitializeInternetWidgets());

            SetBusyState(false);
        }

        #endregion

        #region Init or reload specific widget

        /// <summary>
        /// Waits 1750 ms and then reloads smart plug, thermostat and modem state concurrently; each
        /// reload is skipped for a widget disabled in settings, live usage is not reloaded here,
        /// and afterwards the insight banners and the general banner are refreshed.
        /// </summary>
        private void ReloadHome()
        {
            if (!_connectivityService.InternetConnectionAvailable)
                return;

            Task.Run(async () =>
            {
                await Task.Delay(1750); //DelayTaskForConsistency
                await Task.WhenAll(
                    ReloadSmartPlugsState(),
                    ReloadThermostatState(),
                    ReloadModemState());

                NotifyAboutInsightChanges();
            });
        }

        private async Task InitializeLiveUsage()
        {
            await LiveUsageViewModel.Initialize();
        }

        private void InitializeOutSideTemperature()
        {
            WeatherInfoViewModel.Initialize();
        }

        private async Task InitializeThermostat()
        {
            await ThermostatViewModel.Initialize();
        }

        /// <summary>
        /// Skips the request when the thermostat widget is switched off in settings.
        /// </summary>
        private async Task ReloadThermostatState()
        {
            if (!ThermostatViewModel.IsEnabled)
                return;

            await ThermostatViewModel.LoadThermostatState();
        }

        private async Task InitializeSmartPlugs()
        {
            await SmartPlugCollectionViewModel.Initialize();
        }

        private async Task ReloadSmartPlugsState()
        {
            if (!SmartPlugCollectionViewModel.IsEnabled)
                return;

            await SmartPlugCollectionViewModel.Reload();
        }

        private async Task InitializeModem()
        {
            await ModemViewModel.Initialize();
        }

        /// <summary>
        /// Skips the request when the Wi-Fi widget is disabled; otherwise the modem state is loaded
        /// on a worker thread.
        /// </summary>
        private async Task ReloadModemState()
        {
            if (!ModemViewModel.IsEnabled)
                return;

            await Task.Run(ModemViewModel.LoadModemState);
        }
        #endregion

        #region Banners

        /// <summary>
        /// Both banners get localized texts here, while their visibility is set later by the Notify
        /// methods; the not-authenticated banner's action publishes a tab-bar message that switches
        /// to the Account tab.
        /// </summary>
        private void InitializeBanners()
        {
            _notAuthenticatedBannerViewModel = new BannerViewModel();
            _thermostatOfflineBannerViewModel = new BannerViewModel();

            var loc = App.LocalizationProvider;

            _thermostatOfflineBannerViewModel.BannerTitle = loc.GetText("", "HomeViewModel", "ThermostatOffline");
            _thermostatOfflineBannerViewModel.BannerMessage = loc.GetText("", "HomeViewModel", "FixThermostatOffline");
            _thermostatOfflineBannerViewModel.Action = FixThermostatCommand;

            _notAuthenticatedBannerViewModel.BannerTitle = loc.GetText("", "HomeViewModel", "NotYetAuthenticated");
            _notAuthenticatedBannerViewModel.BannerMessage = loc.GetText("", "HomeViewModel", "AuthenticateFirst");
            _notAuthenticatedBannerViewModel.Action = new MvxCommand(() =>
            {
                Messenger.Publish(new RequestTabbarNavigationMessage(this) { TabbarItemToNavigate = TabbarItem.Account });
            });
        }

        /// <summary>
        /// The banner is shown whenever there is no Delta authentication, and it is updated on the
        /// main thread because the view binds to it.
        /// </summary>
        private void NotifyAboutGeneralChanges()
        {
            InvokeOnMainThread(() =>
            {
                NotAuthenticatedBannerViewModel.IsVisible = !IsAuthenticatedForDelta;
            });
        }

        private void NotifyAboutInternetChanges()
        {
            NotifyAboutGeneralChanges();
        }

        /// <summary>
        /// The offline banner is shown only when there is Insight access and the thermostat child
        /// reports offline.
        /// </summary>
        private void NotifyAboutInsightChanges()
        {
            NotifyAboutGeneralChanges();

            InvokeOnMainThread(() =>
            {
                ThermostatOfflineBannerViewModel.IsVisible =
                    IsAuthenticatedForInsight && ThermostatViewModel.IsOffline;
            });
        }
        #endregion
        #endregion

        #region Commands

        #region OpenSettings

        /// <summary>
        /// Each get returns a new command that opens the home settings screen.
        /// </summary>
        public IMvxCommand SettingsCommand
        {
            get { return new MvxCommand(() => ShowViewModel<HomeSettingsViewModel>()); }
        }
        #endregion

        #region FixThermostatCommand

        private IMvxCommand FixThermostatCommand
        {
            // Opens the fix-offline URL, and the measurement parameter carries this screen's name
            // and a fixed label.
            get { return new MvxCommand(() => WebBrowser.OpenUrl(GlobalSettings.FixThermostatOfflineUrl, new MeasurementParameter {ScreenName = ScreenName, Label = "Thermostaat offline"})); }
        }
        #endregion
        #endregion

        #region Messages

        /// <summary>
        /// The general banner and tips are always refreshed; a DeltaInsight update reloads the
        /// insight widgets, a DeltaInternet update reloads the modem, and any other platform
        /// triggers nothing more; none of this sets the busy state.
        /// </summary>
        public void OnAccountProfileUpdated(AccountProfileUpdatedMessage accountProfileUpdatedMessage)
        {
            NotifyAboutGeneralChanges();

            Task.Run(() => TipsViewModel.Reload());
            if (accountProfileUpdatedMessage.Platform == LoginPlatform.DeltaInsight)
                Task.Run(async () => await InitializeInsightWidgets());

            if (accountProfileUpdatedMessage.Platform == LoginPlatform.DeltaInternet)
                Task.Run(async () => await InitializeInternetWidgets());
        }

        /// <summary>
        /// A refreshed token triggers a full InitializeHome on a worker thread, which still returns
        /// early when there is no connection.
        /// </summary>
        public void OnAccessTokenRefreshed(AccessTokenRefreshedMessage accessTokenRefreshedMessage)
        {
            Task.Run(InitializeHome);
        }

        private void OnBlacklistStateChanged (BlackListStateChangedMessage obj)
        {
            // To show the possible offline state message.
            Task.Run(ReloadModemState);
        }

        #endregion

        /// <summary>
        /// Releases all five subscriptions taken in the constructor before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            Messenger.Unsubscribe<SuccesfulLoginMessage>(_loginMessageToken);
            Messenger.Unsubscribe<SuccesfulLogoutMessage>(_logoutMessageToken);

            Messenger.Unsubscribe<AccountProfileUpdatedMessage>(_accountProfileUpdatedToken);
            Messenger.Unsubscribe<AccessTokenRefreshedMessage>(_accessTokenRefreshedToken);
            Messenger.Unsubscribe<BlackListStateChangedMessage>(_blacklistStateChangedToken);

            base.Dispose();
        }
    }
}
