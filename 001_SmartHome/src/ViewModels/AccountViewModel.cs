/*
 * Drives the account screen: it loads the signed-in account, the profile state and the connectable
 * products, and exposes them as bindable lists, flags and account-button styling. Loading goes
 * through Initialize, which starts on navigation while no products are held and again whenever a
 * logout, profile update or invalid profile state message arrives. Setting DeltaAccount or
 * AllProducts raises change notifications for every property derived from them, so the getters
 * hold no state of their own. A flag shared by the message handlers and OnNavigatedTo decides
 * whether a later navigation refreshes the profiles, and RefreshProfiles does nothing while IsBusy
 * is set.
 */
using Acr.UserDialogs;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Messages;
using SmartHome.Models.Profile;
using SmartHome.Navigation.Parameters;
using SmartHome.Services;
using SmartHome.Services.Interface;
using SmartHome.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;



namespace SmartHome.ViewModels
{
    public class AccountViewModel : BaseViewModel, IAccountViewModel
    {
        #region Member variables

        /// <summary>
        /// Set to true when a profile state message reports an invalid profile or REST response.
        /// Cleared on logout, on a valid state message, and on an update message whose
        /// AllProfilesAreValid is true. OnNavigatedTo reads it to refresh profiles when products
        /// are already loaded.
        /// </summary>
        private bool ForceAccountprofileRefreshOnNavigation = false;
        private readonly IProductService _productService;
        /// <summary>
        /// The three subscription tokens are kept so Dispose can unsubscribe each handler it
        /// registered in the constructor.
        /// </summary>
        private readonly MvxSubscriptionToken _accountProfileUpdatedToken;
        private readonly MvxSubscriptionToken _accountProfilesUpdateFailedToken;
        private MvxSubscriptionToken _logoutMessageToken;
        /// <summary>
        /// Starts empty, and OnNavigatedTo treats an empty list as "not loaded yet" and runs a full
        /// Initialize.
        /// </summary>
        private ObservableCollection<Product> _allProducts;
        private AccountInfo _deltaAccount;
        /// <summary>
        /// Holds the products followed by one account item, built in Initialize;
        /// OnProductDetailRequestedCommand dispatches on the runtime type of the selected item.
        /// </summary>
        private ObservableCollection<object> dataSource;
        private MvxCommand _evaluateAccountCommand;
        private MvxCommand<object> _onProductDetailRequestedCommand;
        bool IsFirstNavigation = true;

        #endregion

        #region Constructor

        public AccountViewModel(IProductService productService)
        {
            _productService = productService;
            // Subscriptions are made in the constructor, so messages can reach this instance
            // before it is first shown.
            _logoutMessageToken = Messenger.Subscribe<SuccesfulLogoutMessage>(OnSuccesfulLogout);
            _accountProfileUpdatedToken = Messenger.Subscribe<AccountProfileUpdatedMessage> (OnAccountProfileUpdated);
            _accountProfilesUpdateFailedToken = Messenger.Subscribe<AccountProfileStateMessage>(OnAccountProfileStateChanged);

            _allProducts = new ObservableCollection<Product>();
            SectionTitles = new List<string>();

            // Creates both commands up front, so EvaluateAccountCommand and
            // OnProductDetailRequestedCommand are never null once the object exists.
            initializeCommands();
        }

        #endregion

        #region Private methods

        private void initializeCommands()
        {
            // Toggles by login state: while logged out it opens the login screen, while logged in
            // it runs LogoutCommand with a null parameter.
            _evaluateAccountCommand = new MvxCommand(() =>
            {
                if (!IsAuthenticated)
                {
                    ShowViewModel<LoginViewModel>();
                }
                else
                {
                    LogoutCommand.Execute(null);
                }
            });
            _onProductDetailRequestedCommand = new MvxCommand<object>(
                (selectedItem) => {
                    // A Product opens its detail screen with its Id only when it is not Disabled;
                    // an AccountViewModel item runs the account command; any other item is
                    // ignored.
                    if (selectedItem is Product)
                    {
                        if (!((Product)selectedItem).Disabled)
                        {
                            ShowViewModel<ProductViewModel>(new ProductParameter() { ProductId = ((Product)selectedItem).Id });
                        }
                    }
                    else if (selectedItem is AccountViewModel)
                    {
                        EvaluateAccountCommand.Execute(null);
                    }
                }
            );
        }

        /// <summary>
        /// Gets or sets the delta account information.
        /// </summary>
        /// <value>The delta account.</value>
        public AccountInfo DeltaAccount
        {
            get { return _deltaAccount; }
            set
            {
                // The two notification passes run after SetProperty on every assignment, even when
                // the new value equals the old one.
                SetProperty(ref _deltaAccount, value);
                EvaluateAccount();
                EvaluateVisibility();
            }
        }

