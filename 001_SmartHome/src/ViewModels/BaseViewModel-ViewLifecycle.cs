/*
 * Part of the shared view-model base: the navigation hooks, commands and session check that each
 * derived view model inherits. OnNavigatedTo first checks the session, then pushes the next
 * refresh time forward by the refresh threshold once it has expired, and then records a screen
 * view. The session check runs in the background only when the user is logged in and the token is
 * due for validation. It validates the token and falls back to an automatic login with stored
 * credentials. If both fail while account info is still stored, it alerts the user, logs out and
 * asks the tab bar to show the account tab.
 */
using System;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;
using SmartHome.Messages;
using SmartHome.Models.Profile;
using SmartHome.Common.Enums;
using SmartHome.Common;

namespace SmartHome.ViewModels
{
    public partial class BaseViewModel
    {
        #region "Messenger implementation"

        public IMvxMessenger Messenger
        {
            get;
            set;
        }

        #endregion

        #region "Branding implementation"
        public Branding Branding
        {
            get;
            set;
        }
        #endregion

        #region "View lifecycle stuff"

        /// <summary>
        /// Derived classes that read NeedsStateRefresh must do so before calling this method, since
        /// it moves NextStateRefreshTime forward once it has expired. For example, with a 30-minute
        /// threshold a visit at 10:00 sets the next refresh to 10:30, and visits before then see
        /// NeedsStateRefresh as false.
        /// </summary>
        public virtual void OnNavigatedTo()
        {
            // check authentication
            ValidateAuthentication();

            if (this.NeedsStateRefresh)
            {
                this.NextStateRefreshTime = DateTime.Now.Add(_viewStateRefreshThreshold);
            }
            this.Measurements.TrackView(this.ScreenName);
        }

        public virtual void OnNavigatedFrom()
        {
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                // Builds a new command on every read; executing it closes this view model.
                return new MvxCommand(() => this.Close(this));
            }
        }

        public SmartHome.Services.Interface.IAuthenticationService AuthenticationService
        {
            get { return _authenticationService; }
        }

        public void ShowAlert(string Message, string Title = null, string OkText = null)
        {
            _userDialogs.Alert(Message, Title, OkText);
        }

        public void ValidateAuthentication()
        {
            // Check authentication
            if (_authenticationService.IsAuthenticatedForDELTA && _authenticationService.NeedsTokenValidation)
            {
                // If the last viewmodel validation is long ago, revalidate token here
                _authenticationService.LastTokenCheckTime = DateTime.Now;

                // Not awaited, so navigation continues while the token is checked on a background
                // thread; LastTokenCheckTime is already set before this starts.
                System.Threading.Tasks.Task.Run(async () =>
                {
                    if (await _authenticationService.ValidateLoginAsync() == false)
                    {
                        Measurements.TrackEvent("AuthenticationService",
                                             "errors",
                                             "validate-session",
                                             "Session expired: fallback to autologin");

                        // If Login was not succesful, prompt for autologin with stored credentials
                        if (await _authenticationService.AutoLoginAsync(LoginPlatform.DeltaSSO) == false)
                        {
                            // The user is told and logged out only when account info is still
                            // stored; with no stored account nothing further happens.
                            if (_authenticationService.GetAccountInfo<AccountInfo>(LoginPlatform.DeltaSSO) != null)
                            {
                                ShowAlert("Je sessie is verlopen, je dient je opnieuw aan te melden", "Sessie verlopen");
                                _authenticationService.Logout(LoginPlatform.DeltaSSO);
                                Measurements.TrackEvent("AuthenticationService", "errors", "logout", "Automatic Logout: Session expired + Autologin failed");
                                // Force tabbar to the account tab
                                if (!(this is AccountViewModel))
                                    Messenger.Publish<RequestTabbarNavigationMessage>(
                                        new RequestTabbarNavigationMessage(this)
                                        { TabbarItemToNavigate = TabbarItem.Account });
                            }
                        }
                        else
                            Measurements.TrackEvent("AuthenticationService",
                                 "login",
                                 "login",
                                 "Automatic Login succeeded");
                    }
                });
            }
        }
        #endregion

        #region "Disposable"

        /// <summary>
        /// Dispose override to terminate any message subscriptions etc.
        /// </summary>
        public virtual void Dispose()
        {
            // Unsubscribe to any messages
            this.Messenger.DisposeIfDisposable();
        }

        #endregion
    }
}
