/*
 * Builds the energy usage screen. It loads the user's devices from the data service and wraps each
 * device in a tile view model. The tiles are grouped into four titled sections: consumption,
 * target usage, production and smart plugs. Each section's collection goes into DataSource, and
 * its header goes at the same index in SectionsTitles. InitializeDevices does all loading and is
 * started from navigation, refresh and three messenger subscriptions. When devices of a kind or
 * the needed authentication are missing, teaser tiles and banners fill the gap. OnItemClicked
 * routes taps to history, product, account or target-usage pages.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using SmartHome.Navigation;
using System.Threading.Tasks;
using SmartHome.ViewModels;
using SmartHome.ViewModels.Deprecated;
using SmartHome.ViewModels.Interfaces;
using SmartHome.Messages;
using SmartHome.Models.Device;
using SmartHome.Common;
using MvvmCross.Platform;
using SmartHome.Models.Base.Energy;
using MvvmCross.Localization;
using SmartHome.Navigation.Parameters;
using Newtonsoft.Json;
using SmartHome.Services.Interface;

namespace SmartHome
{
    /// <summary>
    /// The three device tile collections and TargetUsages are created in ResetCollections. After
    /// that, loads only clear and refill the tile collections, so bound views keep the same
    /// instances. DataSource and SectionsTitles are replaced with new lists on every load.
    /// </summary>
    public class UsageViewModel : BaseViewModel, IUsageViewModel
    {
        DeviceList _allDevices;
        public ObservableCollection<IBaseViewModel> ConsumingSmartplugDevices { get; set;}
        public ObservableCollection<IBaseViewModel> ConsumingSmartmeterDevices { get; set;}
        public ObservableCollection<IBaseViewModel> ProducingDevices { get; set; }
        public ObservableCollection<IBaseViewModel> TargetUsages { get; set; }

		/// <summary>
		/// Setting the list also notifies the four Has* flags, because they are computed from it
		/// and have no setters of their own.
		/// </summary>
		public DeviceList AllDevices
		{
            get { return _allDevices; }
			set
			{
                SetProperty(ref _allDevices, value);
				RaisePropertyChanged(() => HasDevices);
				RaisePropertyChanged(() => HasSmartPlugs);
				RaisePropertyChanged(() => HasSmartmeterDevices);
				RaisePropertyChanged(() => HasProducingDevices);
			}
		}

		/// <summary>
		/// Header per section: the entry at index i describes the collection at index i in
		/// DataSource, so both must be filled in the same order.
		/// </summary>
		public ObservableCollection<UsageHeaderViewModel> _sectionsTitles;
		public ObservableCollection<UsageHeaderViewModel> SectionsTitles
		{
			get { return _sectionsTitles; }
			set
			{
				SetProperty(ref _sectionsTitles, value);
			}
		}
      

		List<ObservableCollection<IBaseViewModel>> _dataSource;
		public List<ObservableCollection<IBaseViewModel>> DataSource
		{
			get { return _dataSource; }
			set
			{
				SetProperty(ref _dataSource, value);
			}
		}

		/// <summary>
		/// Kept so Dispose can unsubscribe the three message handlers.
		/// </summary>
		readonly MvxSubscriptionToken _accountProfileUpdatedToken;
		readonly MvxSubscriptionToken _accessTokenRefreshedToken;
		readonly MvxSubscriptionToken _logoutMessageToken;
		readonly IDataService _dataService;

		/// <summary>
		/// Collections are created before the subscriptions, so a message handler that calls
		/// InitializeDevices finds them non-null.
		/// </summary>
		public UsageViewModel(IDataService dataService)
		{
			_dataService = dataService;
            ResetCollections();
			TargetUsageUnLockAction = new MvxCommand(ShowTargetUsageLocked);
			TargetUsageItemCommand = new MvxCommand<TargetUsageItemViewModel>(TargetUsageSelected);
			_accountProfileUpdatedToken = Messenger.Subscribe<AccountProfileUpdatedMessage>(OnAccountProfileUpdated);
			_logoutMessageToken = Messenger.Subscribe<SuccesfulLogoutMessage>(OnSuccesfulLogout);
			_accessTokenRefreshedToken = Messenger.Subscribe<AccessTokenRefreshedMessage>(OnAccessTokenRefreshed);
			ViewStateRefreshThreshold = TimeSpan.FromSeconds(10);
		}

		/// <summary>
		/// Null and teaser items are ignored. Otherwise the user must confirm a dialog before the
		/// target-usage page for the item's energy type opens with a tracking parameter. Energy
		/// types other than electricity and gas match no case and open nothing.
		/// </summary>
		async void TargetUsageSelected(TargetUsageItemViewModel item)
		{
			if (item == null || item.IsTeaser)
			{
				return;
			}

			var localizationProvider = App.LocalizationProvider;

			var confirmed =
				await
					_userDialogs.ConfirmAsync(localizationProvider.GetText("", "UsageViewModel", "TargetUsageDescription"),
						localizationProvider.GetText("", "UsageViewModel", "TargetUsage"),
						localizationProvider.GetText("", "UsageViewModel", "TargetUsageOk"),
						localizationProvider.GetText("", "UsageViewModel", "TargetUsageCancel"));

			if (!confirmed)
				return;

			var measurement = new MeasurementParameter(ScreenName, "outgoing link",
				"click", $"Doelverbruik {item.EnergyType} pagina openen");

			switch (item.EnergyType)
			{
				case EnergyType.Electricity:
					WebBrowser.OpenUrl(GlobalSettings.TargetUsageEnergyUrl, measurement);
					break;
				case EnergyType.Gas:
					WebBrowser.OpenUrl(GlobalSettings.TargetUsageGasUrl, measurement);
					break;
			}
		}

        /// <summary>
        /// Bound to TargetUsageUnLockAction; it only shows an alert and unlocks nothing itself.
        /// </summary>
        void ShowTargetUsageLocked()
        {
            var localizationProvider = App.LocalizationProvider;

            _userDialogs.Alert( localizationProvider.GetText("", "UsageViewModel", "TargetUsageLocked"),
                                localizationProvider.GetText("", "UsageViewModel", "TargetUsage"));
        }

		/// <summary>
		/// Each flag is false when the list or the group is null as well as when it is empty.
		/// </summary>
		public bool HasDevices => AllDevices?.Devices?.Any() ?? false;
		public bool HasSmartPlugs => AllDevices?.ConsumingSmartplugDevices?.Any() ?? false;
		public bool HasSmartmeterDevices => AllDevices?.ConsumingSmartmeterDevices?.Any() ?? false;
		public bool HasProducingDevices => AllDevices?.ProducingDevices?.Any() ?? false;

		/// <summary>
		/// A widget counts as locked when any of its tiles is locked; InitializeDevices locks a
		/// tile exactly when its device is a teaser.
		/// </summary>
		public bool SmartplugsWidgetIsLocked => ConsumingSmartplugDevices?.Any(d => d.IsLocked) ?? false;

		public bool SmartmetersWidgetIsLocked => ConsumingSmartmeterDevices?.Any(d => d.IsLocked) ?? false;

		public bool ProducersWidgetIsLocked => ProducingDevices?.Any(d => d.IsLocked) ?? false;

		/// <summary>
		/// The target usage widget is locked whenever the user lacks insight authentication,
		/// independent of the devices.
		/// </summary>
		public bool TargetUsagesWidgetIsLocked => !_authenticationService.IsAuthenticatedForInsight;

		/// <summary>
		/// Today's date in a localized month-and-year pattern with App.Culture; it is read when the
		/// target-usage section title is built.
		/// </summary>
		public string MonthName
        {
            get
            {
                return DateTime.Today.ToString(App.LocalizationProvider.GetText("", "DateFormat", "MonthNameYear"), App.Culture);
            }
        }

		IBannerViewModel _topBanner;
		public IBannerViewModel TopBanner
		{
			get 
			{ 
				return _topBanner; 
			}
			set 
			{ 
				SetProperty(ref _topBanner, value);
			}
		}

		IBannerViewModel _smartPlugsBanner;
		public IBannerViewModel SmartPlugsBanner
		{
			get
			{
				return _smartPlugsBanner;
			}
			set
			{
				SetProperty(ref _smartPlugsBanner, value);
			}
		}

		/// <summary>
		/// The load runs on a worker thread; InitializeDevices sends its changes to bound
		/// collections through InvokeOnMainThread.
		/// </summary>
		protected override async Task OnRefresh()
		{
			base.OnRefresh();

			await Task.Run(async () =>
				   {
					   await InitializeDevices();
				   });
		}

		/// <summary>
		/// Does nothing offline. A missing or empty device list triggers a full load. If tiles
		/// already exist and NeedsStateRefresh is true, only their usage is reloaded after a 1.2
		/// second delay, keeping tiles and sections. Neither task is awaited, so base.OnNavigatedTo
		/// runs immediately.
		/// </summary>
		public override void OnNavigatedTo()
		{
            if (_connectivityService.InternetConnectionAvailable)
            {
                if (AllDevices?.Devices == null ||
                    !AllDevices.Devices.Any())
                {
                    Task.Run(async () =>
                         {
                             await InitializeDevices();
                         });
                }
                else if (NeedsStateRefresh)
                {
                    Task.Run(async () =>
                         {
                             await Task.Delay(1200);
                             
                             LoadUsageForAllTiles();
                         });
                }
            }

			base.OnNavigatedTo();
		}

        /// <summary>
        /// Chooses the top banner by priority. Without IsAuthenticatedForDELTA it leads to the
        /// Account tab. Without insight authentication it links to an info page. With any teaser
        /// smart-meter tile it links to an ordering page. Example: a user with both authentications
        /// but only teaser smart meters gets the third banner. Otherwise it returns an invisible
        /// banner rather than null.
        /// </summary>
        IBannerViewModel CreateTopbanner()
        {
			if (!_authenticationService.IsAuthenticatedForDELTA)
			{
				return new BannerViewModel
				{
					IsVisible = true,
					BannerTitle = App.LocalizationProvider.GetText("", "HomeViewModel", "NotYetAuthenticated"),
					BannerMessage = App.LocalizationProvider.GetText("", "HomeViewModel", "AuthenticateFirst"),
					Action = new MvxCommand(() =>
					{
						Messenger.Publish(new RequestTabbarNavigationMessage(this)
						{
							TabbarItemToNavigate = Common.Enums.TabbarItem.Account
						});
					})
				};
			}

			if (!_authenticationService.IsAuthenticatedForInsight)
            {
                return new BannerViewModel
				{
					IsVisible = true,
					BannerTitle = App.LocalizationProvider.GetText("", "HomeViewModel", "InsightsBannerTitle"),
					BannerMessage = App.LocalizationProvider.GetText("", "HomeViewModel", "InsightsBannerText"),
                    Action = new MvxCommand(() =>
                    {
						WebBrowser.OpenUrl(GlobalSettings.DeltaMoreInfoInsightUrl, true);
                    })
				};
            }

			// The cast holds because InitializeDevices adds only IUsageTileViewModel instances to
			// this collection.
			var consumingSmartmeters = ConsumingSmartmeterDevices.Cast<IUsageTileViewModel>();
			if (consumingSmartmeters.Any(x => x.Device.IsTeaser))
			{
				return new BannerViewModel
				{
					IsVisible = true,
					BannerTitle = App.LocalizationProvider.GetText("", "HomeViewModel", "NeedMoreInsights"),
					BannerMessage = App.LocalizationProvider.GetText("", "HomeViewModel", "OrderSmartmeters"),
					Action = new MvxCommand(() =>
					{
						WebBrowser.OpenUrl(GlobalSettings.DeltaMoreInfoSmartmetersUrl, true);
					})
				};
			}

			return new BannerViewModel
			{
				IsVisible = false
			};
        }

        /// <summary>
        /// Smart meter, smart plug and producer tiles in that order; target usage tiles are left
        /// out and handled separately by LoadUsageForAllTiles.
        /// </summary>
        IEnumerable<IUsageTileViewModel> GetAllTiles()
        {
            var tiles = new List<IBaseViewModel>();

            tiles.AddRange(ConsumingSmartmeterDevices.Select(tile => tile));
            tiles.AddRange(ConsumingSmartplugDevices.Select(tile => tile));
            tiles.AddRange(ProducingDevices.Select(tile => tile));

			return tiles.Cast<IUsageTileViewModel>();
		}

        /// <summary>
        /// Refreshes usage on the existing tiles without rebuilding sections. Target usage tiles
        /// get Load(null) here, while InitializeDevices passes them the device list.
        /// </summary>
        public void LoadUsageForAllTiles()
        {
            foreach (var tile in GetAllTiles())
            {
                tile.LoadUsage();
            }

            foreach (var tile in TargetUsages)
            {
                ((TargetUsageItemViewModel)tile).Load(null);
            }
        }

        /// <summary>
        /// The two target usage tiles, electricity then gas, are created only here, so they persist
        /// across loads and InitializeDevices just reconfigures them.
        /// </summary>
        void ResetCollections()
        {
            AllDevices = new DeviceList();
            ProducingDevices = new ObservableCollection<IBaseViewModel>();
            ConsumingSmartmeterDevices = new ObservableCollection<IBaseViewModel>();
            ConsumingSmartplugDevices = new ObservableCollection<IBaseViewModel>();

            DataSource = new List<ObservableCollection<IBaseViewModel>>();
            SectionsTitles = new ObservableCollection<UsageHeaderViewModel>();

			TargetUsages = new ObservableCollection<IBaseViewModel>
			{
				new TargetUsageItemViewModel(Mvx.Resolve<IDataService>(), EnergyType.Electricity),
				new TargetUsageItemViewModel(Mvx.Resolve<IDataService>(), EnergyType.Gas)
			};
        }

        /// <summary>
        /// Returns at once when offline or already busy. Otherwise it clears the sections and
        /// fetches the devices. It then configures the target usage tiles, fills the three tile
        /// collections with real devices or teasers, and finally builds banners and sections.
        /// withUsage asks the service for current usage, so tiles that already carry usage
        /// attributes skip their own LoadUsage.
        /// </summary>
        public async Task InitializeDevices(bool withUsage = false)
		{
            if (_connectivityService.InternetConnectionAvailable && !IsBusy)
			{
				SetBusyState(true);

                // Authentication is read once up front, so the whole load uses the same state even
                // if it changes meanwhile.
                var hasDelta = _authenticationService.IsAuthenticatedForDELTA;
				var hasInsights = _authenticationService.IsAuthenticatedForInsight;

				try
				{
					// Groups requested from the service: gas consumption, electricity consumption
					// and electricity production.
					var groupRequest = new List<EnergyTypeGroupRequest>()
					{
						new EnergyTypeGroupRequest()
						{
							EnergyType = EnergyType.Gas,
							IsProducer = false
						},
						new EnergyTypeGroupRequest()
						{
							EnergyType = EnergyType.Electricity,
							IsProducer = false
						},
						new EnergyTypeGroupRequest()
						{
							EnergyType = EnergyType.Electricity,
							IsProducer = true
						}
                    };

					// Cleared on the main thread because views are bound to these collections.
					InvokeOnMainThread(() =>
				   {
					   DataSource = new List<ObservableCollection<IBaseViewModel>>();
					   SectionsTitles = new ObservableCollection<UsageHeaderViewModel>();

					   ConsumingSmartmeterDevices.Clear();
					   ConsumingSmartplugDevices.Clear();
					   ProducingDevices.Clear();
				   });

					// Assigning through the property raises the Has* flags for the new list, which
					// the branches below rely on.
					AllDevices = await _dataService.GetAllDevices(loadActualMeasurement: false, loadActualUsage: withUsage, energyTypesToGroupOn: groupRequest);

					RaisePropertyChanged(() => TargetUsagesWidgetIsLocked);

					var targetUsageTiles = TargetUsages.Cast<TargetUsageItemViewModel>();

					foreach (var targetUsageViewModel in targetUsageTiles)
					{
						// Each tile starts unmarked so that at most one ends up marked as last
						// teaser. With insight access each tile is enabled and loaded from the
						// devices; without it each becomes a teaser.
						targetUsageViewModel.IsLastTeaser = false;

						if (hasInsights)
						{
							targetUsageViewModel.IsTeaser = false;
							targetUsageViewModel.IsLocked = false;
							targetUsageViewModel.Load(AllDevices?.Devices);
						}
						else
						{
							targetUsageViewModel.SetTeaser();
						}
					}

					// Example: without insight access both tiles are teasers, so the gas tile,
					// being last, gets IsLastTeaser; with access no tile is a teaser and none is
					// marked.
					if (targetUsageTiles.Any(tile => tile.IsTeaser))
					{
						targetUsageTiles.LastOrDefault(tile => tile.IsTeaser).IsLastTeaser = true;
					}

					if (AllDevices != null)
					{
						// Real smart plugs when there are any, otherwise the service's teaser
						// smart plugs, so the section shows placeholders instead of staying empty.
						var teaserTiles = HasSmartPlugs ? AllDevices.ConsumingSmartplugDevices : _dataService.GetTeaserSmartPlugs();

						foreach (var item in teaserTiles)
						{
							// A fresh tile is resolved per device and locked exactly when the
							// device is a teaser.
							var deviceTile = Mvx.Resolve<IUsageTileViewModel>();

							deviceTile.Device = item;
							deviceTile.IsLocked = item.IsTeaser;

							try
							{
							    // Both notifications follow each add, because
							    // SmartplugsWidgetIsLocked is computed from the collection's
							    // tiles.
							    InvokeOnMainThread(() =>
							    {
							        ConsumingSmartplugDevices.Add(deviceTile);
							        RaisePropertyChanged(() => ConsumingSmartplugDevices);
							        RaisePropertyChanged(() => SmartplugsWidgetIsLocked);
							    });

								// Usage is fetched per tile only when the device came without
								// usage attributes, as happens when withUsage is false.
								if (item.ActualUsage?.Attributes == null)
								{
									deviceTile.LoadUsage();
								}
							}
							catch (Exception)
							{
							}
						}

						// Same pattern for smart meters, except that resolving and configuring the
						// tile are inside the try as well, so a tile that fails there is skipped.
						teaserTiles = HasSmartmeterDevices
							? AllDevices.ConsumingSmartmeterDevices
							: _dataService.GetTeaserSmartMeters();

						foreach (var item in teaserTiles)
						{
							try
							{
								var deviceTile = Mvx.Resolve<IUsageTileViewModel>();

								deviceTile.Device = item;
								deviceTile.IsLocked = item.IsTeaser;

								InvokeOnMainThread(() =>
								{
									ConsumingSmartmeterDevices.Add(deviceTile);
									RaisePropertyChanged(() => ConsumingSmartmeterDevices);
									RaisePropertyChanged(() => SmartmetersWidgetIsLocked);
								});

								if (item.ActualUsage?.Attributes == null)
								{
									deviceTile.LoadUsage();
								}

							}
							catch (Exception)
							{
							}
						}

						teaserTiles = HasProducingDevices
							? AllDevices.ProducingDevices
							: _dataService.GetTeaserProductionMeters();

						// The producer loop has no try of its own, so an exception here reaches
						// the outer catch and ends the load with a service error message.
						foreach (var item in teaserTiles)
						{
                            var deviceTile = Mvx.Resolve<IUsageTileViewModel>();

							deviceTile.Device = item;
							deviceTile.IsLocked = item.IsTeaser;

							InvokeOnMainThread(() =>
							{
								ProducingDevices.Add(deviceTile);
								RaisePropertyChanged(() => ProducingDevices);
								RaisePropertyChanged(() => ProducersWidgetIsLocked);
							});

							if (item.ActualUsage?.Attributes == null)
							{
								deviceTile.LoadUsage();
							}
                        }
					}

					InvokeOnMainThread(() =>
					   {
						   TopBanner = CreateTopbanner();

							// Visible only with insight access and at least one teaser smart plug
							// tile, i.e. when the user has no real smart plugs.
							SmartPlugsBanner = new BannerViewModel
							{
								IsVisible = hasInsights && ConsumingSmartplugDevices.Cast<IUsageTileViewModel>()
									.Any(x => x.Device.IsTeaser),
							    BannerTitle = App.LocalizationProvider.GetText("", "UsageViewModel", "SmartplugsBannerTitle"),
							    BannerMessage =App.LocalizationProvider.GetText("", "HomeViewModel", "OrderSmartPlugs"),
							    Action = new MvxCommand(() =>
							    {
							        WebBrowser.OpenUrl(GlobalSettings.DeltaOrderProductsUri, true);
							    })
							};

						   // Sections are added only when the user has at least one device;
						   // otherwise DataSource and SectionsTitles stay empty. The order fixes
						   // the indices: 0 consumption, 1 target usage, 2 production, 3 smart
						   // plugs. A device section is Active when it has real devices and none
						   // of its tiles is a teaser.
						   if (HasDevices)
						   {
							   DataSource.Add(ConsumingSmartmeterDevices);
							   SectionsTitles.Add(new UsageHeaderViewModel
						       {
						           Title =  App.LocalizationProvider.GetText("", "UsageViewModel", "Consumption"),
						           Active = HasSmartmeterDevices && !ConsumingSmartmeterDevices.Cast<IUsageTileViewModel>()
						                        .Any(x => x.Device.IsTeaser),
						           Banner = TopBanner,
						       });

							   // The target usage section is active exactly when the user has
							   // insight authentication.
							   DataSource.Add(TargetUsages);
							   SectionsTitles.Add(new UsageHeaderViewModel
							   {
								   Title = App.LocalizationProvider.GetText("", "UsageViewModel", "TargetUsageTitle", MonthName),
                                   Active = !TargetUsagesWidgetIsLocked
							   });
						       
							   DataSource.Add(ProducingDevices);
							   SectionsTitles.Add(new UsageHeaderViewModel
						       {
						           Title = App.LocalizationProvider.GetText("", "UsageViewModel", "Production"),
						           Active = HasProducingDevices && !ProducingDevices.Cast<IUsageTileViewModel>()
						                        .Any(x => x.Device.IsTeaser),
						           Producers = true                                                                                                                                                                     
						       });

							   DataSource.Add(ConsumingSmartplugDevices);
							   SectionsTitles.Add(new UsageHeaderViewModel
							   {
								   Title = App.LocalizationProvider.GetText("", "UsageViewModel", "SmartPlugs"), 
								   Active = HasSmartPlugs && !ConsumingSmartplugDevices.Cast<IUsageTileViewModel>()
										.Any(x => x.Device.IsTeaser),
								   Banner = SmartPlugsBanner,
                               });
						    }
					   });

					// Cleared here and in the catch, so every path through the try releases the
					// busy state for the next load.
					SetBusyState(false);
				}
				catch (Exception)
				{
					SetBusyState(false);
					// The sections were cleared above, so the failure is shown instead of an empty
					// screen; a refresh loads them again.
					Messenger.Publish(new ServiceErrorMessage(this));
				}
			}
		}

		public ICommand TargetUsageUnLockAction { get; }
		public ICommand TargetUsageItemCommand { get; }
 
		/// <summary>
		/// Created on first read and reused afterwards.
		/// </summary>
		MvxCommand<IBaseViewModel> _onItemClickedCommand;
		public IMvxCommand OnItemClicked
        {
            get
            {
				return _onItemClickedCommand = _onItemClickedCommand ?? new MvxCommand<IBaseViewModel>(selectedItem =>
		        {
					// Target usage tiles go through TargetUsageItemCommand, which asks for
					// confirmation before opening the page.
					if (selectedItem is TargetUsageItemViewModel)
					{
						TargetUsageItemCommand.Execute(selectedItem);
						return;
					}

					var item = selectedItem as IUsageTileViewModel;

					if (item == null)
					{
						return;
					}

					// Activation devices route by authentication: to the Account tab without
					// IsAuthenticatedForDELTA, to the InsightLOS product page without insight
					// access. With both, the tap does nothing.
					if (item.Device.IsActivationDevice)
					{
						if (!_authenticationService.IsAuthenticatedForDELTA)
						{
							Messenger.Publish(new RequestTabbarNavigationMessage(this)
							{
								TabbarItemToNavigate = Common.Enums.TabbarItem.Account
							});

							return;
						}

						if (!_authenticationService.IsAuthenticatedForInsight)
						{
							ShowViewModel<ProductViewModel>(new ProductParameter
							{
								ProductId = (int)DeltaProduct.ProductId.InsightLOS
							});
                            
							return;
						}
					}
					else if (!item.Device.IsTeaser)
					{
						// The device and its group ids travel as JSON strings in the navigation
						// parameter; missing group ids become an empty list.
						var isGroupOfDevices = item.Device.IsGroupOfDevices;
						var relatedDevices = JsonConvert.SerializeObject(item.Device?.DeviceIdsInGroup ?? new List<string>());
						var device = JsonConvert.SerializeObject(item.Device);

						Measurements.TrackEvent(ScreenName, "buttons", "click", item.Device.DisplayName);
						ShowViewModel<UsageHistoryViewModel>(new UsageHistoryParameter
						{
							SerializedDevice = device,
							IsGroupOfDevices = isGroupOfDevices,
							GroupedDeviceIdsAsString = relatedDevices
						});
					}             
				});
            }
        }

        /// <summary>
        /// Only profile updates for the insight platform or all platforms reload the devices.
        /// </summary>
        void OnAccountProfileUpdated(AccountProfileUpdatedMessage accountProfileUpdatedMessage)
        {
            if (accountProfileUpdatedMessage.Platform == Common.Enums.LoginPlatform.DeltaInsight ||
                accountProfileUpdatedMessage.Platform == Common.Enums.LoginPlatform.All)
            {
                Task.Run(async () =>
                     {
						await InitializeDevices();
                     });
            }
        }

 		/// <summary>
 		/// Reloads after a token refresh so calls made with an expired token are repeated; a load
 		/// already running makes this one return at once.
 		/// </summary>
 		void OnAccessTokenRefreshed(AccessTokenRefreshedMessage message)
		{
			Task.Run(async () =>
			{
				await InitializeDevices();
			});
		}

        /// <summary>
        /// Reloads so tiles, banners and sections follow the authentication state after logout.
        /// </summary>
        void OnSuccesfulLogout(SuccesfulLogoutMessage logoutMessage)
        {
            Task.Run(async () =>
                 {
					await InitializeDevices();
                 });
        }

		/// <summary>
		/// Unsubscribes all three handlers before the base dispose, so no message can start a load
		/// afterwards.
		/// </summary>
		public override void Dispose()
		{
			Messenger.Unsubscribe<AccountProfileUpdatedMessage>(_accountProfileUpdatedToken);
			Messenger.Unsubscribe<SuccesfulLogoutMessage>(_logoutMessageToken);
			Messenger.Unsubscribe<AccessTokenRefreshedMessage>(_accessTokenRefreshedToken);
			
			base.Dispose();
		}
    }
}
