/*
 * Holds the signed-in user's profile. Start reads it from the authentication service for the
 * DeltaInsight platform and stores it through SetProperty, so bound views update.
 */
using System.Windows.Input;
using SmartHome.Common.Enums;
using SmartHome.Models.Profile;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels
{
    /// <summary>
    /// The stored profile of the signed-in user, with login and logout.
    /// </summary>
    public class AccountInfoViewModel : BaseViewModel, IAccountInfoViewModel
    {
        private Profile _account;

        public Profile Account
        {
            get { return _account; }
            set { SetProperty(ref _account, value); }
        }

        ICommand IAccountInfoViewModel.LogoutCommand => LogoutCommand;

        /// <summary>
        /// Not cached: each read asks the authentication service again.
        /// </summary>
        public bool IsAuthenticated => _authenticationService.IsAuthenticatedForDELTA;

        public override void Start()
        {
            base.Start();
            Account = _authenticationService.GetAccountInfo<Profile>(LoginPlatform.DeltaInsight);
        }
    }
}
