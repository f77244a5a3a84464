using MvvmCross.Core.ViewModels;

// The view models of the other app (SmartHome.Core) whose screens, dialogs and controls are part of
// this project. Nothing in this app shows MainViewModel, the host of those screens, so none of
// them is navigated to; each has only the members those screens call.

namespace SmartHome.Core.ViewModels
{
    /// <summary>Hosts the other app's screens (the fragments name it as their host).</summary>
    public class MainViewModel : MvxViewModel
    {
    }

    public class AddDeviceViewModel : MvxViewModel
    {
    }

    public class CameraInfoViewModel : MvxViewModel
    {
    }

    public class ClimateViewModel : MvxViewModel
    {
    }

    public class CreateRoomViewModel : MvxViewModel
    {
    }

    public class DeviceBoilerViewModel : MvxViewModel
    {
        /// <summary>Opens the dialog the boiler screen's icon button offers; set by whoever shows the screen.</summary>
        public IMvxCommand OpenDialogCommand { get; set; }
    }

    public class DeviceCodesViewModel : MvxViewModel
    {
    }

    public class DeviceElectroViewModel : MvxViewModel
    {
    }

    public class DeviceInfoViewModel : MvxViewModel
    {
    }

    public class DeviceUpdateViewModel : MvxViewModel
    {
    }

    public class DeviceWeatherStationViewModel : MvxViewModel
    {
    }

    public class EventsDeviceViewModel : MvxViewModel
    {
    }

    public class EventsElectroViewModel : MvxViewModel
    {
    }

    /// <summary>The other app's sign-in screen; not this app's SmartHome.ViewModels.LoginViewModel.</summary>
    public class LoginViewModel : MvxViewModel
    {
    }

    public class ObjectsViewModel : MvxViewModel
    {
    }

    public class UserRegistrationViewModel : MvxViewModel
    {
    }

    public class SocketsViewModel : MvxViewModel
    {
    }

    public class TapsViewModel : MvxViewModel
    {
    }

    public class UserChangeEmailViewModel : MvxViewModel
    {
    }

    public class UserChangePasswordViewModel : MvxViewModel
    {
    }

    public class UserProfileViewModel : MvxViewModel
    {
    }

    public class RepetitionSelectViewModel : MvxViewModel
    {
    }

    public class TemperatureDialogViewModel : MvxViewModel
    {
    }
}

namespace SmartHome.Core.ViewModels.Controllers
{
    public class ControllerAddViewModel : MvxViewModel
    {
    }

    public class ControllerConfigViewModel : MvxViewModel
    {
    }

    public class ControllerInfoViewModel : MvxViewModel
    {
    }

    public class ControllerSendUssdViewModel : MvxViewModel
    {
    }

    public class ControllerSettingsAllowedPhonesViewModel : MvxViewModel
    {
    }

    public class ControllerSettingsViewModel : MvxViewModel
    {
    }

    public class ControllersViewModel : MvxViewModel
    {
    }
}

namespace SmartHome.Core.ViewModels.Devices
{
    public class DeviceLearnByStepViewModel : MvxViewModel
    {
    }

    public class DeviceSelectSubTypeViewModel : MvxViewModel
    {
    }

    public class DeviceSelectTypeViewModel : MvxViewModel
    {
    }

    public class DeviceSelectWizardTypeViewModel : MvxViewModel
    {
    }

    public class DeviceMeteoSelectViewModel : MvxViewModel
    {
    }
}

namespace SmartHome.Core.ViewModels.Login
{
    public class LoginSocialViewModel : MvxViewModel
    {
    }
}
