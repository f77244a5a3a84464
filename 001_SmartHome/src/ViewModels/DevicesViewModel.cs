/*
 * View model for the devices screen that adds nothing to the base behavior: its constructor is
 * empty and Start only calls the base implementation, so its dependencies and lifecycle come from
 * BaseViewModel.
 */
using Acr.UserDialogs;
using MvvmCross.Localization;

using SmartHome.Services.Interface;
using SmartHome.Models.Device;
using SmartHome.Messages;
using SmartHome.ViewModels.Interfaces;
using SmartHome.Common.Enums;
using SmartHome.Common;
using MvvmCross.Plugins.Messenger;

namespace SmartHome.ViewModels
{
    public class DevicesViewModel : BaseViewModel, IDevicesViewModel
    {
        #region "Constructuring"
        public DevicesViewModel()
        {
        }
        #endregion

        #region "View Lifecycle"

        public override void Start()
        {
            base.Start();
        }
        #endregion
    }
}