        private Profile DeltaProfile { get; set; }
        public List<string> SectionTitles { get; set; }
        /// <summary>
        /// Replacing the whole collection is what refreshes the filtered lists; adding or removing
        /// items in the existing collection raises none of these notifications.
        /// </summary>
        public ObservableCollection<Product> AllProducts
        {
            get
            {
                return _allProducts;
            }
            set
            {
                SetProperty(ref _allProducts, value);
                EvaluateVisibility();

                RaisePropertyChanged(() => ConnectedProducts);
                RaisePropertyChanged(() => DisconnectedProducts);
                RaisePropertyChanged(() => AvailableSoonProducts);
            }
        }

        public ObservableCollection<object> DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                SetProperty(ref dataSource, value);
            }
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Each get builds a new collection from AllProducts. The three filters split every product
        /// into exactly one list: with A connected, B disconnected teaser and C disconnected
        /// non-teaser, Connected is {A}, AvailableSoon is {B} and Disconnected is {C}. A connected
        /// teaser counts as connected.
        /// </summary>
        public ObservableCollection<Product> ConnectedProducts {
            get {
                return new ObservableCollection<Product>(AllProducts.Where(p => p.Connected));
            }
        }
        public ObservableCollection<Product> DisconnectedProducts {
            get
            {
                return new ObservableCollection<Product>(AllProducts.Where(p => !p.Connected && !p.IsTeaser));
            }
        }
        public ObservableCollection<Product> AvailableSoonProducts {
            get
            {
                return new ObservableCollection<Product>(AllProducts.Where(p => !p.Connected && p.IsTeaser));
            }
        }

        /// <summary>
        /// Builds a new banner model on every get; its action opens the order link and passes a
        /// measurement parameter tagged with this screen's name.
        /// </summary>
        public ProductMetaData InsightsBannerViewModel
        {
            get
            {
                return new ProductMetaData()
                {
                    Title = "Ik heb nog geen NOORDSTROOM Inzicht",
                    Description = "Heeft u een slimme meter maar nog geen NOORDSTROOM Inzicht? NOORDSTROOM Inzicht is gratis indien u een energiecontract heeft bij NOORDSTROOM",
                    ActionTitle = "Bestel nu gratis via MijnNOORDSTROOM",
                    Action = new MvxCommand(() =>
                    {
                        SmartHome.Navigation.WebBrowser.OpenUrl(GlobalSettings.OrderDeltaInsightsDongleUri,
                            new MeasurementParameter(ScreenName, "outgoing link", "buttons", "DIS Bestellen via MijnNOORDSTROOM"));
                    })
                };
            }
        }

        /// <summary>
        /// Gets a value indicating whether the user is authenticated or not.
        /// </summary>
        /// <value><c>true</c> if this instance is authenticated; otherwise, <c>false</c>.</value>
        public bool IsAuthenticated
        {
            // Login here means only that DeltaAccount is set; NeedsInsightsBanner asks the
            // authentication service instead, so the two can disagree.
            get { return DeltaAccount != null; }
        }
        public bool NeedsInsightsBanner
        {
            get { return !_authenticationService.IsAuthenticatedForInsight ; }
        }

        /// <summary>
        /// Gets a value indicating whether there are connected products
        /// </summary>
        /// <value><c>true</c> if this instance has connected products; otherwise, <c>false</c>.</value>
        public bool HasConnectedProducts
        {
            // False while logged out, even when AllProducts holds connected items; the same holds
            // for the two flags below.
            get { return IsAuthenticated && ConnectedProducts.Any(); }
        }
        /// <summary>
        ///  Gets a value indicating whether there are disconnected products
        /// </summary>
        /// <value><c>true</c> if this instance has disconnected products; otherwise, <c>false</c>.</value>
        public bool HasDisconnectedProducts
        {
            get { return IsAuthenticated && DisconnectedProducts.Any(); }
        }

        /// <summary>
        ///  Gets a value indicating whether there are products which will be available soon
        /// </summary>
        /// <value><c>true</c> if this instance has available soon products; otherwise, <c>false</c>.</value>
        public bool HasAvailableSoonProducts
        {
            get { return IsAuthenticated && AvailableSoonProducts.Any(); }
        }

        /// <summary>
        /// Gets the button title for the account button
        /// </summary>
        /// <value>The account button text.</value>
        public string AccountButtonTextTitle
        {
            get
            {
                if (!IsAuthenticated)
                {
                    return App.LocalizationProvider.GetText(Resources.Resources.ViewModelResources, "AccountViewModel", "Login");
                }
                else
                {
                    return App.LocalizationProvider.GetText(Resources.Resources.ViewModelResources, "AccountViewModel", "LoggedInAs");
                }
            }
        }

