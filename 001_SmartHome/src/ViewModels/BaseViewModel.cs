using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Acr.UserDialogs;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Localization;
using SmartHome.Services.Interface;
using SmartHome.Messages;
using SmartHome.Models.Profile;
using SmartHome.Events;
using SmartHome.Common.Enums;
using System.Threading.Tasks;
using MvvmCross.Platform.Core;
using SmartHome.Common;

namespace SmartHome.ViewModels
{
    public partial class BaseViewModel : MvxViewModel, SmartHome.ViewModels.Interfaces.IBaseViewModel, IDisposable, Interfaces.IRefreshableViewModel
    {
        #region Protected Declarations

        /// <summary>
        /// User dialogs service used to show popups and alerts, more UI -related
        /// </summary>
        protected readonly IUserDialogs _userDialogs;
        /// <summary>
        /// Authentication service, used for authenticating the user and validating the session
        /// </summary>
        protected readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// Connectivity service, used for evaluating the online/offline state
        /// </summary>
        protected readonly IConnectivityService _connectivityService;

        #endregion

        #region Private Declarations

        /// <summary>
        /// True of the current page is visible
        /// </summary>
        private bool _isVisible;

        /// <summary>
        /// True if the action buttons etc are locked
        /// </summary>
        private bool _isLocked;

        /// <summary>
        /// True when things can be performed
        /// </summary>
        private bool _isEnabled;

        /// <summary>
        /// True if the page is in a Busy state
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// Time that must have passed between the last request till the next time a request for updates can be performed
        /// </summary>
        private TimeSpan _viewStateRefreshThreshold;

        /// <summary>
        /// Unlock action that can be used when IsLocked == True
        /// </summary>
        private MvxCommand _unLockAction;

        /// <summary>
        /// Login Command that triggers the Login screen to be navigated to.
        /// </summary>
        private MvxCommand _loginCommand;

        /// <summary>
        /// Logout command
        /// </summary>
        private MvxCommand _logoutCommand;

        #endregion

        #region Public Declarations

        /// <summary>
        /// Raised when the busy state changes
        /// </summary>
        public event EventHandler<BusyChangedEventArgs> IsBusyChanged = delegate { };

        /// <summary>
        /// Measurements service, used for tracking the analytics
        /// </summary>
        public IMeasurementHelper Measurements { get; private set; }

        /// <summary>
        /// The screen name used for tracking, derived from the type name
        /// </summary>
        public string ScreenName
        {
            get
            {
                // Example: "ActivitiesViewModel" becomes "activitiesviewmodel" and then
                // "activities". The name is lowercased before the replace, so the suffix matches
                // whatever its casing.
                return this.GetType().Name.ToLower().Replace("viewmodel", "");
            }
        }

        #endregion

        #region Constructor

        public BaseViewModel()
        {
            // Dependencies come from the container, not from constructor parameters, so all of
            // them must be registered before any view model is created.
            _userDialogs = Mvx.Resolve<IUserDialogs>();

            _authenticationService = Mvx.Resolve<IAuthenticationService>();
            _connectivityService = Mvx.Resolve<IConnectivityService>();

            // This is the default throttle. Subclasses may set their own in the constructor;
            // ActivitiesViewModel uses 30 minutes.
            _viewStateRefreshThreshold = GlobalSettings.ViewStateRefreshThreshold;

            Messenger = Mvx.Resolve<IMvxMessenger>();
            Measurements = Mvx.Resolve<IMeasurementHelper>();

            this.Branding = new Branding();
        }

        #endregion

        #region "Localization etc."

        /// <summary>
        /// Convenience accessor to get the text source enabling the named binding for this controller
        /// </summary>
        public IMvxLanguageBinder TextSource
        {
            get { return new MvxLanguageBinder(string.Empty, this.GetType().Name); }
        }

        #endregion

        #region IsX get-setters and their derivatives

        public bool IsBusy
        {
            get { return _isBusy; }
            set { 
                this.SetProperty(ref _isBusy, value);
                // IsBusyAndNotRefreshing is derived from this value, so its change is raised here
                // by hand.
                this.RaisePropertyChanged(() => IsBusyAndNotRefreshing);
            }
        }
        /// <summary>
        /// ViewState Refresh Threshold determines at which rate the viewmodel is allowed to make calls to
        /// the server
        /// </summary>
        public TimeSpan ViewStateRefreshThreshold
        {
            get { return _viewStateRefreshThreshold; }
            set { _viewStateRefreshThreshold = value; }
        }

        public string GeneralIsBusyMessage
        {
            get {
                return App.LocalizationProvider.GetText(string.Empty, "General", "Loading");
            }
        }

        public bool IsBusyAndNotRefreshing
        {
            get
            {
                return this.IsBusy && !this.IsRefreshing;
            }
        }

