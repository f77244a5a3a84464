/*
 * Handles the sign-in screen, where the view binds user name, password and a terms checkbox.
 * LoginCommand records the tap and runs Login. Login first requires agreement to the terms and
 * turns away user names containing "@". It maps the impersonation prefix to a fixed account and
 * signs in on the DeltaSSO platform. On success the screen closes; on any failure it logs out,
 * tracks the failure and shows an alert.
 */
namespace SmartHome.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Acr.UserDialogs;
    using Common;
    using Common.Enums;
    using Interfaces;
    using Localization;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using MvvmCross.Plugins.WebBrowser;

    public class LoginViewModel : BaseViewModel, ILoginViewModel
    {
        #region Variables

        /// <summary>
        /// Starts as an empty string, so the Contains and StartsWith checks in Login work before
        /// the user types anything.
        /// </summary>
        private string _userName = string.Empty;
        private string _password;
        private bool _agreeWithTerms;
        /// <summary>
        /// Both commands are created on the first get and then cached, so the view always receives
        /// the same instance.
        /// </summary>
        private MvxCommand _resetPasswordCommand;
        private IMvxCommand _loginCommand;

        #endregion

        #region Construction

        public LoginViewModel()
        {

        }
        #endregion

        #region Properties
        
        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value); }
        }

        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        public bool AgreeWithTerms
        {
            get { return _agreeWithTerms; }
            set { SetProperty(ref _agreeWithTerms, value); }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Opens the forgotten-password page when the browser task resolves to a non-null value,
        /// and records the URI as an outgoing-link click either way.
        /// </summary>
        public ICommand ResetPasswordCommand
        {
            get
            {
                if (_resetPasswordCommand == null)
                {
                    _resetPasswordCommand = new MvxCommand(() =>
                    {
                        var browserTask = Mvx.Resolve<IMvxWebBrowserTask>();
                        browserTask?.ShowWebPage(GlobalSettings.ForgottenPasswordDeltaInsightUri.ToString());
                        Measurements.TrackEvent(ScreenName, "outgoing link", "click",
                            GlobalSettings.ForgottenPasswordDeltaInsightUri.ToString());
                    });
                }

                return _resetPasswordCommand;
            }

        }

        public ICommand LoginCommand
        {
            get
            {
                if (_loginCommand == null)
                {
                    // The click is tracked on each tap.
                    _loginCommand = new MvxCommand(async () =>
                    {
                        Measurements.TrackEvent(ScreenName, "buttons", "click",string.Format("Login_{0}", LoginPlatform.DeltaInsight.GetTranslatedEnumValue()));
                        await Login();
                    });
                }

                return _loginCommand;
            }
        }
    #endregion

        #region Methods
        /// <summary>
        /// Only a true result from LoginAsync counts as success; every other path, including an
        /// early return, falls through to the failure branch in finally.
        /// </summary>
        public async Task Login()
        {
            if (!AgreeWithTerms)
            {
                // Shows a consent dialog and returns without waiting for it; confirming sets
                // AgreeWithTerms and runs LoginCommand again, which tracks another click and now
                // passes this check, while cancelling leaves the flag false.
                _userDialogs.Confirm(new ConfirmConfig
                {
                    Message = "Wanneer je gebruik wilt maken van deze app, dien je akkoord te gaan met de voorwaarden",
                    OkText = "Ja, ik ga akkoord",
                    CancelText = "Annuleren",
                    OnAction = (confirmed) =>
                    {
                        AgreeWithTerms = confirmed;
                        if (confirmed)
                        {
                            LoginCommand.Execute(null);
                        }
                    }
                });

                return;
            }

            SetBusyState(true, App.LocalizationProvider.GetText("", "LoginViewModel", "BusyLogin"));

            var isLoggedIn = false;
            var title = App.LocalizationProvider.GetText("", "LoginViewModel", "InvalidLoginTitle");
            var errorMessage = string.Empty;
            try
            {
                // Returning here still runs finally: isLoggedIn is false, so the user is logged
                // out and shown the OldLogin text under a fixed title instead of the invalid-login
                // title.
                if (UserName.Contains("@"))
                {
                    title = "Let op";
                    errorMessage = App.LocalizationProvider.GetText("", "LoginViewModel", "OldLogin");
                    return;
                }

                // A user name starting with the detection prefix signs in with the fixed
                // impersonation account, and the name from the prefix's closing k on is stored as
                // the cluster id, e.g. ##k1234 gives k1234.
                if (UserName.StartsWith(GlobalSettings.Impersonation.DetectionPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    GlobalSettings.Impersonation.ClusterId = UserName.Substring(GlobalSettings.Impersonation.DetectionPrefix.Length - 1);
                    isLoggedIn = await _authenticationService.LoginAsync(LoginPlatform.DeltaSSO, "ImpersonationAccount", Password);
                }
                else
                {
                    isLoggedIn = await _authenticationService.LoginAsync(LoginPlatform.DeltaSSO, UserName, Password);
                }

                // A false result shows the InvalidLogin text, while an exception from the service
                // switches to the ErrorLogin text in the catch.
                if (!isLoggedIn)
                {
                    errorMessage = App.LocalizationProvider.GetText("", "LoginViewModel", "InvalidLogin");
                }
            }
            catch (Exception)
            {
                errorMessage = App.LocalizationProvider.GetText("", "LoginViewModel", "ErrorLogin");
            }
            finally
            {
                // The busy state is cleared on every path; success closes this screen, and any
                // failure logs out of DeltaSSO, records a failed-login event and shows the chosen
                // title and message.
                SetBusyState(false);
                if (isLoggedIn)
                {
                    Close(this);
                }
                else
                {
                    _authenticationService.Logout(LoginPlatform.DeltaSSO);
                    Measurements?.TrackEvent(ScreenName, "login", "Login", "Login Failed");
                    ShowAlert(errorMessage, title);
                }
            }
        }
        #endregion
    }
}