        /// <summary>
        /// Gets the size of the account button title.
        /// </summary>
        /// <value>The size of the account button title.</value>
        public float AccountButtonTextTitleSize
        {
            // Title and subtitle sizes swap with the login state: 17 and 12 while logged out, 12
            // and 17 while logged in.
            get
            {
                if (!IsAuthenticated)
                {
                    return 17;
                }
                else
                {
                    return 12;
                }
            }
        }

        /// <summary>
        /// Gets the button subtitle for the account button.
        /// </summary>
        /// <value>The account button secundary text.</value>
        public string AccountButtonTextSubtitle
        {
            get
            {
                if (!IsAuthenticated)
                {
                    return App.LocalizationProvider.GetText(Resources.Resources.ViewModelResources, "AccountViewModel", "DeltaAccount");
                }
                else
                {
                    // Reached only while IsAuthenticated is true, so DeltaAccount is not null
                    // here.
                    return DeltaAccount.Username;
                }
            }
        }

        /// <summary>
        /// Gets the size of the account button subtitle.
        /// </summary>
        /// <value>The account button secundary text size.</value>
        public float AccountButtonTextSubtitleSize
        {
            get
            {
                if (!IsAuthenticated)
                {
                    return 12;
                }
                else
                {
                    return 17;
                }
            }
        }

        public MvvmCross.Platform.UI.MvxColor AccountButtonTextTitleColor
        {
            get
            {
                if (!IsAuthenticated)
                {
                    return MvxColorConstants.Primary_white;
                }
                else
                {
                    return MvxColorConstants.Light_blue;
                }
            }
        }

        public MvvmCross.Platform.UI.MvxColor AccountButtonTextSubtitleColor
        {
            get
            {
                if (!IsAuthenticated)
                {
                    return MvxColorConstants.Primary_white;
                }
                else
                {
                    return MvxColorConstants.Primary_dark;
                }
            }
        }

        public string AccountButtonRightIcon
        {
            get
            {
                if (!IsAuthenticated)
                {
                    return "white_arrow_right";
                }
                else
                {
                    return "icon_account_logout";
                }
            }
        }


        /// <summary>
        /// Gets the account name
        /// </summary>
        public string AccountName
        {
            get
            {
                // Reads DeltaAccount with no null check, so it is meaningful only while
                // IsAuthenticated is true.
                return DeltaAccount.Username;
            }
        }
        #endregion

        public override void OnNavigatedTo()
        {
            // Offline navigation neither loads nor refreshes, and the refresh flag stays as it is.
            if (_connectivityService.InternetConnectionAvailable)
            {
                //just update Account Profiles if there are no products available
                if (!AllProducts.Any())
                {
                    // The returned task is not awaited, so base.OnNavigatedTo runs while the load
                    // continues.
                    Initialize();
                }
                else if (ForceAccountprofileRefreshOnNavigation)
                {
                    // The flag is not cleared here; only the message handlers change it, so every
                    // navigation refreshes until a valid state arrives.
                    RefreshProfiles();
                }
                IsFirstNavigation = false;
            }
            base.OnNavigatedTo();
        }

