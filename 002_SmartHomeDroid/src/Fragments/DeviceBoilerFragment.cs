/*
 * Shows boiler device info for DeviceBoilerViewModel in the main content frame, pushed onto the
 * back stack. After the view is built, it links the set-icon button to the view model's
 * OpenDialogCommand.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.DeviceBoilerFragment")]
    internal class DeviceBoilerFragment : BaseMyFragment<DeviceBoilerViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_device_boiler;
        protected override string ActionBarTitle => TextSource.GetText("DeviceInfoString");
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The button lookup below needs this view, so the base call comes first.
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The layout must contain btnSetEntityIcon, because the result is used without a null
            // check.
            var button = view.FindViewById<Button>(Resource.Id.btnSetEntityIcon);

            // Each tap runs OpenDialogCommand. The handler belongs to this newly built view, so
            // recreating the view attaches a new one.
            button.Click += (s, e) =>
            {
                ViewModel.OpenDialogCommand.Execute();
            };

            return view;
        }
    }
}
