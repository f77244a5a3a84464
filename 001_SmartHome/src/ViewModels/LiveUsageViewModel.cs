/*
 * Shows the household's current net power in watts, refreshed on a timer while the screen is
 * active. Initialize chooses between a teaser, which shows a fixed sample value when the screen is
 * locked or disabled, and the real mode, which fetches live-capable devices and starts the timer.
 * Each tick asks every device for its reading in parallel, converts it to watts, negates producers
 * and sets LiveUsage to the sum. Pause and Resume stop and restart that timer, and
 * LiveUsageHistoryCommand opens the history screen seeded with the current value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Messages;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.Device;
using SmartHome.Models.DeviceUsage;
using SmartHome.Models.Profile;
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Helper;
using SmartHome.Services.Interface;
using SmartHome.Timers;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels
{
    public class LiveUsageViewModel : BaseViewModel, ILiveUsageViewModel
    {
        private readonly IDataService _dataService;
        private IList<Device> _devices;
        private Timer _timer;
        private bool _isTeaser;

        public LiveUsageViewModel(IDataService dataService)
        {
            _dataService = dataService;

            // Starts locked until Initialize works out the real lock state from the stored
            // account.
            IsLocked = true;
            IsVisible = true;
        }

        private decimal? _liveUsage;

        public bool IsPaused { get; private set; }
        public bool IsTeaser
        {
            get { return _isTeaser; }
            set { SetProperty(ref _isTeaser, value); }
        }

        public string LiveUsageUnit
        {
            get { return EnumExtensions.GetTranslatedEnumValue(EnergyUnit.Watt); }
        }

        public string LiveUsageTitle
        {
            get
            {
                // A negative sum means production outweighs use, so the production title is
                // picked; null keeps the usage title, and so does zero.
                return App.LocalizationProvider.GetText("", nameof(LiveUsageViewModel),
                    null != _liveUsage && _liveUsage >= 0 ? "LiveUsageTitle" : "LiveUsageProductionTitle");
            }
        }

        /// <summary>
        /// The sign only selects the title, so the number shown is the magnitude: -1200 becomes
        /// 1200, and null stays null.
        /// </summary>
        public decimal? LiveUsageAbsoluteValue
        {
            get
            {
                if (!LiveUsage.HasValue)
                    return LiveUsage;
                return Math.Abs(LiveUsage.Value);
            }
        }

        public decimal? LiveUsage
        {
            get { return _liveUsage; }
            set
            {
                SetProperty(ref _liveUsage, value);
                // The absolute value and the title are both derived from LiveUsage, so the view is
                // told to re-read them on every change.
                RaisePropertyChanged(() => LiveUsageAbsoluteValue);
                RaisePropertyChanged(() => LiveUsageTitle);
            }
        }

        private bool IsCanceled
        {
            get { return _timer == null || _timer.IsCancellationRequested; }
        }

        /// <summary>
        /// ResetLiveUsage first stops any running timer and drops the cached devices, so calling
        /// this again starts cleanly; when the screen is paused, the device list is still fetched
        /// but the timer waits for Resume.
        /// </summary>
        public async Task Initialize()
        {
            ResetLiveUsage();

            IsLocked = GetLockState();

            if (IsLocked || !IsEnabled)
            {
                SetTeaser(true);
                return;
            }
            
            SetTeaser(false);

            _devices = await _dataService.GetLiveDevicesAsync();

            if (!_devices.Any()) return;
            if (IsPaused) return;
            StartLiveUsage();
        }

        public void Pause()
        {
            IsPaused = true;
            ClearTimer();
        }

        /// <summary>
        /// Handles three cases in order: disabled stops the timer and clears the value, a teaser
        /// that is now enabled reruns Initialize to check the lock again, and otherwise the timer
        /// restarts only if devices exist, the screen is unlocked and no timer is running, so
        /// repeated calls do not stack timers.
        /// </summary>
        public async void Resume()
        {
            IsPaused = false;
            if (!IsEnabled)
            {
                ClearTimer();
                LiveUsage = null;
                return;
            }

            if (IsEnabled && IsTeaser)
            {
                await Initialize();
                return;
            }
                
            if (_devices == null || !_devices.Any()) return;
            if (IsLocked) return;
            if (!IsCanceled) return;
            StartLiveUsage();
        }

        public override MvxCommand UnLockAction
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // When IsAuthenticatedForDELTA holds, the product page opens; otherwise a
                    // message asks the tab bar to switch to the account tab.
                    if (_authenticationService.IsAuthenticatedForDELTA)
                        ShowViewModel<ProductViewModel>(new ProductParameter { ProductId = (int)DeltaProduct.ProductId.InsightLOS }); 
                    else 
                        Messenger.Publish(new RequestTabbarNavigationMessage(this) { TabbarItemToNavigate = TabbarItem.Account }); 
                });
            }
        }

        public MvxCommand LiveUsageHistoryCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (IsLocked || IsTeaser) return;
                    if (_devices == null || !_devices.Any())
                    {
                        ShowAlert("Geen apparaten gedetecteerd die actueel verbruik ondersteunen.\n\nVoor deze functie is verbinding met een Slimme Meter vereist.", "Geen ondersteuning", "Sluiten");
                        return;
                    }
                    ShowViewModel<LiveUsageHistoryViewModel>(new SingleValueParameter<double>(Convert.ToDouble(LiveUsage)));
                });
            }
        }

        private void StartLiveUsage()
        {
            // The period is the configured seconds times 1000, so 10 seconds becomes 10000 ms;
            // OnTimer does not read the state argument.
            _timer = new Timer(OnTimer, _timer, 0,
            (int) GlobalSettings.LiveUsageMinimumSecondsBetweenRequest*1000);
        }

        private async void OnTimer(object o)
        {
            if (IsCanceled) return;
            await CalculateUsageAsync(_devices);
        }

        private async Task CalculateUsageAsync(IList<Device> devices)
        {
            if (devices == null || !devices.Any()) return;
            if (IsCanceled) return;

            decimal liveUsage = 0;
            // Each device call returns 0 when skipped or canceled, so a partial cancel still
            // yields a sum without error; a sum from a canceled round is not shown.
            var tasks = devices.Select(GetLiveUsageByDevice).ToArray();
            await Task.WhenAll(tasks);

            foreach (var task in tasks)
            {
                liveUsage = liveUsage + task.Result;
            }
            if (IsCanceled) return;
            LiveUsage = liveUsage;
        }

        /// <summary>
        /// loads the live usage for a specific device
        /// </summary>
        private async Task<decimal> GetLiveUsageByDevice (SmartHome.Models.Device.Device device)
        {
            if (IsCanceled) return 0;
            //ignore devices not supporting live device usage
            if (device.Attributes.IsLiveUsageEnabled == false) return 0;
            //ignore offline devices
            if (device.Attributes.IsOnline == false) return 0;

            DeviceUsageList deviceUsage = await _dataService.GetOneDeviceLiveUsage(device.Id);

            if (IsCanceled) return 0;
            if (deviceUsage == null) return 0;
            if (!deviceUsage.DeviceUsages.Any()) return 0;

            decimal liveUsage = 0;
            // Only the first usage entry is read, and only W and kW set a value: 1.5 kW becomes
            // 1500 W, while a missing or other unit leaves 0.
            var deviceUsageAttributes = deviceUsage.DeviceUsages.First().Attributes;
            if(deviceUsageAttributes.Unit.HasValue)
            {
                switch(deviceUsageAttributes.Unit.Value)
                {
                    case EnergyUnit.W:
                        liveUsage = deviceUsage.DeviceUsages.First().Attributes.Value;
                        break;
                    case EnergyUnit.kW:
                        liveUsage = deviceUsage.DeviceUsages.First().Attributes.Value * 1000;
                        break;
                }
            }
             
            // Producers count negatively, so a 3000 W producer and a 1200 W consumer sum to -1800,
            // which the title presents as production.
            return device.IsProducer ? -liveUsage : liveUsage;

        }

        private void SetTeaser(bool onOff)
        {
            // A fixed sample shown in place of real data while the screen is locked or disabled;
            // turning the teaser off clears the value so no sample remains.
            const int teaserValue = 350;
            IsTeaser = onOff;
            if (onOff)
                LiveUsage = teaserValue;
            else
            {
                LiveUsage = null;
            }
        }

        private void ResetLiveUsage()
        {
            ClearTimer();
            _devices = null;
            // Sets the field directly, so no change notice is raised here; the SetTeaser call that
            // follows in Initialize sets LiveUsage through the property and notifies.
            _liveUsage = null;
        }

        private bool GetLockState()
        {
            // Locked when no Profile account info exists for the DeltaInsight login platform.
            return _authenticationService.GetAccountInfo<Profile>(LoginPlatform.DeltaInsight) == null;
        }

        private void ClearTimer()
        {
            try
            {
                TimerUtil.Stop(_timer);
            }
            finally
            {
                _timer = null;
            }
        }
    }
}