        /// <summary>
        /// Unsubscribes the same three message types subscribed in the constructor before the base
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            Messenger.Unsubscribe<SuccesfulLogoutMessage>(_logoutMessageToken);
            Messenger.Unsubscribe<AccountProfileUpdatedMessage>(_accountProfileUpdatedToken);
            Messenger.Unsubscribe<AccountProfileStateMessage>(_accountProfilesUpdateFailedToken);
            base.Dispose();
        }

        /// <summary>
        /// Raised together because each of these getters depends on DeltaAccount or AllProducts.
        /// </summary>
        void EvaluateVisibility()
        {
            RaisePropertyChanged(() => IsAuthenticated);
            RaisePropertyChanged(() => NeedsInsightsBanner);
            RaisePropertyChanged(() => HasConnectedProducts);
            RaisePropertyChanged(() => HasDisconnectedProducts);
            RaisePropertyChanged(() => HasAvailableSoonProducts);

        }

        /// <summary>
        /// Every account-button property switches on IsAuthenticated, so all of them are re-raised
        /// whenever DeltaAccount is assigned.
        /// </summary>
        void EvaluateAccount()
        {
            RaisePropertyChanged(() => AccountButtonTextTitle);
            RaisePropertyChanged(() => AccountButtonTextSubtitle);
            RaisePropertyChanged(() => AccountButtonTextTitleColor);
            RaisePropertyChanged(() => AccountButtonTextSubtitleColor);
            RaisePropertyChanged(() => AccountButtonTextTitleSize);
            RaisePropertyChanged(() => AccountButtonTextSubtitleSize);
            RaisePropertyChanged(() => AccountButtonRightIcon);
        }

        async Task Initialize()
        {
            SetBusyState(true);
            try
            {

                // Assigning through the property raises the account and visibility notifications
                // at once.
                DeltaAccount = _authenticationService.GetAccountInfo<AccountInfo>(LoginPlatform.DeltaSSO);
                DeltaProfile = _authenticationService.GetAccountInfo<Profile>(LoginPlatform.DeltaInternet);
                // The products are fetched here, so a failure reaches the catch below and the
                // busy state lasts until they arrive; only the setters run on the main thread.
                var products = await _productService.GetConnectableProducts();
                InvokeOnMainThread(() =>
                    {
                        AllProducts = new ObservableCollection<Product>(products);
                        // The collection initializer appends the account item after the products:
                        // three products give four items, with the account last. An empty
                        // AccountInfo stands in when logged out, so the account row is always
                        // present.
                        DataSource = new ObservableCollection<object>(AllProducts)
                        {
                            DeltaAccount ?? new AccountInfo()
                        };
                    }
                );

                // SectionTitles is a plain auto-property, so replacing it raises no change
                // notification.
                SectionTitles = new List<string>(new string[]
                {
                    "Account",
                    "",
                    "ConnectedProducts",
                    "DisconnectedProducts",
                    "AvailableSoonProducts"
                });
            }
            catch (Exception)
            {
                // After this return the finally block still runs, clearing the busy state again
                // and possibly starting a profile refresh.
                SetBusyState(false);
                Messenger.Publish(new ServiceErrorMessage(this));
                return;
            }
            finally
            {
                SetBusyState(false);

                // No refresh when DeltaProfile is null; a refresh starts only when a profile
                // exists and reports that not all its profiles are valid.
                if ( DeltaProfile != null && !DeltaProfile.AllProfilesAreValid)
                {
                    RefreshProfiles();
                }
            }
        }

        async Task RefreshProfiles()
        {
            // Any call made while IsBusy is set returns at once without refreshing.
            if (!IsBusy)
            {
                SetBusyState(true);
                try
                {
                    // RefreshAccountProfiles(true) runs on a thread-pool thread; any exception it
                    // throws is caught below.
                    await Task.Run(async () =>
                    {
                        await _authenticationService.RefreshAccountProfiles(true);
                    }
                    );
                }
                catch (Exception)
                {
                    //ignore it - just a refresh, we don't need to inform the user
                }
                finally
                {
                    //hide loading indicator
                    SetBusyState(false);

                }
            }

        }

        #region Commands

        public ICommand EvaluateAccountCommand {
            get { return _evaluateAccountCommand; }
        }
        public ICommand OnProductDetailRequestedCommand { get { return _onProductDetailRequestedCommand; } }

        #endregion

        #region Message handlers

        /// <summary>
        /// Reacts only to messages for LoginPlatform.All; others are ignored.
        /// </summary>
        public void OnAccountProfileUpdated(AccountProfileUpdatedMessage message)
        {
            if (message.Platform == LoginPlatform.All)
            {
                // The flag is cleared only when AllProfilesAreValid is explicitly true; null or
                // false leaves it as it was.
                if(message.AllProfilesAreValid.HasValue)
                {
                    if (message.AllProfilesAreValid == true)
                    {
                        ForceAccountprofileRefreshOnNavigation = false;
                    }
                }

                // Reloads for every All-platform message, whatever its validity value.
                Task.Run(()=>Initialize());
            }
        }

        void OnAccountProfileStateChanged(AccountProfileStateMessage message)
        {
            // Any one of the three checks failing forces a refresh on later navigation and reloads
            // now; when all three pass, the flag is cleared without a reload.
            if(!message.IsInsightProfileValid || !message.IsInternetProfileValid || !message.IsValidRestResponse)
            {
                ForceAccountprofileRefreshOnNavigation = true;

                Task.Run(() => Initialize());
            }
            else
            {
                ForceAccountprofileRefreshOnNavigation = false;
            }
        }

                /// <summary>
                /// Callback when the user has succesfully logged out
                /// </summary>
                /// <param name="logoutMessage">Logout message delta account.</param>
                private void OnSuccesfulLogout(SuccesfulLogoutMessage logoutMessage)
                {
                    // Clears the flag and reloads, so the account, profile and product data are
                    // read again after logout.
                    ForceAccountprofileRefreshOnNavigation = false;
                    Task.Run(()=>Initialize());
                }

        #endregion 

        #region Window events


        /// <summary>
        /// Pull-to-refresh only refreshes profiles and does not reload products; it does nothing
        /// while IsBusy is set.
        /// </summary>
        protected override async Task OnRefresh()
        {
            await Task.Run(async () =>
            {
                await RefreshProfiles();
            }
            );
        }

        #endregion
    }
}
