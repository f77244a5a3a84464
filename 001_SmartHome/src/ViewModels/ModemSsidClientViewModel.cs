/*
 * Builds the display text for one client of a modem SSID: its name, MAC address, IP address and
 * signal. Each of these falls back to the localized Unknown text when empty. An expandable detail
 * section is driven by ShowDetail, which also selects the arrow icon key.
 */
using MvvmCross.Core.ViewModels;
using SmartHome.Models.Modem;

namespace SmartHome.ViewModels
{
    public class ModemSsidClientViewModel : BaseViewModel
    {
        private ModemSsidClient _modemSsidClient;
        private bool _showDetail;

        public ModemSsidClient ModemSsidClient
        {
            get => _modemSsidClient;
            set => SetProperty(ref _modemSsidClient, value);
        }

        public string ClientName
        {
            get
            {
                if (!string.IsNullOrEmpty(ModemSsidClient?.Name)) return ModemSsidClient.Name;
                // A null client and an empty name both fall back to Unknown.
                return App.LocalizationProvider.GetText(string.Empty, "General", "Unknown");
            }
        }

        public string ExpandCollapseIconKey => !ShowDetail ? "icon-arrow-down" : "icon-arrow-up";

        public string MacAddress
        {
            get
            {
                // The localized text is used as a format string and the address is inserted into
                // it; unlike ClientName, this getter expects ModemSsidClient to be set.
                var text = App.LocalizationProvider.GetText(string.Empty, "ModemSsidClientViewModel", "MacAddress");
                var value = string.Empty;
                if (string.IsNullOrEmpty(ModemSsidClient.MacAddress))
                {
                    value = App.LocalizationProvider.GetText(string.Empty, "General", "Unknown");
                }
                else
                {
                    value = ModemSsidClient.MacAddress;
                }


                return string.Format(text, value);
            }
        }

        public string IpAddress
        {
            get
            {
                var text = App.LocalizationProvider.GetText(string.Empty, "ModemSsidClientViewModel", "IpAddress");
                var value = string.Empty;
                if (string.IsNullOrEmpty(ModemSsidClient.IpAddress))
                {
                    value = App.LocalizationProvider.GetText(string.Empty, "General", "Unknown");
                }
                else
                {
                    value = ModemSsidClient.IpAddress;
                }


                return string.Format(text, value);
            }
        }

        public string SignalStrength
        {
            get
            {
                var text = App.LocalizationProvider.GetText(string.Empty, "ModemSsidClientViewModel", "SignalStrength");
                var value = string.Empty;
                // The signal is shown as the raw string received, with no conversion.
                if (string.IsNullOrEmpty(ModemSsidClient.Signal))
                {
                    value = App.LocalizationProvider.GetText(string.Empty, "General", "Unknown");
                }
                else
                {
                    value = ModemSsidClient.Signal;
                }


                return string.Format(text, value);
            }
        }

        public bool ShowDetail
        {
            get => _showDetail;
            set
            {
                SetProperty(ref _showDetail, value);
                // ExpandCollapseIconKey is computed from ShowDetail, so its change must be raised
                // here or bound icons keep the old arrow: false gives the down arrow, true the up
                // arrow.
                RaisePropertyChanged(() => ExpandCollapseIconKey);
            }
        }

        /// <summary>
        /// A new command is created on each read; it flips ShowDetail, which also updates the icon.
        /// </summary>
        public IMvxCommand ToggleDetails => new MvxCommand(()=> { ShowDetail = !ShowDetail; });
    }
}