        /// <summary>
        /// Sets the busy state and raises IsBusyChanged when it changes
        /// </summary>
        /// <param name="isBusy">true if busy, otherwise false</param>
        /// <param name="busyMessage">Busy message to display</param>
        /// <param name="showVisualProgress">true if visual busy indicator must be displayed</param>
        protected virtual void SetBusyState(bool isBusy, string busyMessage = null, bool showVisualProgress = false)
        {
            // The event fires only when the value actually changes. A repeated call with the same
            // state is ignored, even if it carries a new message.
            if (IsBusy != isBusy)
            {
                IsBusy = isBusy;

                var eventArgs = new BusyChangedEventArgs()
                {
                    IsBusy = isBusy,
                    BusyMessage = busyMessage,
                    ShowVisualProgress = showVisualProgress
                };
                this.IsBusyChanged(this, eventArgs);
            }
        }

        /// <summary>
        /// Time after which a new ViewState refresh can occur, this is a 
        /// state tracking mechanism to indicate when a viewmodel can request updates
        /// </summary>
        private DateTime NextStateRefreshTime { get; set; }

        protected bool NeedsStateRefresh
        {
            get
            {
                // MinValue is the unset default, so the first navigation always counts as needing
                // a refresh.
                return NextStateRefreshTime == DateTime.MinValue || NextStateRefreshTime <= DateTime.Now;
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { this.SetProperty(ref _isVisible, value); }
        }

        public virtual bool IsLocked
        {
            get { return _isLocked; }
            set { this.SetProperty(ref _isLocked, value); }
        }

        public virtual bool IsEnabled
        {
            get { return _isEnabled; }
            set { this.SetProperty(ref _isEnabled, value); }
        }

        public virtual MvxCommand UnLockAction
        {
            get { return _unLockAction; }
            set { this.SetProperty(ref _unLockAction, value); }
        }
        #endregion

        #region Login Command

        /// <summary>
        /// Open login screen when logged out
        /// </summary>
        public ICommand LoginCommand
        {
            get
            {
                if (_loginCommand == null)
                {
                    // The command is created once on first access and then reused.
                    _loginCommand = new MvxCommand(() => ShowViewModel<SmartHome.ViewModels.LoginViewModel>());
                };
                return _loginCommand;
            }
        }

        /// <summary>
        /// Log out command
        /// </summary>
        public IMvxCommand LogoutCommand
        {
            get
            {
                if (_logoutCommand == null)
                {
                    _logoutCommand = new MvxCommand(() =>
                    {
                        // do not log out automatically to prevent accidental logouts
                        _userDialogs.Confirm(new ConfirmConfig
                        {
                            Title = "VELTRA account afmelden?",
                            Message = "Wanneer je je afmeldt, kun je geen van je VELTRA diensten gebruiken binnen de Slim Wonen app (zoals VELTRA Inzicht, Modem/WiFi informatie etc.)",
                            OkText = "Afmelden",
                            CancelText = "Aangemeld blijven",
                            OnAction = (confirmed) =>
                            {
                                // Logout happens only after explicit confirmation, and both
                                // outcomes are tracked.
                                if (confirmed)
                                {
                                    _authenticationService.Logout(LoginPlatform.DeltaSSO);
                                    Measurements.TrackEvent(this.ScreenName, "buttons", "click", "Logout_Confirmed");
                                }
                                else
                                {
                                    Measurements.TrackEvent(this.ScreenName, "buttons", "click", "Logout_Cancelled");
                                }
                            }
                        });
                    });
                }
                return _logoutCommand;
            }
        }

        #endregion

        #region Pull To Refresh

        #region RefreshCommand-Implementation (IPullToRefreshViewModel Methods)
        /// <summary>
        /// Gets a value indicating whether the ListView is refreshing.
        /// </summary>
        private bool _isRefreshing;
        public bool IsRefreshing
        {
            get { return this._isRefreshing; }
            set
            {
                this.SetProperty(ref _isRefreshing, value);
                this.RaisePropertyChanged(() => IsBusyAndNotRefreshing);
            }
        }
        private MvxCommand _refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                if (this._refreshCommand == null)
                    this._refreshCommand = new MvxCommand(() =>
                    {
                        // This guard prevents overlapping refreshes while one is still running.
                        if (!IsRefreshing)
                        {
                            this.IsRefreshing = true;
                            // ContinueWith runs whether OnRefresh completes, faults or is
                            // cancelled, so IsRefreshing is always reset. The continuation may run
                            // on a thread-pool thread.
                            this.OnRefresh().ContinueWith(obj =>
                            {
                                this.Measurements.TrackView(this.ScreenName);
                                this.IsRefreshing = false;
                            });
                        }
                    });

                return this._refreshCommand;
            }
        }
        /// <summary>
        /// The default completes at once. Override it to reload data.
        /// </summary>
        protected virtual Task OnRefresh()
        {
            // do nothing
            return Task.FromResult(0);
        }
        #endregion
        #endregion
    }
}
