/*
 * Backs an activation screen with two lazily built commands: one opens the login screen, the other
 * opens the sign-up page in the browser. Both record a measurement.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.WebBrowser;
using SmartHome.Common;
using SmartHome.Services.Interface;
using SmartHome.ViewModels.Interfaces;
using System.Linq.Expressions;
using System.Windows.Input;

namespace SmartHome.ViewModels
{
    public class ActivationViewModel : BaseViewModel, IActivationViewModel
    {

        IMvxWebBrowserTask _mvxWebBrowserTask;
        ICommand _navigateToLoginCommand;
        ICommand _signUpCommand;

        public ActivationViewModel(IMvxWebBrowserTask mvxWebBrowserTask)
        {
            _mvxWebBrowserTask = mvxWebBrowserTask;
        }

        public ICommand NavigateToLoginCommand
        {
            get
            {
                // Created on first access and cached, so every binding receives the same command
                // instance.
                _navigateToLoginCommand = _navigateToLoginCommand ?? new MvxCommand(() =>
                {
                    // The view is tracked before navigation, so it is recorded even if the login
                    // screen is never shown.
                    Measurements.TrackView("login", null);
                    ShowViewModel<LoginViewModel>();
                });
                return _navigateToLoginCommand;
            }
        }

        public ICommand SignUpCommand
        {
            get
            {
                _signUpCommand = _signUpCommand ?? new MvxCommand(() =>
                {
                    // With no browser task, no page opens, but the event below is still tracked.
                    if (_mvxWebBrowserTask != null)
                        _mvxWebBrowserTask.ShowWebPage(GlobalSettings.SignUpDeltaInsightUri.ToString());

                    Measurements.TrackEvent(ScreenName, "outgoing link", GlobalSettings.SignUpDeltaInsightUri.ToString(), "Bestel NOORDSTROOM INZICHT");
                });
                return _signUpCommand;
            }
        }
    }
}
