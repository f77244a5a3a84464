/*
 * Sets up the application: it fills the MvvmCross IoC container with services, plugins and view
 * models, picks the first screen, and exposes static localization helpers. Initialize first
 * registers, by convention, the creatable types whose names end in "Service". It then registers
 * the plugins, then the explicit lazy service factories, then the view-model type mappings, and
 * finally the start view model. The text provider assigned during plugin registration backs
 * Culture and Translate; until it is assigned, the getter resolves a provider from the container
 * instead. Culture is read once from the "General"/"Culture" text and then cached.
 */
using System;

using MvvmCross.Plugins.Json;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform;
using MvvmCross.Localization;
using Acr.UserDialogs;
using SmartHome.Common;
using SmartHome.Localization;
using SmartHome.Common.Enums;
using SmartHome.Services.Implementation;
using SmartHome.Services.Interface;
using SmartHome.ViewModels;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome
{
    public class App : MvxApplication
    {
        /// <summary>
        /// Holds the provider assigned in RegisterPlugins; while it is still null,
        /// LocalizationProvider resolves one from the container on every read.
        /// </summary>
        private static IMvxTextProvider _localizationProvider = null;
        /// <summary>
        /// Filled on the first Culture read and never cleared, so a later change of text provider
        /// does not change the cached culture.
        /// </summary>
        private static System.Globalization.CultureInfo _culture = null;

        /// <summary>
        /// Get instance to the text provider
        /// </summary>
        public static IMvxTextProvider LocalizationProvider
        {
            get 
            {
                if (_localizationProvider == null)
                    return Mvx.Resolve<IMvxTextProvider>();
                else
                    return _localizationProvider;
            }
            private set { _localizationProvider = value; }
        }

        /// <summary>
        /// Get Culture of current localization
        /// (from strings file key 'Culture' placed in General section
        /// </summary>
        public static System.Globalization.CultureInfo Culture
        {
            get
            {
                if (_culture == null)
                    _culture = new System.Globalization.CultureInfo(LocalizationProvider.GetText(string.Empty, "General", "Culture"));
                
                return _culture;
            }
        }

        /// <summary>
		/// Returns the localized text for the given key and throws an exception if the key is not available. 
		/// </summary>
		public static string Translate(string typeKey, string name, params object[] args)
		{
			// store in local string because it may have disappeared by the time we throw an exception.
			string value = LocalizationProvider.GetText(string.Empty, typeKey, name, args) ?? string.Empty;

			// A null result was already turned into an empty string above, so both a missing entry
			// and an empty entry end up here. For example, Translate("General", "Loading") with no
			// such entry throws with the message Key 'General.Loading' not found in resx.
			if (string.IsNullOrEmpty(value))
				throw new ArgumentException(string.Format("Key '{0}.{1}' not found in resx", typeKey, name));

			return value;
		}

        /// <summary>
		/// Initialize the app, ioc and other lazy singleton.
		/// </summary>
		public override void Initialize()
        {
            base.Initialize();

            // Registers each creatable type in the app's assembly whose name ends in "Service"
            // against the interfaces it implements, and builds it on first resolve.
            CreatableTypes()
            .EndingWith("Service")
            .AsInterfaces()
            .RegisterAsLazySingleton();

            // Plugins are registered before the services because the service factories below
            // resolve the messenger and user dialogs when they are first built.
            RegisterPlugins();
            RegisterServices();
			RegisterViewModels();
            // Only names the first view model to show on start; it is created later, once all the
            // registrations above exist.
            StartApplication();
        }

        private void StartApplication()
        {
            RegisterAppStart<TabBarViewModel>();
        }

        /// <summary>
        /// Register the service as lazy singleton in ioc
		/// </summary>
		private void RegisterServices()
        {
            // Each factory here runs once, on first resolve, and its result is reused afterwards.
            // Dependencies are resolved inside the lambdas, so the order of these calls only needs
            // every dependency to be registered before the first resolve.
            Mvx.LazyConstructAndRegisterSingleton<IYahooWeatherProvider>(() =>
            {
                return new WeatherProvider(
                    "YOUR_YAHOO_CONSUMER_KEY",
                    "YOUR_YAHOO_CONSUMER_SECRET"
                );
            });

            Mvx.LazyConstructAndRegisterSingleton<IAccountStoreService>(() =>
            {
                return new AccountStoreService();
            });

            Mvx.LazyConstructAndRegisterSingleton<IAuthenticationService>(() =>
            {
                return new AuthenticationService(
                    Mvx.Resolve<IMvxMessenger>(),
                    Mvx.Resolve<IAccountStoreService>()
                );
            });

            Mvx.LazyConstructAndRegisterSingleton<IConnectivityService>(() =>
            {
                return new ConnectivityService(
                    Mvx.Resolve<IMvxMessenger>(),
                    Mvx.Resolve<IUserDialogs>()
                );
            });

            // Resolving this also builds the authentication and connectivity singletons if they
            // have not been built yet.
            Mvx.LazyConstructAndRegisterSingleton<IRestService>(() =>
            {
                return new RestService(
                    Mvx.Resolve<IAuthenticationService>(),
                    Mvx.Resolve<IConnectivityService>(),
                    Mvx.Resolve<IMvxMessenger>()
                );
            });

            // Receives the same authentication instance that RestService was given.
            Mvx.LazyConstructAndRegisterSingleton<IDataService>(() =>
            {
                return new DataService(
                    Mvx.Resolve<IRestService>(),
                    Mvx.Resolve<IAuthenticationService>()
                );
            });

            Mvx.LazyConstructAndRegisterSingleton<IChartService>(() =>
            {
                return new DeviceChartService();
            });

            Mvx.LazyConstructAndRegisterSingleton<IThermostatChartService>(() =>
            {
                return new ThermostatChartService();
            });

            
            Mvx.LazyConstructAndRegisterSingleton<IRssService>(() =>
            {
                return new RssService(
                    Mvx.Resolve<IConnectivityService>()
                );
            });

            Mvx.LazyConstructAndRegisterSingleton<IWeatherService>(() =>
            {
                return new WeatherService(
                    Mvx.Resolve<IConnectivityService>(),
                    Mvx.Resolve<IYahooWeatherProvider>()
                );
            });

            Mvx.LazyConstructAndRegisterSingleton<IProductService>(() =>
            {
                return new ProductService(
                    Mvx.Resolve<IAuthenticationService>()
                );
            });
            
        }

        /// <summary>
        /// Register common plugin instance and their dependent plugin in ioc
        /// </summary>
        private void RegisterPlugins()
        {
            // for localization translation hook
            LocalizationProvider = new ResxTextProvider(Localization.Strings.ResourceManager);
            // Registering the very instance assigned to the static property makes Mvx.Resolve and
            // App.LocalizationProvider return one object.
            Mvx.RegisterSingleton<IMvxTextProvider>(LocalizationProvider);

            // for messenging (MVVM)
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());

            // for UI dialog
            Mvx.RegisterSingleton<IUserDialogs>(UserDialogs.Instance);

            // for JSON deserialization
            Mvx.RegisterType<IMvxJsonConverter, MvxJsonConverter>();
        }

        /// <summary>
        /// Register the all viewmodel in ioc for necessary for the link it into views
        /// </summary>
        private void RegisterViewModels()
        {
            // RegisterType hands out a fresh instance on every resolve, unlike the lazy singletons
            // registered in RegisterServices.
            Mvx.RegisterType<IActivitiesViewModel, ActivitiesViewModel>();
            Mvx.RegisterType<ISettingsViewModel, SettingsViewModel>();
            Mvx.RegisterType<IDevicesViewModel, DevicesViewModel>();
            Mvx.RegisterType<IUsageViewModel, UsageViewModel>();
            Mvx.RegisterType<IUsageTileViewModel, UsageTileViewModel>();
            Mvx.RegisterType<IUsageHistoryViewModel, UsageHistoryViewModel>();
            Mvx.RegisterType<IThermostatUsageHistoryViewModel, ThermostatUsageHistoryViewModel>();
            Mvx.RegisterType<ILoginViewModel, LoginViewModel>();
            Mvx.RegisterType<IActivationViewModel, ActivationViewModel>();
            Mvx.RegisterType<IModemAdvicesViewModel, ModemAdvicesViewModel>();
            Mvx.RegisterType<IModemAdviceCategoryViewModel, ModemAdviceCategoryViewModel>();
        }
    }
}
